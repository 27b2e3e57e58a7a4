/*
 * Plays sprite frames from an AnimationSet on the SpriteRenderer, advancing a frame whenever time
 * scaled by Speed passes that frame's duration. A non-looping run ends with Stop, which makes the
 * sprite transparent, and OnComplete, which returns the object to an optional shared pool.
 * InvokeForceFree schedules a one-second fallback release that OnComplete cancels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UsableAnimation : MonoBehaviour {

    public AnimationSet animationSet;

	Sprite[] frames;
	float[] frameDuration;

	public bool PlayOnAwake = false;
	public bool Loop = false;
	public float Speed = 1;
	public float Scale = 1;

	private float forceFade = 0;
	private float time = 0;
	private float duration = 0;
	private float speed = 0;

	public int currentFrame = 0;

	public bool playing = false;

	private List<GameObject> pool;

	private SpriteRenderer render;

    private Vector3 tempVec3 = new Vector3();

	// Use this for initialization
	void Start () {
		render = GetComponent<SpriteRenderer>();

		playing = PlayOnAwake;
        
		if(animationSet != null)
		{
			frames = this.animationSet.frames;
			frameDuration = this.animationSet.frameDuration;

			// Assumes frameDuration has at least as many entries as frames.
			for(int i = 0; i < frames.Length; i++)
			{
				duration += frameDuration[i];
			}
		}
	}

	// Update is called once per frame
	void Update () {		
        if(playing == false)
        {
            return;
        }
        
        forceFade = Time.timeSinceLevelLoad;
		time += Time.deltaTime * Speed;

        // Time resets to 0 and the overshoot is dropped, so each frame lasts at least its duration
        // over Speed: 0.1 s at Speed 2 gives 0.05 s or more.
        if (time > frameDuration[currentFrame])
        {
            time = 0;
            currentFrame++;

            if (currentFrame >= frames.Length)
            {
                if (Loop)
                {
                    currentFrame = 0;
                }
                else
                {
                    Stop();
                    OnComplete();                
                    return;
                }
            }
            // The sprite changes only on a frame advance; Play sets the first one.
            render.sprite = frames[currentFrame];
        }		
	}

    public void InvokeForceFree()
    {
        Invoke("ForceFree", 1.0f);
    }

    private void ForceFree()
    {
        // Does nothing if the object was already deactivated.
        if (this.gameObject.activeSelf)
        {
            this.GetComponent<Renderer>().enabled = false;
            this.Stop();
            this.OnComplete();
        }
    }

	public void Resume() {
		playing = true;
	}

	public void Play(int startingFrame = 0)
    {        
		GetComponent<Renderer>().enabled = true;
		time = 0;

        forceFade = 0;

        // Restores the full alpha that Stop cleared.
        Color color = render.color;
        color.a = 1;
        render.color = color;

		currentFrame = startingFrame;

		// Without an animation set Play returns before setting playing, which keeps its old value.
		if(frameDuration == null || frames == null)
		{
			return;
		}

		render.sprite = frames[startingFrame];
				
		playing = true;
	}

	public void Stop()
    {
		playing = false;

        // Stop may run through Set before Start has cached the renderer.
        if (render == null)
            render = GetComponent<SpriteRenderer>();

		Color color = render.color;		
		color.a = 0;
		
		render.color = color;

		time = 0;
	}

	public void Pause() {
		playing = false;
	}

	public void Set(AnimationSet set)
    {
        this.Stop();
		
		// A null set only stops playback and keeps the previous frames.
		if(set == null)
			return;

		this.animationSet = set;
		this.frames = set.frames;
		this.frameDuration = set.frameDuration;

	    // Scale 0 keeps the current transform scale; otherwise x and y take it and z is 1.
	    if(set.scale != 0)
        {
		    this.Scale = set.scale;
			tempVec3.Set (this.Scale, this.Scale, 1);
			this.transform.localScale = tempVec3;
	    }		
	}

	/// <summary>
	/// Pooled objects only; without a pool nothing is added. Calling it twice adds the object to
	/// the pool twice.
	/// </summary>
	public void OnComplete()
    {
        // A pending fallback release is dropped, so it can neither add the object again nor cut
        // off its reuse.
        CancelInvoke("ForceFree");
        if (this.pool != null)
        {
            this.GetComponent<Renderer>().enabled = false;
            this.currentFrame = 0;
            this.pool.Add(this.gameObject);
        }
    }

	public void SetPool(List<GameObject> pool) {
		this.pool = pool;
	}
}

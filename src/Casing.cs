/*
 * A spent shell is thrown from a weapon with random spin and force and plays up to three floor-hit
 * sounds. Once its spin has almost stopped, it fades out over one second and returns itself to the
 * CasingPool that owns it. Launch must come first, since it activates the object and caches the
 * body that Update and Reset use. The pool's Free calls Reset, which stops any running fade,
 * clears motion, and restores full alpha and the sound count.
 */
using UnityEngine;
using GameScripts.Utilities;

public class Casing : MonoBehaviour {
    public float Ejectforce = 50;
    public AudioClip[] casingPistolSound;
    public AudioClip[] casingShotgunSound;
    private AudioClip[] casingSound;
    [HideInInspector]
    public CasingPool source;

    private Rigidbody2D body;
    private bool launched = false;
    private Action action;
    private bool fading;
    Quaternion QuaternionLeftFlip = Quaternion.Euler (0, 180, 0);
    private Vector2 tempVec2 = new Vector2();

    public float offsetX = -0.3f, offsetY = 0.3f;

    private int collisionSound;

    public void Launch(Vector3 position, bool right, WeaponTypes type)
    {
        gameObject.SetActive(true);
        body = GetComponent<Rigidbody2D>();
        
        position.x += offsetX;
        position.y += offsetY;
        
        transform.position = position;
        
        // Facing right gives -1, so the shell flies toward negative x, spins the other way and is
        // turned 180 degrees about y.
        int flip = (right) ? -1 : 1;
        if (right)
        {
            transform.localRotation = QuaternionLeftFlip;
        }
        else
        {
            transform.localRotation = Quaternion.identity;
        }
        
        // Integer Random.Range excludes its upper bound, so the spin is 810 to 839 degrees per
        // second before the sign.
        body.angularVelocity = (float) (Random.Range(810,840)*flip);
        if (type == WeaponTypes.Shotgun)
        {
            casingSound = casingShotgunSound;
        }
        else
        {
            casingSound = casingPistolSound;
        }
        // With the default Ejectforce of 50, the sideways force lies between 10 and 90 before the
        // sign.
        float firstForce = Random.Range (Ejectforce - 40, Ejectforce + 40) * flip;
        float secondForce = Random.Range (140, 170);
        
        tempVec2.Set (firstForce, secondForce);
        body.AddForce(tempVec2);
        launched = true;
    }
    
    void OnCollisionEnter2D(Collision2D collider)
    {
        // casingSound is indexed by the hit count 0 to 2, so each sound array needs at least three
        // clips.
        if (collider.gameObject.CompareTag(Tags.Floor.ToString()) && collisionSound<3){
            GameController.Get().SoundController.PlayOneShot (casingSound [collisionSound]);
            collisionSound++;
        }
    }
    
    void Update () {
        if (Mathf.Abs(body.angularVelocity) <= 0.01f && launched){
            fadeOutAndFree();
        }
    }
    
    void ForceFree()
    {
        Reset ();
        source.Free (gameObject);
    }
    
    void fadeOutAndFree(){
        if (fading) {
            return;
        }
        System.Action<object> freeListener = free;
        SpriteRenderer renderer = GetComponent<SpriteRenderer> ();
        // The sequence clears launched first so Update stops asking for a fade, and the fading
        // flag blocks a second sequence meanwhile.
        action = Actions.Sequence (new Action[] {
            Actions.Run (disabled, null),
            Actions.FadeOut (renderer, 1f),
            Actions.Run (freeListener, null)
            });
        Actions.AddAction (action);
        fading = true;
    }
    
    public void free(object param){
        source.Free (gameObject);
    }

    void disabled(object param){
        launched = false;
    }

    public void Reset(){
        if (action != null) {
            action.Stop ();
        }
        fading = false;
        body.velocity = Vector2.zero;
        body.angularVelocity = 0f;
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        Color color = renderer.material.color;
        color.a = 1f;
        renderer.material.color = color;
        collisionSound = 0;
    }
}

/*
 * Base class for pooled pickups that fall, land and later return to PoolOfPickups. The first Floor
 * contact while falling enables the pickup and starts a 12 second wait, a 1.5 second fade, and a
 * free. Reset cancels that sequence and makes the pickup disabled and ready to fall again.
 * FadeFree and InmediateFree return it early, and the game's end deactivates it.
 */
using System;
using GameScripts.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class Pickup : MonoBehaviour, IPooleable
{
    public GameObject Object { get { return gameObject; } }
    private PickupTypes type;
    public bool PickupEnabled { get; set; }
    private GameScripts.Utilities.Action act;
    private Color col;
    private bool falling = true;

    public PickupTypes Type
    {
        get { return type; }
    }

    public Pickup(PickupTypes type)
    {
        this.type = type;
    }

    private void Start()
    {
        GameController.Get().OnGameEnd += onGameEnd;
        GetComponent<SpriteRenderer>().sortingLayerName = SortingLayers.Pickups;
        col = this.gameObject.GetComponent<SpriteRenderer>().color;
    }

    /// <summary>
    /// Color is a value type, so only the cached col changes here. OnEnable is what sets the
    /// renderer back to white.
    /// </summary>
    public void ResetAlpha()
    {
        col.a = 1f;
    }

    private void initCountdown()
    {
        act = Actions.Sequence(
            Actions.Delay(12),
            Actions.FadeOut(GetComponent<SpriteRenderer>(), 1.5f),
            Actions.Run(freePickup));

        Actions.AddAction(act);
    }

    protected virtual void OnEnable()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    private void freePickup()
    {
        PoolOfPickups.Get().Free(gameObject, type);
    }

    /// <summary>
    /// falling makes this run once per drop, and later floor contacts do nothing until Reset sets
    /// it again. Subclasses override this method, since the Unity callback only forwards here.
    /// </summary>
    public virtual void fakeOnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag(Tags.Floor.ToString()))
            if (falling)
            {
                PickupEnabled = true;
                falling = false;
                initCountdown();
            }
    }

    public virtual void fakeOnCollisionExit2D(Collision2D coll)
    {
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        fakeOnCollisionExit2D(coll);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        fakeOnCollisionEnter2D(coll);
    }

    /// <summary>
    /// Stops only the countdown sequence and lets it go, as it goes back to the actions' pool. A
    /// sequence started by FadeFree is not tracked here.
    /// </summary>
    public void CancelActions()
    {
        if (act != null)
            act.Stop();
        act = null;
    }

    /// <summary>
    /// The parameter is not read. Pickup is disabled before the object is freed.
    /// </summary>
    protected void freePickup(object param)
    {
        PickupEnabled = false;
        freePickup();
    }

    public virtual void Reset()
    {
        CancelActions();
        falling = true;
        PickupEnabled = false;
        ResetAlpha();
    }

    private void onGameEnd(object source, EventArgs args)
    {
        gameObject.SetActive(false);
    }

    public void InmediateFree()
    {
        freePickup();
    }
    public void FadeFree()
    {
        PickupEnabled = false;
        Actions.AddAction(Actions.Sequence(
            Actions.FadeOut(GetComponent<SpriteRenderer>(), 1.5f),
            Actions.Run(freePickup))
        );
    }
}

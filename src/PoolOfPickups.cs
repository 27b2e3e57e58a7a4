/*
 * Keeps pre-made, inactive pickup objects (health, weapon, character, brain and diamond cases) in
 * one list per type, hands them out by activating and placing them, and takes them back through
 * Free. Start builds the pools from the saved unlock flags and, after a separate delay for each,
 * starts three spawn clocks that Update advances every frame. The health and weapon callbacks take
 * a crate from its pool, drop it at a free x position and set the next interval with a random
 * extra delay. Crates that are out are tracked in currentDrops so new drops avoid their positions,
 * and game events pause or stop spawning.
 */
using System;
using System.Collections.Generic;
using GameScripts.Utilities;
using UnityEngine;
using Random = UnityEngine.Random;

public class PoolOfPickups : MonoBehaviour {
    [Header ("Spawn Area Limits")]
    [Space (5)]
    public Transform LeftLimit;
    public Transform RightLimit;
    private float LeftLimitX;
    private float RightLimitX;

    [Header ("Prefabs")]
    [Space (5)]
    public GameObject prefabWeaponCase;
    public GameObject prefabCharacterCase;
    public GameObject prefabHealthCase;
    public GameObject prefabBrainCase;
    public GameObject prefabDiamondCase;
    private Clock weaponSpawnClock;
    private Clock characterSpawnClock;
    private Clock healthSpawnClock;

    public static PoolOfPickups instance;

    /// <summary>
    /// Field initializers run before this body, so each clock is built with the interval value its
    /// field holds at construction; SpawnHealth and SpawnWeapon later set each next target time
    /// from the current field values. The static instance set here is what Get returns.
    /// </summary>
    public PoolOfPickups () {
        instance = this;
        weaponSpawnClock = new Clock (timeBetweenWeaponCreates, () => {
            SpawnWeapon ();
        });
        healthSpawnClock = new Clock (timeBetweenHealthCrates, () => {
            SpawnHealth ();
        });
        characterSpawnClock = new Clock (timeBetweenCharacters, () => {
            SpawnCharacter ();
        });
    }

    public static PoolOfPickups Get () {
        return instance;
    }

    #region  Pools of Pickups
    /// <summary>
    /// SpawnHealthPickups and SpawnWeaponPickups are checked at the start of their spawn methods;
    /// the special ability handlers turn weapon and character spawning off and back on.
    /// </summary>
    [Header ("Switches")]
    public bool SpawnHealthPickups = true;
    public bool SpawnWeaponPickups = true;
    public bool SpawnCharacterPickups = true;

    [Space (5)]
    [Header ("Settings")]
    public int porcentToBeHealth = 30;

    [Space (5)]
    [Header ("Pools Sizes")]
    public int sizeOfPool = 4;
    public int sizeOfBrainPool = 100;
    public int sizeOfDiamondPool = 1;
    public int sizeofCharacterPool = 10;
    [Space (5)]

    [Header ("Delay to Start Spawning")]
    public float timeToStartSpawnWeapons = 3f;
    public float timeToStartSpawnHealth = 4f;
    public float timeToStartSpawnCharacters = 4f;
    public float timeToStartRandomValue = 4f;
    [Header ("Time Between Spawns")]
    [Space (5)]
    public float timeBetweenCharacters = 10f;
    public float timeBetweenHealthCrates = 15f;
    public float timeBetweenWeaponCreates = 10f;
    public float timeBetweenRandomVlaue = 5f;

    private Vector3 _startPos;
    private Vector2 spawnPoint = new Vector2 ();
    private List<GameObject> poolWeaponsCase = new List<GameObject> ();
    private List<GameObject> poolHelathCase = new List<GameObject> ();
    private List<GameObject> poolBrainCase = new List<GameObject> ();
    private List<GameObject> poolDiamondCase = new List<GameObject> ();
    private List<GameObject> poolCharactersCase = new List<GameObject> ();
    /// <summary>
    /// Crates placed by SpawnHealth and SpawnWeapon that have not been returned yet; VecRandom
    /// keeps new drops away from their x positions, and freePickup removes them.
    /// </summary>
    private List<GameObject> currentDrops = new List<GameObject> ();

    private List<int> availableWeapons = new List<int> ();

    private int WeaponTypesSize = 4;
    private int charactersTypeSize = 10;
    #endregion

    /// <summary>
    /// Position RestoreSpeed moves every returned pickup to, together with zeroing its velocity.
    /// </summary>
    private Vector2 originPosition = new Vector2 (100f, 100f);
    private Vector3 tempVec3 = Vector3.zero;
    private Color tempColor = new Color ();

    // Use this for initialization
    void Start () {

        // The limit x values are read once here, so moving the limit transforms later does not
        // change the spawn range.
        GameController.Get ().OnSpecialCharacterAbilityActivated += OnSpecialCharacterAbilityActivated;
        GameController.Get ().OnGameEnd += onGameEnd;
        LeftLimitX = LeftLimit.position.x;
        RightLimitX = RightLimit.position.x;

        // Every pooled object is created at this point, inactive and parented under this object;
        // the z comes from the health prefab.
        _startPos = new Vector3 (-5, -5, prefabHealthCase.transform.position.z);
        // Health
        poolHelathCase.Add (Instantiate (prefabHealthCase, _startPos, Quaternion.identity));
        poolHelathCase[poolHelathCase.Count - 1].SetActive (false);
        poolHelathCase[poolHelathCase.Count - 1].transform.parent = transform;
        poolHelathCase.Add (Instantiate (prefabHealthCase, _startPos, Quaternion.identity));
        poolHelathCase[poolHelathCase.Count - 1].SetActive (false);
        poolHelathCase[poolHelathCase.Count - 1].transform.parent = transform;

        // Weapons
        WeaponTypes[] weaponTypes = (WeaponTypes[]) Enum.GetValues (typeof (WeaponTypes));
        // Twelve entries are walked and index i is used both in the saved unlock flags and in the
        // enum value list, so the two must be in the same order and each must hold at least twelve
        // entries.
        WeaponTypesSize = 12;
        for (int i = 0; i < WeaponTypesSize; i++) {
            if (SaveData.Instance.Data.unLockedWeapons[i]) {
                // SpecialWeapon and Water are never pooled here, even when unlocked.
                if (weaponTypes[i] == WeaponTypes.SpecialWeapon) {
                    continue;
                }
                if (weaponTypes[i] == WeaponTypes.Water) {
                    continue;
                }
                GameObject weaponCase = Instantiate (prefabWeaponCase, _startPos, Quaternion.identity);
                WeaponCase _weaponCase = weaponCase.GetComponent<WeaponCase> ();
                // Each weapon case subscribes to the special ability event itself, besides this
                // pool's own handler.
                GameController.Get ().OnSpecialCharacterAbilityActivated += _weaponCase.OnSpecialCharacterAbilityActivated;

                WeaponTypes wTypeInside = weaponTypes[i];
                if (wTypeInside == WeaponTypes.Spray) //because the pistol is actually a spray!
                {
                    wTypeInside = WeaponTypes.Pistol;
                }

                // The case holds the Weapon component of the object WeaponController returns for
                // the type, after the Spray to Pistol remap.
                _weaponCase.WeaponInside = WeaponController.Get ().GetWeapon (wTypeInside).GetComponent<Weapon> ();
                weaponCase.transform.parent = transform;
                poolWeaponsCase.Add (weaponCase);
                poolWeaponsCase[poolWeaponsCase.Count - 1].SetActive (false);
            }
        }

        // Brains
        FillPoolBrains ();

        // Diamonds
        for (int i = 0; i < sizeOfDiamondPool; i++) {
            GameObject DiamondCase = Instantiate (prefabDiamondCase, _startPos, Quaternion.identity);
            DiamondCase.transform.parent = transform;
            poolDiamondCase.Add (DiamondCase);
            poolDiamondCase[i].SetActive (false);
        }

        // Characters
        for (int i = 0; i < Enum.GetValues (typeof (CharacterType)).Length; i++) {
            // Character index 0 is always pooled whatever its flag; the others need their saved
            // unlock flag, indexed in enum order. Each case is named after its enum value plus
            // Case, so a value printed as X gives XCase.
            if (SaveData.Instance.Data.unlockedCharacters[i] || i == 0) {
                GameObject Character = Instantiate (prefabCharacterCase, _startPos, Quaternion.identity);
                Character.transform.parent = transform;
                Character.GetComponent<CharacterCase> ().characterInside = i;
                Character.name = Enum.GetValues (typeof (CharacterType)).GetValue (i).ToString () + "Case";
                GameController.Get ().OnSpecialCharacterAbilityActivated += Character.GetComponent<CharacterCase> ().OnSpecialCharacterAbilityActivated;
                Character.SetActive (false);
                poolCharactersCase.Add (Character);
            }
        }

        // Each clock is started through Actions as a Delay followed by a Run, so with the defaults
        // weapons begin after 3 seconds and health and characters after 4.
        Actions.AddAction (
            Actions.Sequence (
                Actions.Delay (timeToStartSpawnWeapons),
                Actions.Run ((dummy) => {
                    weaponSpawnClock.Start ();
                })
            )
        );
        Actions.AddAction (
            Actions.Sequence (
                Actions.Delay (timeToStartSpawnHealth),
                Actions.Run ((dummy) => {
                    healthSpawnClock.Start ();
                })
            )
        );
        Actions.AddAction (
            Actions.Sequence (
                Actions.Delay (timeToStartSpawnCharacters),
                Actions.Run ((dummy) => {
                    characterSpawnClock.Start ();
                })
            )
        );

    }

    /// <summary>
    /// Adds sizeOfBrainPool inactive brain cases parented here; SpawnBrain calls it again whenever
    /// the list is empty, so the pool grows by that many each time.
    /// </summary>
    private void FillPoolBrains () {
        for (int i = 0; i < sizeOfBrainPool; i++) {
            GameObject BrainCase = Instantiate (prefabBrainCase, _startPos, Quaternion.identity, gameObject.transform);
            poolBrainCase.Add (BrainCase);
            poolBrainCase[i].SetActive (false);
        }
    }

    /// <summary>
    /// Advances all three spawn clocks by the frame time; once onGameEnd deactivates this object,
    /// Update no longer runs.
    /// </summary>
    private void Update () {
        updateClocks (Time.deltaTime);
    }

    public void Pause () {
        pauseClocks ();
    }

    /// <summary>
    /// Starts all three clocks, including weapon and character during a special ability; their
    /// switches stay false then, so SpawnWeapon still returns early.
    /// </summary>
    public void Resume () {
        resumeClocks ();
    }

    private void updateClocks (float dt) {
        weaponSpawnClock.Update (dt);
        healthSpawnClock.Update (dt);
        characterSpawnClock.Update (dt);
    }

    private void pauseClocks () {
        weaponSpawnClock.Pause ();
        healthSpawnClock.Pause ();
        characterSpawnClock.Pause ();
    }

    private void resumeClocks () {
        weaponSpawnClock.Start ();
        healthSpawnClock.Start ();
        characterSpawnClock.Start ();
    }

    /// <summary>
    /// Activates the case just long enough to read the type of the weapon inside, looks up the
    /// unlock flag at that type's integer value, then deactivates it again.
    /// </summary>
    private bool isAvailable (GameObject weapon) {
        weapon.SetActive (true);
        bool result = SaveData.Instance.Data.unLockedWeapons[(int) weapon.GetComponent<WeaponCase> ().WeaponInside.WeaponStats.type];
        weapon.SetActive (false);
        return result;
    }

    /// <summary>
    /// Same pattern as isAvailable, asking CharacterController whether the character index stored
    /// in the case is unlocked.
    /// </summary>
    private bool isUnlocked (GameObject character) {
        character.SetActive (true);
        bool result = CharacterController.Instance.IsCharacterUnlocked (character.GetComponent<CharacterCase> ().characterInside);
        character.SetActive (false);
        return result;
    }

    /// <summary>
    /// Takes the health crate at the front of the list, so returned crates are reused in the order
    /// they came back.
    /// </summary>
    private void SpawnHealth () {
        if (!SpawnHealthPickups) {
            return;
        }
        if (poolHelathCase.Count == 0 || poolWeaponsCase == null) {
            return;
        }
        GameObject crate = poolHelathCase[0];
        poolHelathCase.RemoveAt (0);
        crate.SetActive (true); // turn on the existing crate from pool
        // VecRandom keeps the collider's width clear of both limits and of every crate in
        // currentDrops.
        crate.transform.position = VecRandom (crate.GetComponent<BoxCollider2D> ().bounds); // move the the current position
        currentDrops.Add (crate); //add the case to the pool of current active cases the player can get

        // The next wait is the base interval plus a random extra; with 15 and 5, the next health
        // crate comes 15 to 20 seconds later.
        healthSpawnClock.SetTargetTime (timeBetweenHealthCrates + Random.Range (0f, timeBetweenRandomVlaue));
    }

    private void SpawnWeapon () {
        if (!SpawnWeaponPickups) {
            return;
        }
        if (poolWeaponsCase.Count == 0) {
            return;
        }
        // The int overload of Random.Range excludes its upper bound, so with 5 cases the index is
        // 0 to 4, each equally likely.
        var weaponIndex = Random.Range (0, poolWeaponsCase.Count);
        GameObject crate = poolWeaponsCase[weaponIndex];
        // With the SEASON1_SLP skin saved, a case holding the special weapon is given the first
        // weapon in WeaponController's list instead, and keeps it from then on.
        if (crate.GetComponent<WeaponCase> ().WeaponInside.WeaponType == WeaponTypes.SpecialWeapon) {
            if (SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP) {
                crate.GetComponent<WeaponCase> ().WeaponInside = WeaponController.Get ().WeaponsList[0].GetComponent<Weapon> ();
            }
        }
        poolWeaponsCase.RemoveAt (weaponIndex);
        crate.SetActive (true); // turn on the existing crate from pool
        crate.transform.position = VecRandom (crate.GetComponent<BoxCollider2D> ().bounds);
        crate.GetComponent<WeaponCase> ().changeSpirte ();
        currentDrops.Add (crate); // add the case to the pool of current active cases the player can get

        weaponSpawnClock.SetTargetTime (timeBetweenWeaponCreates + Random.Range (0f, timeBetweenRandomVlaue));
    }

    private void SpawnCharacter () {
    }

    /// <summary>
    /// Swaps each entry with one at a random index drawn from the character pool's count, so list
    /// needs at least that many entries.
    /// </summary>
    private void ReOrder (List<GameObject> list) {
        for (int i = 0; i < list.Count; i++) {
            int randomIndex = RandomIndex ();
            GameObject temp = list[i];
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }

    private int RandomIndex () {
        return Random.Range (0, poolCharactersCase.Count);
    }

    /// <summary>
    /// Returns the index of the first case whose character differs from the saved skin, else 0;
    /// with characters [3, 3, 5] and skin 3 it returns 2, and a list of fewer than two entries
    /// always gives 0.
    /// </summary>
    public int GetOne (List<GameObject> characters) {
        if (characters.Count < 2) {
            return 0;
        }
        for (int i = 0; i < characters.Count; i++) {
            if (characters[i].GetComponent<CharacterCase> ().characterInside != SaveData.Instance.Data.skin) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Never fails for lack of objects, since an empty pool is refilled first; brains are placed at
    /// pos rather than through VecRandom and are not added to currentDrops.
    /// </summary>
    public void SpawnBrain (Vector3 pos, float size, int amount) {
        if (poolBrainCase.Count == 0) {
            FillPoolBrains ();
        }
        GameObject crate = poolBrainCase[0];
        poolBrainCase.RemoveAt (0);
        RestoreAlpha (crate);
        crate.transform.position = pos;
        // Scale is set uniformly, so size 0.5 gives (0.5, 0.5, 0.5), and alpha is restored before
        // activation so a faded crate reappears opaque.
        tempVec3.Set (size, size, size);
        crate.transform.localScale = tempVec3;
        crate.GetComponent<BrainCase> ().Brain = amount;
        crate.SetActive (true);
    }

    public void SpawnDiamond (Vector3 pos, float size, int amount) {
        // Unlike brains, diamonds are not refilled: the request is dropped while the single
        // default diamond is out.
        if (poolDiamondCase.Count < 1) {
            return;
        }
        GameObject crate = poolDiamondCase[0];
        poolDiamondCase.RemoveAt (0);
        RestoreAlpha (crate);
        crate.transform.position = pos;
        tempVec3.Set (size, size, size);
        crate.transform.localScale = tempVec3;
        crate.GetComponent<DiamondCase> ().Diamond = amount;
        crate.SetActive (true);
    }

    /// <summary>
    /// Draws x inside the limits shrunk by the full collider width on each side: with limits -8 and
    /// 8 and width 1, x falls in -7 to 7.
    /// </summary>
    private Vector2 VecRandom (Bounds bounds) {
        bool isNew = true;

        // Redraws until x lies outside every active drop's span of half a width on each side; a
        // drop at x 2 with width 1 rejects any x between 1.5 and 2.5. The height is fixed at 5.
        while (isNew) {
            spawnPoint.x = Random.Range (LeftLimitX + bounds.size.x, RightLimitX - bounds.size.x);
            isNew = false;
            for (int i = 0; i < currentDrops.Count; i++) {
                Vector3 pos = currentDrops[i].transform.position;
                float left_lim = pos.x - bounds.size.x * 0.5f;
                float right_lim = pos.x + bounds.size.x * 0.5f;
                if (spawnPoint.x > left_lim && spawnPoint.x < right_lim) {
                    isNew = true;
                    break;
                }
            }
        }

        spawnPoint.y = 5.0f;
        return spawnPoint;
    }

    /// <summary>
    /// type must be one of the five handled cases, since otherwise pool stays null when freePickup
    /// adds to it.
    /// </summary>
    public void Free (GameObject gameObject, PickupTypes type) {
        List<GameObject> pool = null;
        switch (type) {
            case PickupTypes.Health:
                {
                    pool = poolHelathCase;
                    break;
                }
            case PickupTypes.Character:
                {
                    pool = poolCharactersCase;
                    break;
                }
            case PickupTypes.Weapon:
                {
                    pool = poolWeaponsCase;
                    break;
                }
            case PickupTypes.Brain:
                {
                    pool = poolBrainCase;
                    break;
                }
            case PickupTypes.Diamond:
                {
                    pool = poolDiamondCase;
                    break;
                }
        }
        freePickup (gameObject, pool);
    }

    /// <summary>
    /// Removing the pickup from currentDrops first frees its position for VecRandom before it goes
    /// back into its list.
    /// </summary>
    private void freePickup (GameObject pickup, List<GameObject> pool) {
        currentDrops.Remove (pickup);
        Reset (pickup);
        pool.Add (pickup);
    }

    /// <summary>
    /// Copies the material colour into tempColor through FadeOut.CopyColor and forces alpha to 1,
    /// undoing a fade while keeping the RGB.
    /// </summary>
    public void RestoreAlpha (GameObject pickup) {
        SpriteRenderer sr = pickup.GetComponent<SpriteRenderer> ();

        tempColor = FadeOut.CopyColor (sr.material.color, tempColor);
        tempColor.a = 1f;
        sr.material.color = tempColor;
    }

    public void RestoreSpeed (GameObject pickup) {
        pickup.transform.position = originPosition;
        pickup.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
    }
    /// <summary>
    /// Runs the Pickup component's own Reset, deactivates the object, restores its alpha and parks
    /// it at originPosition with zero velocity; the object needs Pickup, SpriteRenderer and
    /// Rigidbody2D components.
    /// </summary>
    public void Reset (GameObject pickup) {
        pickup.GetComponent<Pickup> ().Reset ();
        pickup.SetActive (false);
        RestoreAlpha (pickup);
        RestoreSpeed (pickup);
    }

    /// <summary>
    /// Pausing the clocks and deactivating this object stops all further spawning; pickups already
    /// out are left as they are.
    /// </summary>
    private void onGameEnd (object source, EventArgs args) {
        pauseClocks ();
        Disable ();
    }

    /// <summary>
    /// Health crates keep spawning during a special ability; only the weapon and character switches
    /// and clocks are stopped.
    /// </summary>
    private void OnSpecialCharacterAbilityActivated (object sender, EventArgs e) {
        SpawnWeaponPickups = false;
        SpawnCharacterPickups = false;
        weaponSpawnClock.Pause ();
        characterSpawnClock.Pause ();
    }

    /// <summary>
    /// Undoes OnSpecialCharacterAbilityActivated; it is public and not subscribed here, so the
    /// caller must invoke it when the ability ends.
    /// </summary>
    public void OnSpecialCharacterAbilityFinished () {
        SpawnWeaponPickups = true;
        SpawnCharacterPickups = true;
        weaponSpawnClock.Start ();
        characterSpawnClock.Start ();
    }

    public void Disable () {
        gameObject.SetActive (false);
    }
}

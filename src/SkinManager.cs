/*
 * Keeps one persistent instance that maps character indices to Spine skin names and applies them
 * to a single SkeletonAnimation, which SetSkeleton must supply before any skin method runs. The
 * saved skin index in SaveData is the shared state: SetSkin, switchLeft and switchRight write it,
 * while OnSkinChanged, SetSpecialSkin and GetCharacterSkin read it. The left and right switches
 * step through every character, locked or not, and report whether the one now shown is unlocked.
 */
using Spine.Unity;
using UnityEngine;

public class SkinManager : MonoBehaviour {
    /// <summary>
    /// Both arrays are sized by the CharacterType count, but initSkins writes indices 0 to 6, so
    /// the enum needs at least seven values.
    /// </summary>
    private static readonly int AvailableCharacters = System.Enum.GetValues(typeof(CharacterType)).Length;
    private SkeletonAnimation skeleton;
    public static SkinManager Instance;

    public string[] skins = new string[AvailableCharacters];
    private string[] specialSkins = new string[AvailableCharacters];

    // Use this for initialization
    void Awake() {
        // The first instance survives scene loads; any later copy destroys its GameObject, so the
        // skin tables are filled only once.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this);
            initSkins();
        } else if (Instance != this) {
            Destroy(gameObject);
        }
    }

    private void Start() {
    }

    public void SetSkeleton(SkeletonAnimation skeleton) {
        this.skeleton = skeleton;
    }


    public void SetSkin(int skin) {
        SaveData.Instance.Data.skin = skin;
        skeleton.skeleton.SetSkin(skins[skin]);
        skeleton.skeleton.SetToSetupPose();
        // Only the game scene has a player whose attachments are set up again after the skeleton
        // returns to its setup pose.
        if (Application.loadedLevelName == "GameScene") {
            GameController.Get().Player.setupAttachments();
        }
    }

    public void SetSpecialSkin() {
        skeleton.skeleton.SetSkin(specialSkins[SaveData.Instance.Data.skin]);
        skeleton.skeleton.SetToSetupPose();

        // The Vampire's special skin also clears the "dedo" slot.
        if (SaveData.Instance.Data.skin == (int)CharacterType.Vampire) {
            skeleton.skeleton.SetAttachment("dedo", null);
        }
    }

    public void ChangeSkin(int skin) {
        SetSkin(skin);
        OnSkinChanged();
    }


    public void OnSkinChanged() {
        // The starting character only stops blinking; every other character gets the spray finger
        // and hand attachments, and its blinking is reset and turned on.
        if (SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP) { //personaje inicial
            skeleton.GetComponent<EyeBlink>().Blinking = false;
        } else {
            skeleton.skeleton.SetAttachment("dedo", WeaponAnimations.FingerAttachments[(int)WeaponTypes.Spray]);
            skeleton.skeleton.SetAttachment("socaloManoDerecha", "manoSpray");
            skeleton.skeleton.SetSlotsToSetupPose();
            skeleton.GetComponent<EyeBlink>().Reset();
            skeleton.GetComponent<EyeBlink>().Blinking = true;
        }
    }

    private void initSkins() {
        skins[0] = "personaje inicial";
        skins[1] = "zombie";
        skins[2] = "momia";
        skins[3] = "Drácula";
        skins[4] = "Hombre lobo";
        skins[5] = "Esqueleto";
        skins[6] = "frankenstein";

        // Indices 0, 1, 2 and 6 reuse the normal skin names, so SetSpecialSkin only shows a
        // different skin for indices 3 to 5.
        specialSkins[0] = skins[0];
        specialSkins[1] = skins[1];
        specialSkins[2] = skins[2];
        specialSkins[3] = "Drácula especial";
        specialSkins[4] = "Hombre lobo especial";
        specialSkins[5] = "Esqueleto especial";
        specialSkins[6] = "frankenstein";
    }

    public bool ChangeFeaturedPlayer(bool right) {
        if (right) {
            return switchRight();
        }
        return switchLeft();
    }

    /// <summary>
    /// Wraps by the length of unlockedCharacters, not skins: with seven entries, skin 6 gives 7,
    /// which is past 6, so it wraps to 0.
    /// </summary>
    private int nextCharacterEvenLocked() {
        int next = SaveData.Instance.Data.skin;
        next++;
        if (next > SaveData.Instance.Data.unlockedCharacters.Length - 1) {
            next = 0;
        }
        return next;
    }

    /// <summary>
    /// Going below 0 wraps to the last index, so with seven entries 0 becomes 6.
    /// </summary>
    private int prevCharacterEvenLocked() {
        int prev = SaveData.Instance.Data.skin;
        prev--;
        if (prev < 0) {
            prev = SaveData.Instance.Data.unlockedCharacters.Length - 1;
        }
        return prev;
    }

    public bool switchLeft() {
        // The Mummy's "vendas" attachment is cleared before leaving that character. The new index
        // is saved even when it is locked, and the return value reports whether it is unlocked.
        if (SaveData.Instance.Data.skin == (int)CharacterType.Mummy) {
            skeleton.skeleton.SetAttachment("vendas", null);
        }
        SaveData.Instance.Data.skin = prevCharacterEvenLocked();
        skeleton.skeleton.SetSkin(skins[SaveData.Instance.Data.skin]);
        OnSkinChanged();
        return CharacterController.Instance.IsCharacterUnlocked(SaveData.Instance.Data.skin);
    }

    public bool switchRight() {
        if (SaveData.Instance.Data.skin == (int)CharacterType.Mummy) {
            skeleton.skeleton.SetAttachment("vendas", null);
        }
        SaveData.Instance.Data.skin = nextCharacterEvenLocked();
        skeleton.skeleton.SetSkin(skins[SaveData.Instance.Data.skin]);
        OnSkinChanged();
        return CharacterController.Instance.IsCharacterUnlocked(SaveData.Instance.Data.skin);
    }

    private void ResetAttach() {
        // Returns early in the Shop and GameScene scenes; elsewhere it resets the pose and
        // restores the default hand and finger attachments.
        if (Application.loadedLevelName == SceneNames.Shop.ToString()) {
            return;
        }
        if (Application.loadedLevelName == SceneNames.GameScene.ToString()) {
            return;
        }
        skeleton.skeleton.SetToSetupPose();
        skeleton.skeleton.SetAttachment("socaloManoDerecha", "manoSpray");
        skeleton.skeleton.SetAttachment("dedo", "dedo");
    }

    public string GetCharacterSkin()
    {
        return skins[SaveData.Instance.Data.skin];
    }
}

/*
 * Runs the code-entry panel for unlocking a character: Sender must hold an object with
 * BuyCharacter before unlockCharacter is called, and that component's code check decides the
 * outcome. A correct code marks the character unlocked and saved, plays the unlock sound over
 * paused music and shows the character on a congratulation panel; a wrong one shows the error and
 * block panels. Enabling or disabling the panel resets the input, and disabling also hides the
 * congratulation view.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CodePanel : MonoBehaviour
{
    public GameObject errorPanel;
    public GameObject blockPanel;
    public Text textFieldZone;
    public Text nameOfTheUnlockedCharacter;
    public GameObject congratulationPanel;
    public GameObject congratulationCanvas;

    public GameObject Character;
    public Text PlaceHolder;
    public InputField Input;

    Text save;

    /// <summary>
    /// Every construction overwrites the static instance, so Get returns the most recently
    /// constructed panel.
    /// </summary>
    public CodePanel()
    {
        instance = this;
    }

    private static CodePanel instance;
    // Use this for initialization
    void Start()
    {
        save = textFieldZone;
    }

    public static CodePanel Get()
    {
        return instance;
    }

    private GameObject sender;

    public GameObject Sender
    {
        get
        {
            return sender;
        }
        set
        {
            sender = value;
        }
    }

    public void unlockCharacter()
    {
        if (sender.GetComponent<BuyCharacter>().checkCode(textFieldZone.text) == true)
        {
            SaveData.Instance.Data.unlockedCharacters[(int)sender.GetComponent<BuyCharacter>().TheStatsOfThisCharacter.type] = true;
            SaveData.Instance.Save();
            MenuLoader.Get().music.Stop();
            MenuLoader.Get().unlockedCharacterSound.Play();
            // Music resumes only once the unlock clip has had its full length to play.
            Invoke("ResumeMusic", MenuLoader.Get().unlockedCharacterSound.clip.length);

            congratulationCanvas.SetActive(true);
            congratulationPanel.SetActive(true);
            Character.SetActive(true);

            SkeletonAnimation sk1 = Character.GetComponent<SkeletonAnimation>();
            // Copies the skin from the sender's child skeleton so the shown character matches the
            // one bought.
            sk1.skeleton.SetSkin(sender.GetComponentInChildren<SkeletonAnimation>().skeleton.skin) ;
            nameOfTheUnlockedCharacter.text = sender.GetComponent<BuyCharacter>().TheStatsOfThisCharacter.cname;

            // The setup pose is restored after the skin swap and before the attachments below are
            // set.
            sk1.skeleton.SetToSetupPose();
            Character.GetComponent<EyeBlink>().Reset();

            sk1.skeleton.SetAttachment("dedo", WeaponAnimations.FingerAttachments[6]);
            sk1.skeleton.SetAttachment("socaloManoDerecha", "manoSpray");

            clear();

        }
        else
        {
            errorPanel.SetActive(true);
            blockPanel.SetActive(true);
        }
    }

    private void ResumeMusic()
    {
        MenuLoader.Get().music.Play();
    }

    public void clear()
    {
        Input.text = "Code";
    }

    public void delete()
    {
        Input.text = string.Empty;
    }

    private void OnEnable()
    {
        clear();
        textFieldZone.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        clear();
        textFieldZone.gameObject.SetActive(false);
        Character.SetActive(false);
        congratulationCanvas.SetActive(false);
        congratulationPanel.SetActive(false);
    }
}

/*
 * Game over popup that, in Awake, creates an endless or a story results view under itself, chosen
 * by the session game type. The matching Set method then fills that view. Both Set methods set the
 * kill count and the share button, and animate the experience bar from the saved experience by the
 * amount gained this game.
 */
using Quasadex.Framework.Popups;
using UnityEngine;

public class GameOverPanelController : SimplePopup
{

    public GameObject PrefabResultsEndless;
    public GameObject PrefabResultsStory;

    private ResultContainerController _resultContainer;

    void Awake()
    {
        
        if(SessionData.Instance.gameType == SessionData.GameTypes.Endless)
        {
            _resultContainer = Instantiate(PrefabResultsEndless, this.transform).GetComponent<ResultContainerController>();
        }
        else
        {
            _resultContainer = Instantiate(PrefabResultsStory, this.transform).GetComponent<ResultContainerController>();
        }
    }

    /// <summary>
    /// Call only when the game type is not endless, since the last step casts the container to
    /// ResultContainerControllerStory, which only the story prefab provides.
    /// </summary>
    public void SetLevelEndStoryMode(bool win, int zombiesKilled, int cantStars)
    {
        // Winning leads to the main menu; losing reloads the game scene.
        string scene = win ? "MainMenu" : "GameScene";
        _resultContainer.OnBtnContinueClicked = () => {
            GameController.Get().swichScene(scene);
        };

        _resultContainer.OnBtnShare = UIController.Get().btnShare_click;
        

        _resultContainer.txtKills.text = zombiesKilled.ToString();
        _resultContainer.ExperienceBar.AnimateExperienceProgress(
                    SaveData.Instance.Data.experience,
                    GameController.Get().Experiencegained
                );

        ((ResultContainerControllerStory)_resultContainer).SetValues(win, cantStars);
    }

    public void SetLevelEndEndlessMode(int zombiesKilled)
    {
        _resultContainer.OnBtnContinueClicked = () => {
            GameController.Get().swichScene("MainMenu");
        };

        _resultContainer.OnBtnShare = UIController.Get().btnShare_click;

        _resultContainer.txtKills.text = zombiesKilled.ToString();
        _resultContainer.ExperienceBar.AnimateExperienceProgress(
                    SaveData.Instance.Data.experience,
                    GameController.Get().Experiencegained
                );

    }
}

/*
 * Exposes one method that loads the Intro scene by name.
 */
using UnityEngine;

public class FirstLoadingServicesChangeScene : MonoBehaviour
{

    public void GoToIntro()
    {
        Application.LoadLevel("Intro");
    }

}

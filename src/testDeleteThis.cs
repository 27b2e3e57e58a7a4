using UnityEngine;

public class testDeleteThis : MonoBehaviour
{

    public UIButtonEvents UiEvents;
    
    public event System.EventHandler<System.EventArgs> OnSpecialCharacterAbilityActivated;
   
   
   
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }



    /// <summary>
    /// Debug button hook that ends the special character ability.
    /// </summary>
    public void DisactivateEvent()
    {
        PoolOfPickups.Get().OnSpecialCharacterAbilityFinished();
    }

    /// <summary>
    /// Debug button hook that starts the special character ability.
    /// </summary>
    public void OnCharacterSpecialAbilityActivated()
    {
        GameController.Get().OnCharacterSpecialAbilityActivated();
      
    }
}

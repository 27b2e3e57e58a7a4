/*
 * One roulette card: a reward type with an amount, a label showing "+Ammount" for all but
 * Character cards, and an animator that RoulleteController triggers when a spin ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemRoulette : MonoBehaviour
{
    public ItemRouletteType type;
    public int Ammount;
    public Text txtAmount;
    public Animator AnimatorController;
    // Use this for initialization

    void Awake()
    {
        AnimatorController = GetComponent<Animator>();
    }
	void Start ()
    {
        if (type != ItemRouletteType.Character)
            txtAmount.text = "+" + Ammount;
        
    }

    void OnTriggerEnter2D(Collider2D other)
    { Debug.Log("Trigger!!!");
    }
   
  
}

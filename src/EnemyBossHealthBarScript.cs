/*
 * Shows a boss health bar. Subscribe refills the bar and listens to the enemy's OnTakeDamageHPBar.
 * UpdateHpBar lowers the fill by each reported amount as a fraction of the full bar, and
 * UnSubscribe detaches and hides it.
 */
using UnityEngine;
using UnityEngine.UI;


public class EnemyBossHealthBarScript : MonoBehaviour {

	public Image slider;
	public GameObject Slider;

	public float offset;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void UpdateHpBar(float amount){
		slider.fillAmount -= amount;
	}

	public void Subscribe(EnemyAI enemy){
		enemy.OnTakeDamageHPBar += UpdateHpBar;
		slider.fillAmount = 1;
		Slider.SetActive (true);
	}

	public void UnSubscribe(EnemyAI enemy){
		enemy.OnTakeDamageHPBar -= UpdateHpBar;
		Slider.SetActive (false);
	}
}

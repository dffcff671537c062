/*
 * While the "DailyCost" key is 1, Update starts one Daily coroutine, and since Timer is never
 * cleared it runs for the life of this object. Every delay seconds it counts a day: food and fuel
 * drop by one, XP rises by 10, and all are saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyCostUI : MonoBehaviour {
	
	
	int PlayerFood;
	int Day ;
	int PlayerFuel ;
	int PlayerXP;
	int PlayerHP;
	
	bool Timer;
	

	// Use this for initialization
	void Start () {
		
		
	}

	
	IEnumerator Daily(float delay) {
				
		while(true) {
			yield return new WaitForSeconds(delay);
			PlayerFood = PlayerPrefs.GetInt ("PlayerFood");
			PlayerFuel = PlayerPrefs.GetInt ("PlayerFuel");
			PlayerXP = PlayerPrefs.GetInt ("PlayerXP");
			Day = PlayerPrefs.GetInt ("Day");
			PlayerHP = PlayerPrefs.GetInt ("PlayerHP");
				
			PlayerFood -= 1;
			Day ++;
			PlayerXP += 10;
			PlayerFuel -= 1;
			Debug.Log ("1 Day Pass. \n Experience increase 10 \n Food - 1, \n Fuel -1");
			PlayerPrefs.SetInt ("PlayerFood", PlayerFood);
			PlayerPrefs.SetInt ("PlayerXP", PlayerXP);
			PlayerPrefs.SetInt ("PlayerFuel", PlayerFuel);
			PlayerPrefs.SetInt ("Day", Day);

			if (PlayerPrefs.GetInt("SkillRecovery") == 1 && PlayerHP <= (PlayerPrefs.GetInt("PlayerMaxHP") - 5)) {
				PlayerHP += 5;
				PlayerPrefs.SetInt ("PlayerHP", PlayerHP);
			}

			// Rolls of 1-39 out of 100 (39%) store a random event number from 0 to 4 and load the
			// event scene.
			int dice = Random.Range (1, 101);
			if (dice < 40) {
				int eventNo = Random.Range (0, 5);
				PlayerPrefs.SetInt ("EventNo", eventNo);

				Application.LoadLevel ("RandomEventUI");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetInt ("DailyCost") == 1 && Timer == false ) {				
				Timer = true;		
				StartCoroutine (Daily (1.0f));
		}
	}
}

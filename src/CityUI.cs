/*
 * Shows the town the player has arrived at and offers resting, trading, attacking the town or
 * leaving. Start reads the arrival index, then loads the town's name, its five stock values and
 * the player's stats from PlayerPrefs, and builds a description from the stock levels. Update
 * keeps one TimeFunc coroutine going, which repeats that load and redraw about once a second, so
 * the screen follows whatever is saved in PlayerPrefs. The options hand their results to other
 * scenes through PlayerPrefs keys before loading them; OptionRest saves without leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CityUI : MonoBehaviour {
	
	[SerializeField]
	private GameObject CityNameHolder;
	[SerializeField]
	private GameObject CityDescHolder;
	
	private int PlayerFood;
	private int PlayerAmmo;
	private int PlayerHP;
	private int PlayerMaxHP;
	private int PlayerCash;
	private int PlayerMed;

	private int Day;
	private Text CityNameText;
	private Text CityDescText;

	private int PlayerXP;

	/// <summary>
	/// The current town's stock, read from keys made of the town index followed by the resource
	/// name.
	/// </summary>
	private int NPCFood;
	private int NPCAmmo;
	private int NPCMed;
	private int NPCFuel;
	private int NPCCash;

	/// <summary>
	/// False lets Update start the next TimeFunc; the coroutine sets it back to false after its
	/// one-second wait, so only one refresh runs at a time.
	/// </summary>
	private bool Timer;
	private string CityName;
	
		
	public void OptionAttackTown(){
			// These keys are read by Combat.Start; "canRun" 0 hides its Run Away button, and
			// "isThereCover" is not written, so Combat uses any stored value or its default of 1.
			PlayerPrefs.SetInt ("EnemyDmg", 30);
			// The sum is computed in integers before becoming a float, so the cash term and the
			// division both truncate. Example: food 12, ammo 8, med 5, fuel 10, cash 2500 gives
			// 12+8+5+10+2 = 37, and 37/5 = 7.
			float wealth = (NPCFood + NPCAmmo + NPCMed + NPCFuel + NPCCash/1000)/5;
			// With wealth 7 the guard count is 1 + (int)(7/4) = 2; a town worth under 4 still
			// sends one guard.
			PlayerPrefs.SetInt ("EnemyNum", 1 + (int)(wealth/4));
			PlayerPrefs.SetInt ("isFireFight", 1);
			PlayerPrefs.SetInt ("canRun", 0);
			PlayerPrefs.SetInt ("EnemyAcc", 70);
			PlayerPrefs.SetString ("CombatText", "The town guards try to stop me.");
			Application.LoadLevel ("CombatUI");
	}




	
	public void OptionBackToCar(){
		Application.LoadLevel ("MapUI");
	}

	
	public void OptionRest(){
		// Resting needs one food, $15 and one medicine; if any is short, nothing changes and
		// nothing is saved.
		if (PlayerFood >= 1 && PlayerCash >= 15 && PlayerMed > 0) {
			Day ++;
			PlayerFood --;
			// Heals 25 without passing the maximum. Example: max 100 and HP 60 gives 85, while HP
			// 80 fails the test (80 > 75) and is set to 100.
			if (PlayerHP <= PlayerMaxHP-25) {
				PlayerHP += 25;
			} else {
				PlayerHP = PlayerMaxHP;
			}
			PlayerXP += 10;
			PlayerMed --;
			PlayerCash -= 15;
			Debug.Log ("1 Day Pass.  Experience increase 10  Food - 1, \n Med -1  Cost $15  Heal Recover if its under Max HP");
			// Saved at once because the next TimeFunc reload overwrites every field from
			// PlayerPrefs, which would otherwise undo the rest.
			PlayerPrefs.SetInt ("PlayerFood", PlayerFood);
			PlayerPrefs.SetInt ("PlayerAmmo", PlayerAmmo);
			PlayerPrefs.SetInt ("PlayerHP", PlayerHP);
			PlayerPrefs.SetInt ("PlayerCash", PlayerCash);
			PlayerPrefs.SetInt ("PlayerMed", PlayerMed);
			PlayerPrefs.SetInt ("PlayerXP", PlayerXP);
			PlayerPrefs.SetInt ("Day", Day);
		}
	}
	
	public void OptionSpeakWithMerchant(){
		PlayerPrefs.SetInt ("PlayerFood", PlayerFood);
		PlayerPrefs.SetInt ("PlayerAmmo", PlayerAmmo);
		PlayerPrefs.SetInt ("PlayerHP", PlayerHP);
		PlayerPrefs.SetInt ("PlayerCash", PlayerCash);
		PlayerPrefs.SetInt ("Day", Day);
		Application.LoadLevel ("TradeUI");
		
		
	}

	/// <summary>
	/// Rebuilds the text from scratch: one sentence for overall wealth, then one each for food,
	/// ammo, fuel, medicine and cash. Each chain ends with the complement of its earlier tests, so
	/// exactly one sentence per category is added.
	/// </summary>
	private void GenerateBackgroundStory () {
		CityDescText.text= string.Empty;

		float wealth = (NPCFood + NPCAmmo + NPCMed + NPCFuel + NPCCash/1000)/5;
		if (wealth >= 20) {
			CityDescText.text += CityName + " is a town prosporeus as it gets these days.";
		}
		else if (wealth >= 10) {
			CityDescText.text += CityName + " is a decent enough settlement.";
		}
		else if (wealth >= 5) {
			CityDescText.text += CityName + " is a camp of miserable people.";
		}
		else if (wealth < 5) {
			CityDescText.text += "A bunch of depressed people lives in " + CityName + ".";
		}

		if (NPCFood >= 20) {
			CityDescText.text += " They seem to have plenty of food.";
		}
		else if (NPCFood >= 10) {
			CityDescText.text += " They seem to have some food to sell.";
		}
		else if (NPCFood >= 5) {
			CityDescText.text += " They don't seem to have much food to sell.";
		}
		else if (NPCFood < 5) {
			CityDescText.text += " They don't have any food to spare.";
		}

		if (NPCAmmo >= 20) {
			CityDescText.text += " They have a good stock of ammunition.";
		}
		else if (NPCAmmo >= 10) {
			CityDescText.text += " They have a decent stock of ammunition.";
		}
		else if (NPCAmmo >= 5) {
			CityDescText.text += " They have some ammo to sell.";
		}
		else if (NPCAmmo < 5) {
			CityDescText.text += " They don't have ammo to spare.";
		}

		if (NPCFuel >= 20) {
			CityDescText.text += " They own fuel that they don't know that to do with.";
		}
		else if (NPCFuel >= 10) {
			CityDescText.text += " They have a decent amount of fuel they don't need.";
		}
		else if (NPCFuel >= 5) {
			CityDescText.text += " They have some extra fuel.";
		}
		else if (NPCFuel < 5) {
			CityDescText.text += " They don't have much fuel.";
		}

		if (NPCMed >= 20) {
			CityDescText.text += " They keep a good stock of medicines.";
		}
		else if (NPCMed >= 10) {
			CityDescText.text += " They keep a decent stock of medicines.";
		}
		else if (NPCMed >= 5) {
			CityDescText.text += " They have some extra medicines.";
		}
		else if (NPCMed < 5) {
			CityDescText.text += " They don't have much medicine to spare.";
		}

		// Cash uses its own bands of 500, 250 and 50 instead of the 20/10/5 used for goods.
		if (NPCCash >= 500) {
			CityDescText.text += " Merchant here seems to have cash to burn. ";
		}
		else if (NPCCash >= 250) {
			CityDescText.text += " Merchant here seems to have some cash. ";
		}
		else if (NPCCash >= 50) {
			CityDescText.text += " Merchant here doesn't seem to have much cash. ";
		}
		else if (NPCCash < 50) {
			CityDescText.text += " Merchant here is a poor sob.";
		}


		
	}

	// Use this for initialization
	void Start () {
		
		PlayerXP = PlayerPrefs.GetInt ("PlayerXP");
		CityNameText = CityNameHolder.GetComponent <Text> ();
		CityDescText = CityDescHolder.GetComponent<Text>();
		PlayerMed = PlayerPrefs.GetInt ("PlayerMed");
		PlayerMaxHP = PlayerPrefs.GetInt ("PlayerMaxHP");
		// The arrival index picks both the name key ("City" + index) and the stock keys (index +
		// resource), so all these reads describe the same town.
		int cityNumber = PlayerPrefs.GetInt("CityArrive");
		CityName = PlayerPrefs.GetString ("City" + cityNumber);
		CityNameText.text = PlayerPrefs.GetString ("City" + cityNumber);

		NPCFood = PlayerPrefs.GetInt (cityNumber + "Food");
		NPCAmmo = PlayerPrefs.GetInt (cityNumber + "Ammo");
		NPCMed = PlayerPrefs.GetInt (cityNumber + "Med");
		NPCFuel = PlayerPrefs.GetInt (cityNumber + "Fuel");
		NPCCash = PlayerPrefs.GetInt (cityNumber + "Cash");


		PlayerFood = PlayerPrefs.GetInt ("PlayerFood");
		PlayerAmmo = PlayerPrefs.GetInt ("PlayerAmmo");
		PlayerHP = PlayerPrefs.GetInt ("PlayerHP");
		PlayerCash = PlayerPrefs.GetInt ("PlayerCash");
		Day = PlayerPrefs.GetInt ("Day");

		GenerateBackgroundStory ();
				
	}
	
	/// <summary>
	/// Repeats Start's whole load and redraw, so values saved to PlayerPrefs while this scene is
	/// open appear on screen; clearing Timer after the one-second wait lets Update start the next
	/// run.
	/// </summary>
	IEnumerator TimeFunc () {

		PlayerXP = PlayerPrefs.GetInt ("PlayerXP");
		CityNameText = CityNameHolder.GetComponent <Text> ();
		CityDescText = CityDescHolder.GetComponent<Text>();
		PlayerMed = PlayerPrefs.GetInt ("PlayerMed");
		PlayerMaxHP = PlayerPrefs.GetInt ("PlayerMaxHP");
		int cityNumber = PlayerPrefs.GetInt("CityArrive");
		CityName = PlayerPrefs.GetString ("City" + cityNumber);
		CityNameText.text = PlayerPrefs.GetString ("City" + cityNumber);
		
		NPCFood = PlayerPrefs.GetInt (cityNumber + "Food");
		NPCAmmo = PlayerPrefs.GetInt (cityNumber + "Ammo");
		NPCMed = PlayerPrefs.GetInt (cityNumber + "Med");
		NPCFuel = PlayerPrefs.GetInt (cityNumber + "Fuel");
		NPCCash = PlayerPrefs.GetInt (cityNumber + "Cash");
		
		
		PlayerFood = PlayerPrefs.GetInt ("PlayerFood");
		PlayerAmmo = PlayerPrefs.GetInt ("PlayerAmmo");
		PlayerHP = PlayerPrefs.GetInt ("PlayerHP");
		PlayerCash = PlayerPrefs.GetInt ("PlayerCash");
		Day = PlayerPrefs.GetInt ("Day");
		
		GenerateBackgroundStory ();

		yield return new WaitForSeconds (1.0f);
		PlayerXP = PlayerPrefs.GetInt ("PlayerXP");
		Timer = false;
	}

	// Update is called once per frame
	void Update () {
		// Timer is false on the first frame, so the first refresh starts at once; later ones start
		// only after the previous coroutine has finished.
		if (Timer == false) {
			Timer = true;		
			StartCoroutine (TimeFunc ());
		}
	}
}

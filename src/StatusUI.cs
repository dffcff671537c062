/*
 * Shows the player's resources on a toggleable panel and runs the level-up and game-over checks.
 * Update toggles the panel on the Status input. Through the Timer flag, it starts TimeFunc again
 * only after the previous run finishes, so the checks and the label refresh run about every 0.3
 * seconds rather than every frame. TimeFunc reads every value straight from PlayerPrefs, so
 * changes made by other scripts show on its next pass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatusUI : MonoBehaviour {
	
	[SerializeField]
	private	GameObject StatusSystem;
	[SerializeField]
	private GameObject PlayerNameHolder;
	[SerializeField]
	private GameObject PlayerCashHolder;
	[SerializeField]
	private GameObject PlayerFoodHolder;
	[SerializeField]
	private GameObject PlayerAmmoHolder;
	[SerializeField]
	private GameObject PlayerMSHolder;
	[SerializeField]
	private GameObject PlayerFuelHolder;
	[SerializeField]
	private GameObject PlayerJunkHolder;
	[SerializeField]
	private GameObject PlayerHPHolder;
	[SerializeField]
	private GameObject PlayerReputationHolder;
	[SerializeField]
	private GameObject PlayerDayHolder;
	[SerializeField]
	private GameObject PlayerXPLHolder;
	
	private Text PlayerName;
	private Text PlayerCashText;
	private Text PlayerFoodText;
	private Text PlayerAmmoText;
	private Text PlayerMSText;
	private Text PlayerFuelText;
	private Text PlayerJunkText;
	private Text PlayerHPText;
	private Text PlayerReputationText;
	private Text PlayerDayText;
	private Text PlayerXPLText;
	
	private int PlayerXPCount;
	
	private int showStatus;
	
	private bool Timer = false;
	
	// Use this for initialization
	void Start () {
		// PlayerStatus is 1 after a new game, so the panel starts shown, and the player's last
		// toggle is kept across scenes.
		showStatus = PlayerPrefs.GetInt("PlayerStatus");
		
		PlayerCashText = PlayerCashHolder.GetComponent<Text>();
		PlayerFoodText = PlayerFoodHolder.GetComponent<Text>();
		PlayerAmmoText = PlayerAmmoHolder.GetComponent<Text>();
		PlayerMSText = PlayerMSHolder.GetComponent<Text>();
		PlayerFuelText = PlayerFuelHolder.GetComponent<Text>();
		PlayerJunkText = PlayerJunkHolder.GetComponent<Text>();
		PlayerName = PlayerNameHolder.GetComponent<Text>();
		PlayerDayText = PlayerDayHolder.GetComponent<Text>();
		PlayerReputationText = PlayerReputationHolder.GetComponent<Text>();
		PlayerXPLText = PlayerXPLHolder.GetComponent<Text>();
		PlayerHPText = PlayerHPHolder.GetComponent<Text>();
	}
	
	IEnumerator TimeFunc()
	{
		// Check to see if player gained enough xp
		int borderXP = PlayerPrefs.GetInt("PlayerXPN");
		int playerXP = PlayerPrefs.GetInt("PlayerXP");
		
		// This is worked out before any reset, so with 100 needed and 120 held, the label shows
		// -20 on this pass.
		int remainingXP = borderXP - playerXP;
		
		// Leveling zeroes XP rather than subtracting the threshold, so 120 of 100 leaves 0, not
		// 20, and the player is sent to the skill scene.
		if (playerXP >= borderXP)
		{
			Debug.Log ("XP is >= PlayerXPN " +  " PlayerXPCount + 1 \n Reset XP to default");
			PlayerXPCount = PlayerPrefs.GetInt("PlayerXPCount");
			PlayerXPCount += 1;
			PlayerPrefs.SetInt("PlayerXPCount", PlayerXPCount);
			// Reset XP to default state so player can gain more experience
			PlayerPrefs.SetInt("PlayerXP", 0);
			Debug.Log (PlayerPrefs.GetInt("PlayerXP"));
			Application.LoadLevel( "SkillUI");
		}
		
		// Check end game condition
		if (PlayerPrefs.GetInt("PlayerFood") <= 0)
		{
			// Player starved to death
			Application.LoadLevel("MainMenu");
		}
		
		// Running out of food, fuel or HP each returns to the main menu. The checks are
		// independent, so all of them still run after one has fired.
		if (PlayerPrefs.GetInt("PlayerFuel") <= 0)
		{
			// Player has no fuel. Sucks for him.
			Application.LoadLevel("MainMenu");
		}
		
		if (PlayerPrefs.GetInt("PlayerHP") <= 0)
		{
			// Player is no more.
			// Immediately sends player back to main menu.
			Application.LoadLevel("MainMenu");
		}
		// Store player values
		PlayerName.text 	= PlayerPrefs.GetString("PlayerName");
		// The labels are rewritten on every pass, whether or not the panel is visible.
		PlayerFoodText.text = "Food: " + PlayerPrefs.GetInt("PlayerFood");
		PlayerAmmoText.text = "Ammo: " + PlayerPrefs.GetInt("PlayerAmmo");
		PlayerMSText.text	= "Med: " + PlayerPrefs.GetInt("PlayerMed");
		PlayerFuelText.text = "Fuel: " + PlayerPrefs.GetInt("PlayerFuel");
		PlayerJunkText.text = "Junk: " + PlayerPrefs.GetInt("PlayerJunk");
		PlayerCashText.text  = "Cash: $" + PlayerPrefs.GetInt("PlayerCash");
		PlayerDayText.text  = "Day: " + PlayerPrefs.GetInt("Day");
		PlayerHPText.text = "Health: " + PlayerPrefs.GetInt("PlayerHP") + "/" + PlayerPrefs.GetInt("PlayerMaxHP");
		PlayerXPLText.text = "Experience till next level: " + remainingXP;
		PlayerReputationText.text = "Reputation: " + PlayerPrefs.GetInt("Reputation");
		// Timer is cleared only after the wait, which is what spaces the runs 0.3 seconds apart.
		yield return new WaitForSeconds(0.3f);
		Timer = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Status"))
		{
			// The flag is also saved, so the panel state carries into the next scene's StatusUI.
			if (showStatus == 1)
			{
				PlayerPrefs.SetInt("PlayerStatus", 0);
				showStatus = 0;
			}
			else 
			{
				PlayerPrefs.SetInt("PlayerStatus", 1);
				showStatus = 1;
			}
			
		}
		if (showStatus == 1)
		{
			StatusSystem.SetActive(true);
		}
		else 
		{
			StatusSystem.SetActive(false);
		}
		
		
		if (!Timer)
		{
			Timer = true;
			StartCoroutine(TimeFunc());
		}
	}
}

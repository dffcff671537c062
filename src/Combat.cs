/*
 * Runs a turn-based firefight whose setup comes from PlayerPrefs keys such as EnemyNum, EnemyDmg,
 * EnemyAcc and canRun, each with a default when absent. Each public action is a button handler
 * that advances turnNum, resolves the player's move, lets every remaining enemy shoot through
 * handleEnemyAttack, writes the turn summary with newText and shows or hides buttons with
 * handleButtonText. Player HP, ammo reserve and XP are saved to PlayerPrefs as they change. When
 * newText finds no enemies left it loads the map scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class Combat : MonoBehaviour {

	private int playerHealth;
	private float playerStr;
	private int playerAmmo;
	private int playerAccuracy;
	/// <summary>
	/// Multiplier on each enemy hit's damage; it grows while several enemies face a player who did
	/// not move, is capped at 2.5, and returns to 1.0 with one enemy left or on repositioning.
	/// </summary>
	private float enemyAdvantage = 1.0f;
	private int sprayBullets = 6;
	private int sprayDice = 4;
	/// <summary>
	/// mag is the loaded rifle, separate from the playerAmmo reserve; shots draw only from mag, and
	/// reload moves rounds from the reserve into it.
	/// </summary>
	private int magSize = 12;
	private int mag = 12;
	private bool movedThisTurn ;

	int enemyNum;
	int enemyDamage;
	int enemyAmmo;
	int enemyAccuracy;
	private bool playerAttackedThisTurn;
	bool isFireFight;
	bool isThereCover;
	bool canRun;
	private int defense;
	private int turnNum;
	private int coverDef;

	private bool playerKilledThisTurn;
	private bool playerTookDmg;
	private int damageTaken;

	private bool behindCover;



	[SerializeField]
	private GameObject TextBox1;
	[SerializeField]
	private GameObject TextBox2;

	[SerializeField]
	private GameObject buttonA1;
	[SerializeField]
	private GameObject buttonA2;
	
	[SerializeField]
	private GameObject buttonB1;
	[SerializeField]
	private GameObject buttonB2;
	
	[SerializeField]
	private GameObject buttonC1;
	[SerializeField]
	private GameObject buttonC2;

	private Text Text1;
	private Text Text2;
	private Text ButtonTextA1;
	private Text ButtonTextA2;
	private Text ButtonTextB1;
	private Text ButtonTextB2;
	private Text ButtonTextC1;
	private Text ButtonTextC2;

	private string defaultCombatText;
	





	// Use this for initialization
	void Start () {
		playerHealth = PlayerPrefs.GetInt ("PlayerHP");
		playerStr = PlayerPrefs.GetFloat ("PlayerStr");
		playerAmmo = PlayerPrefs.GetInt("PlayerAmmo");
		playerAccuracy = PlayerPrefs.GetInt ("PlayerAcc");
		if (PlayerPrefs.GetInt ("ItemArmor", 0) == 1) {
						defense = 10;
				} else {
						defense = 0;
				}
		enemyNum = PlayerPrefs.GetInt ("EnemyNum", 3);
		enemyDamage = PlayerPrefs.GetInt ("EnemyDmg", 30);
		enemyAmmo = PlayerPrefs.GetInt ("EnemyAmmo", 30);
		if (PlayerPrefs.GetInt ("isFireFight", 1) == 1) {
			isFireFight = true;
		}
		else {
			isFireFight = false;
		}

		if (PlayerPrefs.GetInt ("isThereCover", 1) == 1) {
			isThereCover = true;
		}
		else {
			isThereCover = false;
		}
		if (PlayerPrefs.GetInt ("canRun", 1) == 1) {
			canRun = true;
		}
		else {
			canRun = false;
		}
		enemyAccuracy = PlayerPrefs.GetInt ("EnemyAcc", 70);

		defaultCombatText = PlayerPrefs.GetString ("CombatText", "Time to fight.");

		Text1 = TextBox1.GetComponentInChildren<Text>();

		Text1.text = defaultCombatText;
		
		Text2 = TextBox2.GetComponentInChildren<Text>();
		newText ();
		
		ButtonTextA1 = buttonA1.GetComponentInChildren<Text>();
		ButtonTextA1.text = "Single Shot";
		ButtonTextA2 = buttonA2.GetComponentInChildren<Text>();
		ButtonTextA2.text = "Spray'n'Pray";

		ButtonTextB1 = buttonB1.GetComponentInChildren<Text>();
		ButtonTextB1.text = "Reload";
		if (mag == magSize) {
			buttonB1.SetActive(false);		
		}
		
		ButtonTextB2 = buttonB2.GetComponentInChildren<Text>();
		ButtonTextB2.text = "Charge";



		ButtonTextC1 = buttonC1.GetComponentInChildren<Text>();
		if (isThereCover == true && behindCover == false) {
			ButtonTextC1.text = "Take cover";		
		}
		else if (behindCover == true && isThereCover ==true) {
			ButtonTextC1.text = "Reposition";				
		}
		else if (isThereCover == false) {
			buttonC1.SetActive(false);			
		}
		
		ButtonTextC2 = buttonC2.GetComponentInChildren<Text>();
		ButtonTextC2.text = "Run Away";
		if (canRun == false) {
			buttonC2.SetActive(false);		
		}

		// With no reserve the rifle starts empty as well, and both shot buttons and Reload are
		// hidden, leaving Charge as the only attack.
		if (playerAmmo <= 0) {
			mag = 0;
			buttonA1.SetActive(false);		
			buttonA2.SetActive(false);
			buttonB1.SetActive(false);
		}
			
	}

	// Update is called once per frame
	void Update () {
	}

	private void handleButtonText () {
		if (isThereCover == true && behindCover == false) {
			ButtonTextC1.text = "Take cover";		
		}
		else if (behindCover == true && isThereCover ==true) {
			ButtonTextC1.text = "Reposition";				
		}
		else if (isThereCover == false) {
			buttonC1.SetActive(false);			
		}

		// Spray'n'Pray needs a full burst of six rounds in the magazine, Single Shot needs one.
		// Example: mag 5 hides the spray button but keeps the single shot.
		if (mag < sprayBullets) {
			buttonA2.SetActive(false);
		}
		else {
			buttonA2.SetActive(true);		
		}

		if (mag < 1) {
			buttonA1.SetActive(false);
		}
		else {
			buttonA1.SetActive(true);		
		}

		if (playerAmmo < 1) {
			buttonB1.SetActive(false);
		}
		else if (mag == magSize) {
			buttonB1.SetActive(false);		
		}
		else {
			buttonB1.SetActive(true);
		}


		// Running is blocked once enemyAdvantage passes 1.7, the level at which newText reports
		// being surrounded.
		if (enemyAdvantage > 1.7f || canRun == false) {
			buttonC2.SetActive(false);
		}
		else {
			buttonC2.SetActive(true);		
		}
	}

	private void newText() {
		// Hit or miss is reported only for turns where the player fired or charged; reload and
		// cover turns start with an empty line.
		if (turnNum > 0 && playerAttackedThisTurn == true) {
			if (playerKilledThisTurn == true) {
				Text2.text = "My attack hits and kills."; 
			}	
			else {
				Text2.text = "I miss.";
			}
		}	
		else {
			Text2.text = string.Empty;
		}

		if (playerTookDmg == true) {
			Text2.text += " I took " + damageTaken.ToString() + " damage.";		
		}

		
		if (turnNum != 0) {
			if (mag > 1) {
				Text2.text += " There are " + mag.ToString() + " bullets in my rifle.";
			}

			if (mag == 1) {
				Text2.text += " There is only 1 bullet left in my rifle.";
			}
		}
		if (behindCover == true) {
			Text2.text += " I am behind cover.";		
		}

		if (enemyAdvantage > 1.7f) {
			Text2.text += " They have surrounded me.";		
		}
		else if (enemyAdvantage > 1.2f) {
			Text2.text += " They are trying to flank me.";		
		}

		if (enemyNum > 1) {
			Text2.text += "I am facing " + enemyNum.ToString() + " enemies.";
		}
		else if (enemyNum == 1) {
			Text2.text += "I am facing " + enemyNum.ToString() + " enemy.";
		}
		else {
			// Reached whenever no enemies remain, including in Start if EnemyNum is 0, and leaves
			// for MapUI.
			Text2.text += "I have won the fight.";
			endFight ();
		}

		if (enemyNum > 0) {

			if (isThereCover == true && behindCover == false) {
				Text2.text += " There is cover nearby.";
			}
			else if (isThereCover == false && turnNum < 2){
				Text2.text += " There is no cover nearby.";
			}
			
			if (playerAmmo <= 0) {
				Text2.text += "I am out of ammo.";
			}
		}
	}

	private void handleEnemyAttack (){
		// With a single enemy left, its shot uses the base 1.0 multiplier and no advantage is
		// gained this turn.
		if (enemyNum == 1) {
			enemyAdvantage = 1.0f;		
		}

		if (behindCover == true) {
			coverDef = 30;		
		}
		else {
			coverDef = 0;		
		}

		
		playerTookDmg = false;
		damageTaken = 0;
			for (int i = 0; i < enemyNum; i ++) {
				int dice = Random.Range (1,101);
				// Random.Range(1,101) yields 1 to 100, so with EnemyAcc 70 each shooter hits on
				// 1-69 in the open (69%) and on 1-39 behind cover (39%).
				if (dice < (enemyAccuracy - coverDef)) {
					float damage = enemyDamage * enemyAdvantage;
					// The cast applies to the multiplied damage before armor is subtracted.
					// Example: 30 damage at advantage 1.5 is 45, minus 10 armor leaves 35.
					playerHealth -= (int) damage - defense;
					PlayerPrefs.SetInt ("PlayerHP", playerHealth);

					// This reports the amount actually subtracted after advantage and armor.
					damageTaken += (int) damage - defense;
					playerTookDmg = true;
				}
			}
				// Standing still against a group lets them gain a random 0 to 0.9, or 0 to 0.5
				// behind cover; charging or taking cover sets movedThisTurn and skips this.
				if (enemyNum > 1 && movedThisTurn == false) {
					float gain;
					if (behindCover == false) {
						gain = Random.Range (0, 0.9f);
								
								}
					else {
						gain = Random.Range (0, 0.5f);
						}
					enemyAdvantage += gain;
					
					if (enemyAdvantage > 2.5f) {
						enemyAdvantage = 2.5f;
					}
				}
		}


	public void SingleShot () {
		movedThisTurn = false;
		playerAttackedThisTurn =true;
		turnNum ++;
		mag -= 1;
	
		int dice = Random.Range (1,101);
		// Aimed shots add 10 to accuracy: with accuracy 60, rolls 1-69 kill one enemy.
		if (dice < (playerAccuracy + 10)) {
			enemyNum -= 1;
			playerKilledThisTurn = true;
			giveXP ();
		}
		else {

			playerKilledThisTurn = false;
		}

 		handleEnemyAttack ();


		newText ();
		handleButtonText ();






		


	}

	public void SprayAttack () {
		movedThisTurn = false;
		playerAttackedThisTurn = true;
		turnNum ++;
		// One burst spends six rounds and rolls four times at accuracy minus 15, each success
		// killing one enemy while any remain. Example: accuracy 60 kills on rolls 1-44 per die, up
		// to four kills.
		mag -= sprayBullets;

		playerKilledThisTurn = false;
		for (int i =0; i < sprayDice; i++) {
			int dice = Random.Range (1,101);
			if (dice < (playerAccuracy - 15) && enemyNum > 0) {
				enemyNum -= 1;
				playerKilledThisTurn = true;
				giveXP ();
			}
		}
		
		handleEnemyAttack ();



		newText ();
		handleButtonText ();
	}

	public void reload() {
		movedThisTurn = false;
		playerAttackedThisTurn = false;
		turnNum ++;
		// The missing bullets come from the ammo reserve, as far as it goes, and the reserve is saved.
		int loaded = Mathf.Min (magSize - mag, playerAmmo);
		mag += loaded;
		playerAmmo -= loaded;
		PlayerPrefs.SetInt ("PlayerAmmo", playerAmmo);
		playerKilledThisTurn = false;

		handleEnemyAttack ();


		newText ();
		handleButtonText ();		
	}

	public void charge () {
		movedThisTurn = true;
		playerKilledThisTurn = false;
		// Charging lowers advantage by 0.2 (not below 1.0), leaves cover, and kills on rolls 1-79
		// whatever the player's accuracy.
		enemyAdvantage -= 0.2f;
		if (enemyAdvantage < 1.0f) {
			enemyAdvantage = 1.0f;
		}
		playerAttackedThisTurn = true;
		turnNum ++;
		behindCover = false;

		int dice = Random.Range (1,101);

		if (dice < 80) {
			enemyNum -= 1;
			playerKilledThisTurn = true;
			giveXP ();
		}


		handleEnemyAttack ();

		newText ();
		handleButtonText ();

	}


	public void CoverButton () {
		movedThisTurn = true;
		playerAttackedThisTurn = false;
		turnNum ++;

		// The first press takes cover; pressing again while behind cover, shown as Reposition,
		// resets enemyAdvantage to 1.0 instead.
		if (behindCover == false) {
			behindCover = true;		
		}
		else {
			enemyAdvantage = 1.0f;
		}
		handleEnemyAttack ();
		newText ();
		handleButtonText ();

	}



	private void giveXP () {
		PlayerPrefs.SetInt("PlayerXP", PlayerPrefs.GetInt("PlayerXP") + 5);
	}



	private void endFight () {
		Application.LoadLevel ("MapUI");
	}
}

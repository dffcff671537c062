/*
 * Runs the main menu. Button handlers flip flags for the option, new-game and credit panels, and
 * Update shows or hides each panel from those flags every frame. Pressing Done only raises a flag.
 * The next Update then divides the starting supplies by the chosen difficulty, writes the whole
 * new-game state into PlayerPrefs, generates twenty random towns and loads the map scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {
	
	[SerializeField]
	private GameObject MainMenu;
	
	[SerializeField]
	private GameObject CreditScreen;
	
	[SerializeField]
	private GameObject OptionScreen;

	[SerializeField]
	private GameObject NewGameScreen;

	[SerializeField]
	private Text PlayerNameHolder;
	private string CityName;
	
	// What the player will have @ NewGame Start
	[SerializeField]
	private int PlayerFood;
	[SerializeField]
	private int PlayerAmmo;
	[SerializeField]
	private int PlayerMed;
	[SerializeField]
	private int PlayerFuel;
	[SerializeField]
	private int PlayerMaxHP;
	[SerializeField]
	private int PlayerJunk;
	[SerializeField]
	private int PlayerCash;
	[SerializeField]
	private int PlayerHP;
	[SerializeField]
	private int PlayerXPN;
	[SerializeField]
	private int PlayerXP;
	[SerializeField]
	private int Day;
	
	[SerializeField]
	private int PlayerReputation;
	
	[SerializeField]
	private int PlayerDef;
	[SerializeField]
	private int PlayerXPCount;
	[SerializeField]
	private float PlayerStr;
	[SerializeField]
	private int PlayerAcc;
	
	// Difficulty level is by how much the supplies are reduced. Medium is by default
	private int Diff = 2;

	private Text PlayerName;

	// Toggle functions
	private bool OptionOn;
	private bool CreditOn;
	private bool NewGameScreenOn;
	private bool NewGameOn;

	public void AdjustDifficulty(float Difficulty)
	{
		// The cast truncates, so a slider value of 2.9 gives a divisor of 2.
		Diff = (int) Difficulty;
	}
	
	public void Option()
	{
		// Turning a panel on clears the other two flags, so at most one panel shows; turning it
		// off leaves all three hidden.
		OptionOn = !OptionOn;

		// Only 1 screen can be on at a time.
		if (OptionOn)
		{
			CreditOn = false;
			NewGameScreenOn = false;
		}
	}
	
	public void NewGame()
	{
		NewGameScreenOn = !NewGameScreenOn;
		if (NewGameScreenOn)
		{
			OptionOn = false;
			CreditOn = false;
		}
	}

	public void Done()
	{
		// Nothing is saved here; the new game is built on the next Update while this flag is set.
		NewGameOn = true;
	}

	public void Credit()
	{
		CreditOn = !CreditOn;
		if (CreditOn)
		{
			NewGameScreenOn = false;
			OptionOn = false;
		}
	}
	
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Generates a resonable city name.
	/// </summary>
	/// <returns>The name.</returns>
	string generateName()
	{
		// Joins one random word from each list with no space, so index 3 then index 0 gives
		// DeadTown. With 18 and 11 entries there are 198 names, and nothing stops two towns
		// drawing the same one.
		int RandVariable;
		string CityName;
		string[] firstPartOfCity = {"Chippers", "Dusters", "Fixers", "Dead", "Flame", "Chargers", "Vipers", "Scorpions"
			,"Nukey", "Nukers", "Boom", "Mushy", "Skippers", "Grinder", "Ash", "Dust", "Jaks", "Bleak"};
		string[] secondPartOfCity = {"Town", "Camp", "Band", "Keep", "Hole", "Pack", "End", "Stop", "Nest", "Lair", "Hood"};

		// The integer overload of Random.Range excludes its upper bound, so the index stays inside
		// the array.
		RandVariable = Random.Range(0, firstPartOfCity.Length);
		CityName = firstPartOfCity[RandVariable];

		RandVariable = Random.Range(0, secondPartOfCity.Length);
		CityName += secondPartOfCity[RandVariable];


		return CityName;

	}
	
	// Update is called once per frame
	void Update () {
		// If new game option button is clicked, done button is pressed.
		if (NewGameOn)
		{
			// Adjust initial supplies
			PlayerFood     = PlayerFood / Diff;
			// Integer division truncates, so 31 food with the default divisor of 2 becomes 15.
			// Food, ammo, med, fuel, junk, cash and HP are scaled; max HP, XP, reputation and the
			// other stats below are stored as set.
			PlayerAmmo     = PlayerAmmo / Diff;
			PlayerMed      = PlayerMed / Diff;
			PlayerFuel     = PlayerFuel / Diff;
			PlayerJunk     = PlayerJunk / Diff;
			PlayerCash     = PlayerCash / Diff;
			PlayerHP       = PlayerHP / Diff;
			
			// Set up initial player prefs. 

			PlayerPrefs.SetString("PlayerName", PlayerNameHolder.text);
			PlayerPrefs.SetInt("PlayerFood", PlayerFood);
			PlayerPrefs.SetInt("PlayerAmmo", PlayerAmmo);
			PlayerPrefs.SetInt("PlayerMed", PlayerMed);
			PlayerPrefs.SetInt("PlayerFuel", PlayerFuel);
			PlayerPrefs.SetInt("PlayerJunk", PlayerJunk);
			PlayerPrefs.SetInt("PlayerCash", PlayerCash);
			PlayerPrefs.SetInt("PlayerHP", PlayerHP);
			PlayerPrefs.SetInt("Reputation", PlayerReputation);
			PlayerPrefs.SetInt("Day", Day);
			PlayerPrefs.SetInt("SkillRecovery", 0);
			// PlayerStatus 1 makes StatusUI start with its panel shown.
			PlayerPrefs.SetInt("PlayerStatus", 1);
			PlayerPrefs.SetInt("DailyCost", 0);
			
			PlayerPrefs.SetInt("PlayerMaxHP", PlayerMaxHP);
			PlayerPrefs.SetInt("PlayerXP", PlayerXP);
			PlayerPrefs.SetInt("PlayerXPN", PlayerXPN);
			PlayerPrefs.SetInt("PlayerDef", PlayerDef);
			PlayerPrefs.SetInt("PlayerXPCount", PlayerXPCount);
			PlayerPrefs.SetFloat("PlayerStr", PlayerStr);
			PlayerPrefs.SetInt("PlayerAcc", PlayerAcc);
			// Set player default position. Make sure that player is always outside other towns border.
			PlayerPrefs.SetFloat("PlayerX", -7.5f);
			PlayerPrefs.SetFloat("PlayerY", -3);
			
			// Each town i gets keys such as City5, 5Food and 5Cash, and MapUI reads {i}x and {i}y
			// to place the objects Town1 to Town20.
			for (int i = 1; i <= 20; i++)
			{
				CityName = generateName();
				PlayerPrefs.SetString("City" + i, CityName);
				// Stocks range from 0 to 39 and cash from 0 to 399 because the integer maximum is
				// excluded; the float positions below can reach either bound.
				PlayerPrefs.SetInt(i + "Food", Random.Range(0, 40));
				PlayerPrefs.SetInt(i + "Ammo", Random.Range(0, 40));
				PlayerPrefs.SetInt(i + "Med", Random.Range(0, 40));
				PlayerPrefs.SetInt(i + "Fuel", Random.Range(0, 40));
				PlayerPrefs.SetInt(i + "Cash", Random.Range(0, 400));
				PlayerPrefs.SetFloat(i + "x", Random.Range(-7.5f, 7.5f));
				PlayerPrefs.SetFloat(i + "y", Random.Range(-4.0f, 4.0f));
			}
			// MapUI only repositions the towns when FirstStart is 1.
			PlayerPrefs.SetInt("FirstStart", 1);
			Application.LoadLevel("MapUI");
			
		}

		if (OptionOn)
		{
			OptionScreen.SetActive(true);
		}
		else if (!OptionOn)
		{
			OptionScreen.SetActive(false);
		}

		if (NewGameScreenOn)
		{
			NewGameScreen.SetActive(true);
		}
		else if (!NewGameScreenOn)
		{
			NewGameScreen.SetActive(false);
		}
		
		if (CreditOn)
		{
			CreditScreen.SetActive(true);
		}
		else if (!CreditOn)
		{
			CreditScreen.SetActive(false);
		}
	}

}

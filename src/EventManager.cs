using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one roadside event scene. It reads "EventNo" from PlayerPrefs, shows that event's text
/// and buttons, and writes each outcome straight back to PlayerPrefs. Buttons come in pairs A1/A2,
/// B1/B2 and C1/C2, and each event hides the ones it does not use.
/// </summary>
public class EventManager : MonoBehaviour {
	
	private Text EventDesc;
	private Text EventStatus;
	
	[SerializeField]
	private GameObject EventDescObject;
	[SerializeField]
	private GameObject EventStatusObject;
	[SerializeField]
	private GameObject ButtonA1;
	[SerializeField]
	private GameObject ButtonA2;
	[SerializeField]
	private GameObject ButtonB1;
	[SerializeField]
	private GameObject ButtonB2;
	[SerializeField]
	private GameObject ButtonC1;
	[SerializeField]
	private GameObject ButtonC2;
	
	private Text ButtonA1Text;
	private Text ButtonA2Text;
	private Text ButtonB1Text;
	private Text ButtonB2Text;
	private Text ButtonC1Text;
	private Text ButtonC2Text;
	
	private int eventNo;
	
	// Use this for initialization
	void Start () {
		// These lookups must run before any changeXText or Event call, since those write through
		// the cached Text components.
		EventDesc = EventDescObject.GetComponent<Text>();
		EventStatus = EventStatusObject.GetComponent<Text>();
		
		ButtonA1Text = ButtonA1.GetComponentInChildren<Text>();
		ButtonA2Text = ButtonA2.GetComponentInChildren<Text>();
		ButtonB1Text = ButtonB1.GetComponentInChildren<Text>();
		ButtonB2Text = ButtonB2.GetComponentInChildren<Text>();
		ButtonC1Text = ButtonC1.GetComponentInChildren<Text>();
		ButtonC2Text = ButtonC2.GetComponentInChildren<Text>();
		
		changeFirstBox("first box");
		changeSecondBox("second box");
		
		// Falls back to event 3 when no "EventNo" key has been saved. A value outside 0 to 4 only
		// logs, and the placeholder box texts stay shown.
		eventNo = PlayerPrefs.GetInt("EventNo", 3);
		
		switch(eventNo)
		{
		case 0:
			print (" event no is 0");
			Event0();
			break;
		case 1:
			Event1();
			break;
		case 2:
			Event2();
			break;
		case 3:
			Event3();
			break;
		case 4:
			Event4();
			break;
		default:
			Debug.Log("Error! No event no?");
			break;
		}
		
		// C2 always gets the "Leave" label after setup. Event3 hides C2 until the player pays, so
		// the label is already in place when it reappears.
		changeC2Text("Leave");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void changeFirstBox(string myText)
	{
		EventDesc.text = myText;
	}
	
	private void changeSecondBox(string myText)
	{
		EventStatus.text = myText;
	}
	
	private void changeA1Text(string mytext)
	{
		ButtonA1Text.text = mytext;
	}
	
	private void changeA2Text(string mytext)
	{
		ButtonA2Text.text = mytext;
	}
	
	private void changeB1Text(string mytext)
	{
		ButtonB1Text.text = mytext;
	}
	
	private void changeB2Text(string mytext)
	{
		ButtonB2Text.text = mytext;
	}
	
	private void changeC1Text(string mytext)
	{
		ButtonC1Text.text = mytext;
	}
	
	private void changeC2Text(string mytext)
	{
		ButtonC2Text.text = mytext;
	}
	
	/// <summary>
	/// Use these functions to easily add/subtract on player prefs
	/// </summary>
	/// <param name="amount">Amount.</param>
	private void addJunk(int amount)
	{
		// A missing key reads as 0. There is no lower bound, so a negative amount can push any
		// stored value below zero.
		int currJunk = PlayerPrefs.GetInt("PlayerJunk");
		currJunk += amount;
		PlayerPrefs.SetInt("PlayerJunk", currJunk);
	}
	
	private void addFood(int amount)
	{
		int currFood = PlayerPrefs.GetInt("PlayerFood");
		currFood += amount;
		PlayerPrefs.SetInt("PlayerFood", currFood);
	}
	
	private void addAmmo(int amount)
	{
		int currAmmo = PlayerPrefs.GetInt("PlayerAmmo");
		currAmmo += amount;
		PlayerPrefs.SetInt("PlayerAmmo", currAmmo);
	}
	
	private void addMed(int amount)
	{
		int currMed = PlayerPrefs.GetInt("PlayerMed");
		currMed += amount;
		PlayerPrefs.SetInt("PlayerMed", currMed);
	}
	
	private void addFuel(int amount)
	{
		int currFuel = PlayerPrefs.GetInt("PlayerFuel");
		currFuel += amount;
		PlayerPrefs.SetInt("PlayerFuel", currFuel);
	}
	
	private void addCash(int amount)
	{
		int currCash = PlayerPrefs.GetInt("PlayerCash");
		currCash += amount;
		PlayerPrefs.SetInt("PlayerCash", currCash);
	}
	
	private void addReputation(int amount)
	{
		int currRep = PlayerPrefs.GetInt("Reputation");
		currRep += amount;
		PlayerPrefs.SetInt("Reputation", currRep);
	}
	
	private void addHealth(int amount)
	{
		int currHP = PlayerPrefs.GetInt("PlayerHP");
		currHP += amount;
		PlayerPrefs.SetInt("PlayerHP", currHP);
	}
	
	/// <summary>
	/// Button B1 pressed.
	/// </summary>
	public void ButtonB1Pressed()
	{
		// The action depends on the event on screen. Events 0 and 2 have no B1 choice, so a press
		// does nothing.
		switch(eventNo)
		{
		case 1:
			Event1_1();
			break;
		case 3:
			Event3_1();
			break;
		case 4:
			Event4_1();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Button c1 pressed.
	/// </summary>
	public void ButtonC1Pressed()
	{
		// Each handler listed here hides C1 afterwards, so the choice can be taken only once per
		// event.
		switch(eventNo)
		{
		case 0:
			Event0_2();
			break;
		case 1:
			Event1_2();
			break;
		case 2:
			Event2_1();
			break;
		case 3:
			Event3_2();
			break;
		case 4:
			Event4_2();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// We will use this to leave the current event. 
	/// </summary>
	public void ButtonC2Pressed()
	{
		// Every event leaves the same way, back to the map scene, whatever eventNo is.
		switch(eventNo)
		{
		default:
			Application.LoadLevel("MapUI");
			break;
		}
	}
	
	/**************************Start of event functions************************************/
	
	/// <summary>
	/// Event0 is about some farmland that has been abandoned. If player decides to check it out,
	/// there will be a 40% chance where the player finds food.
	/// </summary>
	private void Event0 ()
	{
		print("event 0 is called");
		changeFirstBox("Ruins of a pre-NDay farm.");
		changeSecondBox(" Maybe I should take a look around?");
		ButtonA1.SetActive(false);
		ButtonA2.SetActive(false);
		ButtonB1.SetActive(false);
		ButtonB2.SetActive(false);
		ButtonC1.SetActive(true);
		ButtonC2.SetActive(true);
		
		changeC1Text("Look around");
		changeC2Text("Leave");
	}
	
	private void Event0_2()
	{
		// The int overload of Random.Range excludes the upper bound, giving 0 to 99. Rolls 0 to 39
		// (40 of 100) find food.
		int RandomVariable = Random.Range(0, 100);	
		
		if (RandomVariable < 40) 
		{
			changeSecondBox("I found some canned food.");
			// Adds 3 food, the same effect as addFood(3).
			PlayerPrefs.SetInt("PlayerFood", 3 + PlayerPrefs.GetInt("PlayerFood"));
		}
		else 
		{
			changeSecondBox("What a waste of time that was.");
		}
		
		ButtonC1.SetActive(false);
	}
	
	/// <summary>
	/// Event1 is about some poor wanderer that begs for food. Player can either give him some food
	/// ,which will give reputation, or kill him for some junk, which will lose reputation.
	/// </summary>
	private void Event1 ()
	{
		changeFirstBox("Some poor guy that can hardly stand up begs me for some food.");
		changeSecondBox("I could show him mercy. The wasteland sure as hell didn't.");
		ButtonA1.SetActive(false);
		ButtonA2.SetActive(false);
		
		// If we have more than 2 food
		if (PlayerPrefs.GetInt("PlayerFood") > 2)
		{
			ButtonB1.SetActive(true);
			changeB1Text("Give him some food");
		}
		else 
		{
			ButtonB1.SetActive(false);
		}
		
		ButtonB2.SetActive(false);
		ButtonC1.SetActive(true);
		ButtonC2.SetActive(true);
		
		changeC1Text("Kill him.");
		changeC2Text("Leave");
	}
	
	private void Event1_1()
	{
		changeFirstBox("Some poor wastelander, brought back to life.");
		changeSecondBox("He doesn't have much, but awards me with some junk.");
		// Both choices give 5 junk. Giving costs 2 food, so at least 1 is left, and gives +7
		// reputation against -10 for killing.
		addFood(-2);
		addReputation(7);
		addJunk(5);
		ButtonB1.SetActive(false);
		ButtonC1.SetActive(false);
	}
	
	private void Event1_2()
	{
		changeFirstBox("A dead body and a bit of blood. He was dehydrated, didn't bleed much.");
		changeSecondBox("I showed him mercy aldright, my kind of mercy. A quick death. Earned some junk out of it too.");
		addReputation(-10);
		addJunk(5);
		ButtonB1.SetActive(false);
		ButtonC1.SetActive(false);
	}
	
	/// <summary>
	/// Event2 is simply about eating some plant to not die of hunger.
	/// </summary>
	private void Event2 ()
	{
		changeFirstBox("Some kind of wierd plant.");
		changeSecondBox("This looks edible but no way to be sure.");
		ButtonA1.SetActive(false);
		ButtonA2.SetActive(false);
		ButtonB1.SetActive(false);
		ButtonB2.SetActive(false);
		ButtonC1.SetActive(true);
		ButtonC2.SetActive(true);
		
		changeC1Text("Eat it");
	}
	
	private void Event2_1()
	{
		int RandomVariable = Random.Range(0, 100);	
		
		// Rolls 0 to 49 (50%) poison for -15 HP, and 50 to 99 give 5 food.
		if (RandomVariable < 50) 
		{
			changeSecondBox("Lady luck is a bitch. I am poisoned");
			addHealth(-15);
			ButtonC1.SetActive(false);
		}
		else 
		{
			changeSecondBox("Doesn't taste bad at all. I'll keep the rest for later.");
			addFood(5);
			ButtonC1.SetActive(false);
		}
	}
	
	/// <summary>
	/// Event3 deals with random punks who wants to extort 100 cash from the players. 
	/// Player can attack or pay (lose 100 cash)
	/// </summary>
	private void Event3()
	{
		changeFirstBox("Some punks stop me, demand money to let me go.");
		changeSecondBox("They are armed, but they look nothing special.");
		ButtonA1.SetActive(false);
		ButtonA2.SetActive(false);
		ButtonB1.SetActive(true);
		ButtonB2.SetActive(false);
		
		// Paying needs strictly more than 100 cash. At exactly 100 the Pay button stays hidden.
		if (PlayerPrefs.GetInt("PlayerCash") > 100)
		{
			ButtonC1.SetActive(true);
		}
		else 
		{
			ButtonC1.SetActive(false);
		}
		// Leave is hidden, so the player must attack or pay. Event3_2 shows it again after paying.
		ButtonC2.SetActive(false);
		changeB1Text("Attack");
		changeC1Text("Pay");
	}
	
	private void Event3_1()
	{
		// These keys set up the combat scene and are written before the scene loads.
		PlayerPrefs.SetInt("EnemyDmg", 25);
		PlayerPrefs.SetInt("EnemyNum", 3);
		PlayerPrefs.SetInt("isFireFight", 1);
		PlayerPrefs.SetInt("canRun", 0);
		PlayerPrefs.SetInt("EnemyAcc", 70);
		PlayerPrefs.SetString("CombatText", "I can take these punks.");
		Application.LoadLevel("CombatUI");
	}
	
	private void Event3_2()
	{
		changeSecondBox("I am not looking for trouble. I pay them so I can be on my way.");
		// Pay only appears above 100 cash, so at least 1 cash is left afterwards.
		addCash(-100);
		ButtonC1.SetActive(false);
		ButtonB1.SetActive(false);
		ButtonC2.SetActive(true);
	}
	
	/// <summary>
	/// Event4 deals with a very well armed duo that sells wierd wares. player can attack them, win and loot their 
	/// bodies or buy their ware
	/// </summary>
	private void Event4()
	{
		changeFirstBox("A travelling merchant and her bodyguard.");
		changeSecondBox("They seem to be heavily armed. They offer to sell me a rifle mod.");
		ButtonA1.SetActive(false);
		ButtonA2.SetActive(false);
		ButtonB1.SetActive(true);
		ButtonB2.SetActive(false);

		if (PlayerPrefs.GetInt("PlayerCash") > 100)
		{
			ButtonC1.SetActive(true);
		}
		else 
		{
			ButtonC1.SetActive(false);
		}
		// Unlike the punks, this event lets the player leave right away.
		ButtonC2.SetActive(true);
		changeB1Text("Attack");
		changeC1Text("Trade");
	}
	
	private void Event4_1()
	{
		// Each enemy hits harder and more accurately than the punks, but there are two enemies
		// instead of three.
		PlayerPrefs.SetInt("EnemyDmg", 35);
		PlayerPrefs.SetInt("EnemyNum", 2);
		PlayerPrefs.SetInt("isFireFight", 1);
		PlayerPrefs.SetInt("canRun", 0);
		PlayerPrefs.SetInt("EnemyAcc", 75);
		PlayerPrefs.SetString("CombatText", "I will loot their corpses.");
		Application.LoadLevel("CombatUI");
	}
	
	private void Event4_2()
	{
		changeSecondBox("I buy the rifle mod. That should make my shots count.");
		// Trade only appears above 100 cash, so at least 1 cash is left afterwards.
		addCash(-100);
		PlayerPrefs.SetInt("RifleMod", 1);
		ButtonC1.SetActive(false);
		ButtonB1.SetActive(false);
	}
}

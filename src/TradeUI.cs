/*
 * Runs a trade screen between the player and one city's trading post. Start reads the arriving
 * city's number and both sides' goods and cash from PlayerPrefs, then binds the Text labels. Each
 * frame, Update sets unit prices from the city's stock, redraws every label and writes the
 * player's counts back to PlayerPrefs. Sell takes a code number and moves one unit and its price
 * between the two sides. ReturnTown saves the city's stock and cash under keys prefixed with the
 * city number, then loads the CityUI scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeUI : MonoBehaviour {

	[SerializeField] private GameObject ReturnButton;
	[SerializeField] private GameObject PlayerNameHolder;
	[SerializeField] private GameObject PlayerCashHolder;
	[SerializeField] private GameObject PlayerFoodHolder;
	[SerializeField] private GameObject PlayerAmmoHolder;
	[SerializeField] private GameObject PlayerMSHolder;
	[SerializeField] private GameObject PlayerFuelHolder;
	[SerializeField] private GameObject PlayerJunkHolder;
	[SerializeField] private GameObject NPCNameHolder;
	[SerializeField] private GameObject NPCCashHolder;
	[SerializeField] private GameObject NPCFoodHolder;
	[SerializeField] private GameObject NPCAmmoHolder;
	[SerializeField] private GameObject NPCMSHolder;
	[SerializeField] private GameObject NPCFuelHolder;

	/// <summary>
	/// Read from "CityArrive" in Start and used as the prefix of every city stock key.
	/// </summary>
	private int CityNumber;

	private Text ReturnButtonText;
	private Text PlayerName;
	private Text PlayerCashText;
	private Text PlayerFoodText;
	private Text PlayerAmmoText;
	private Text PlayerMSText;
	private Text PlayerFuelText;
	private Text PlayerJunkText;
	private Text NPCName;
	private Text NPCCashText;
	private Text NPCFoodText;
	private Text NPCAmmoText;
	private Text NPCMSText;
	private Text NPCFuelText;

	private string CityName;

	private int PlayerFood;
	private int PlayerAmmo;
	private int PlayerMed;
	private int PlayerFuel;
	private int PlayerJunk;
	private int PlayerCash;
	private int NPCFood;
	private int NPCAmmo;
	private int NPCMed;
	private int NPCFuel;
	private int NPCCash;

	/// <summary>
	/// Unit prices, recomputed in Update: sell prices are what the city pays the player, and buy
	/// prices are what the player pays the city.
	/// </summary>
	private int FoodSell;
	private int AmmoSell;
	private int MedSell;
	private int FuelSell;
	private int JunkSell;
	private int FoodBuy;
	private int AmmoBuy;
	private int MedBuy;
	private int FuelBuy;


	/// <summary>
	/// Writes only the city's side; the player's counts are already saved by Update. For city 3 the
	/// keys are "3Food", "3Ammo", "3Med", "3Fuel" and "3Cash", the same keys Start reads.
	/// </summary>
	public void ReturnTown(){
		PlayerPrefs.SetInt (CityNumber + "Food", NPCFood);
		PlayerPrefs.SetInt (CityNumber + "Ammo", NPCAmmo);
		PlayerPrefs.SetInt (CityNumber + "Med", NPCMed);
		PlayerPrefs.SetInt (CityNumber + "Fuel", NPCFuel);
		PlayerPrefs.SetInt (CityNumber + "Cash", NPCCash);
		Application.LoadLevel ("CityUI");
	}

	public void Sell(int x){
		// Codes 1 to 5 sell food, ammo, med, fuel and junk; codes 6 to 9 buy food, ammo, med and
		// fuel; any other code does nothing. A trade goes through only if the giver holds at least
		// one unit and the payer has enough cash, so no count or cash goes below zero.
		switch (x) {					//player sells
		case 1:
			if(PlayerFood > 0 && NPCCash >= FoodSell){
				PlayerFood--;
				PlayerCash += FoodSell;
				NPCCash -= FoodSell;
				NPCFood++;
			}
			break;
		case 2:
			if(PlayerAmmo > 0 && NPCCash >= AmmoSell){
				PlayerAmmo--;
				NPCAmmo++;
				PlayerCash += AmmoSell;
				NPCCash -= AmmoSell;
			}
			break;
		case 3:
			if(PlayerMed > 0 && NPCCash >= MedSell){
				PlayerMed--;
				NPCMed++;
				PlayerCash += MedSell;
				NPCCash -= MedSell;
			}
			break;
		case 4:
			if(PlayerFuel > 0 && NPCCash >= FuelSell){
				PlayerFuel--;
				NPCFuel++;
				PlayerCash += FuelSell;
				NPCCash -= FuelSell;
			}
			break;
		case 5:
			// The city pays a flat 5 for junk but holds no junk count, so sold junk is not added
			// to its stock.
			if(PlayerJunk > 0 && NPCCash >= JunkSell){
				PlayerJunk--;
				PlayerCash += JunkSell;
				NPCCash -= JunkSell;
			}
			break;

			//player buys
		case 6:
			if(NPCFood > 0 && PlayerCash >= FoodBuy){
				PlayerFood++;
				NPCFood--;
				PlayerCash -= FoodBuy;
				NPCCash += FoodBuy;
			}
			break;
		case 7:
			if(NPCAmmo > 0 && PlayerCash >= AmmoBuy){
				PlayerAmmo++;
				NPCAmmo--;
				PlayerCash -= AmmoBuy;
				NPCCash += AmmoBuy;
			}
			break;
		case 8:
			if(NPCMed > 0 && PlayerCash >= MedBuy){
				PlayerMed++;
				NPCMed--;
				PlayerCash -= MedBuy;
				NPCCash += MedBuy;
			}
			break;
		case 9:
			if(NPCFuel > 0 && PlayerCash >= FuelBuy){
				PlayerFuel++;
				NPCFuel--;
				PlayerCash -= FuelBuy;
				NPCCash += FuelBuy;
			}
			break;
		default:
			break;
		}
	}

	// Use this for initialization
	void Start () {
		// GetInt returns 0 when the key is absent, so a missing arrival falls back to city 0.
		CityNumber = PlayerPrefs.GetInt ("CityArrive");
		CityName = PlayerPrefs.GetString ("City" + CityNumber);
		PlayerFood = PlayerPrefs.GetInt ("PlayerFood");
		PlayerAmmo = PlayerPrefs.GetInt ("PlayerAmmo");
		PlayerMed = PlayerPrefs.GetInt ("PlayerMed");
		PlayerFuel = PlayerPrefs.GetInt ("PlayerFuel");
		PlayerJunk = PlayerPrefs.GetInt ("PlayerJunk");
		PlayerCash = PlayerPrefs.GetInt ("PlayerCash");
		// The keys join the number and the good, so city 2 gives "2Food", matching what ReturnTown
		// writes.
		NPCFood = PlayerPrefs.GetInt (CityNumber + "Food");
		NPCAmmo = PlayerPrefs.GetInt (CityNumber + "Ammo");
		NPCMed = PlayerPrefs.GetInt (CityNumber + "Med");
		NPCFuel = PlayerPrefs.GetInt (CityNumber + "Fuel");
		NPCCash = PlayerPrefs.GetInt (CityNumber + "Cash");

		// Each holder needs a Text component; if one lacks it, GetComponent returns null and
		// setting text on it throws.
		ReturnButtonText = ReturnButton.GetComponent<Text>();
		PlayerCashText = PlayerCashHolder.GetComponent<Text>();
		PlayerFoodText = PlayerFoodHolder.GetComponent<Text>();
		PlayerAmmoText = PlayerAmmoHolder.GetComponent<Text>();
		PlayerMSText = PlayerMSHolder.GetComponent<Text>();
		PlayerFuelText = PlayerFuelHolder.GetComponent<Text>();
		PlayerJunkText = PlayerJunkHolder.GetComponent<Text>();
		PlayerName = PlayerNameHolder.GetComponent<Text>();
		NPCName = NPCNameHolder.GetComponent<Text>();
		NPCCashText = NPCCashHolder.GetComponent<Text> ();
		NPCFoodText = NPCFoodHolder.GetComponent<Text>();
		NPCAmmoText = NPCAmmoHolder.GetComponent<Text>();
		NPCMSText = NPCMSHolder.GetComponent<Text>();
		NPCFuelText = NPCFuelHolder.GetComponent<Text>();

		ReturnButtonText.text = "Return to " + PlayerPrefs.GetString("City" + CityNumber) + "'s City Center";
		NPCName.text = PlayerPrefs.GetString("City" + CityNumber) + " Trade Post";

		PlayerName.text = PlayerPrefs.GetString ("PlayerName");
	}
	
	// Update is called once per frame
	void Update () {
		// Price falls as stock rises, using integer division: 10 food gives 200 / 10 = 20, while
		// 300 food gives 0. With zero stock the check skips the division, and the previous price
		// stays.
		if (NPCFood > 0) {
			FoodSell = 200 / NPCFood;
		}
		if (NPCAmmo > 0) {
			AmmoSell = 500 / NPCAmmo;
		}
		if (NPCMed > 0) {
			MedSell = 400 / NPCMed;
		}
		if (NPCFuel > 0) {
			FuelSell = 800 / NPCFuel;
		}
		JunkSell = 5;
		// Buying costs twice the sell price, so a food sell price of 20 means the player pays 40.
		FoodBuy = FoodSell * 2;
		AmmoBuy = AmmoSell * 2;
		MedBuy = MedSell * 2;
		FuelBuy = FuelSell * 2;

		// Player labels show price then count; city labels show count then price.
		PlayerCashText.text = "$   " + PlayerCash.ToString ();
		PlayerFoodText.text = "$" + FoodSell.ToString() + "    No." + PlayerFood.ToString ();
		PlayerAmmoText.text = "$" + AmmoSell.ToString() + "    No." + PlayerAmmo.ToString ();
		PlayerMSText.text = "$" + MedSell.ToString() + "    No." + PlayerMed.ToString ();
		PlayerFuelText.text = "$" + FuelSell.ToString() + "    No." + PlayerFuel.ToString ();
		PlayerJunkText.text = "$" + JunkSell.ToString () + "    No." + PlayerJunk.ToString ();
		NPCCashText.text = "$   " + NPCCash.ToString ();
		NPCFoodText.text = "No." + NPCFood.ToString () + "    $" + FoodBuy.ToString ();
		NPCAmmoText.text = "No." + NPCAmmo.ToString () + "    $" + AmmoBuy.ToString ();
		NPCMSText.text = "No." + NPCMed.ToString () + "    $" + MedBuy.ToString ();
		NPCFuelText.text = "No." + NPCFuel.ToString () + "    $" + FuelBuy.ToString ();

		// Runs every frame, so PlayerPrefs holds the player's current goods even if the scene
		// changes without ReturnTown.
		PlayerPrefs.SetInt ("PlayerFood", PlayerFood);
		PlayerPrefs.SetInt ("PlayerAmmo", PlayerAmmo);
		PlayerPrefs.SetInt ("PlayerMed", PlayerMed);
		PlayerPrefs.SetInt ("PlayerFuel", PlayerFuel);
		PlayerPrefs.SetInt ("PlayerJunk", PlayerJunk);
		PlayerPrefs.SetInt ("PlayerCash", PlayerCash);
	}
}

/*
 * Each test seeds a game through the host, sets PlayerPrefs keys to fix the situation, loads a
 * scene and plays commands, then checks the keys, the loaded level and the texts of active
 * objects. Keys set before Load are read by the new scene's scripts, which start within the frame
 * that Load plays.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// One test for each thing the game lets a player do, played through the host.
/// </summary>
public class PlayTests
{
	[Fact]
	public void NewGameDividesTheSuppliesWritesTheTownsAndLoadsTheMap()
	{
		Host.Start(1);
		// A button whose carrier object is hidden can't be pressed. AdjustDifficulty needs
		// OptionScreen, which Option shows, and Done needs NewGameScreen, which NewGame shows. The
		// typed name's Text also sits under that panel.
		Play("Option", "AdjustDifficulty 4", "NewGame", "type PlayerNameHolder Ada", "Done");
		Assert.Equal("MapUI", Level);
		Assert.Equal("Ada", PlayerPrefs.GetString("PlayerName"));
		// Difficulty 4 leaves a quarter of the menu's starting supplies: food goes from 40 to 10,
		// ammo from 25 to 6 with the fraction dropped, and health from 100 to 25, while the
		// maximum stays 100.
		Assert.Equal(10, Get("PlayerFood"));
		Assert.Equal(6, Get("PlayerAmmo"));
		Assert.Equal(25, Get("PlayerHP"));
		Assert.Equal(100, Get("PlayerMaxHP"));
		Assert.NotEqual("", PlayerPrefs.GetString("City20"));
		Assert.InRange(PlayerPrefs.GetFloat("20x"), -7.5f, 7.5f);
		Assert.InRange(Get("20Cash"), 0, 399);
	}

	[Fact]
	public void ClickingATownTravelsThereAndTheTownJustLeftIsNotEnteredAgain()
	{
		NewGame();
		PlayerPrefs.SetFloat("4x", -6.5f);
		PlayerPrefs.SetFloat("4y", -3f);
		Load("MapUI");
		Play("click Town4");
		Assert.Equal(4, Get("CityArrive"));
		Assert.Equal(1, Get("DailyCost"));
		// A wait stops as soon as another scene loads, so the level can be checked right after it;
		// the second wait checks that the map does not enter Town 4 again.
		Play("wait 2");
		Assert.Equal("CityUI", Level);
		Assert.Equal(0, Get("DailyCost"));
		Play("OptionBackToCar", "wait 1");
		Assert.Equal("MapUI", Level);
	}

	[Fact]
	public void EachDayOnTheRoadCostsFoodAndFuelUntilAnEventStops()
	{
		NewGame();
		Set("DailyCost", 1);
		// After 1.1 s on the road, one day has passed: food and fuel drop from 20 to 19, Day
		// becomes 2, and ten experience is gained.
		Play("wait 1.1");
		Assert.Equal(19, Get("PlayerFood"));
		Assert.Equal(19, Get("PlayerFuel"));
		Assert.Equal(2, Get("Day"));
		Assert.Equal(10, Get("PlayerXP"));
		Play("wait 15");
		Assert.Equal("RandomEventUI", Level);
		Assert.InRange(Get("EventNo"), 0, 4);
	}

	[Fact]
	public void TheTownScreenDescribesTheTownFromItsStock()
	{
		NewGame();
		Set("CityArrive", 3);
		PlayerPrefs.SetString("City3", "DustNest");
		Set("3Food", 25);
		Set("3Ammo", 12);
		Set("3Med", 6);
		Set("3Fuel", 2);
		Set("3Cash", 600);
		Load("CityUI");
		Assert.Equal("DustNest", Text("CityNameHolder"));
		Assert.Equal("DustNest is a camp of miserable people. They seem to have plenty of food. They have a decent stock of ammunition."
			+ " They don't have much fuel. They have some extra medicines. Merchant here seems to have cash to burn. ", Text("CityDescHolder"));
		Play("OptionBackToCar");
		Assert.Equal("MapUI", Level);
	}

	[Fact]
	public void RestPassesADayHealsUpToMaxAndPays()
	{
		NewGame();
		Set("PlayerHP", 60);
		Set("PlayerMed", 2);
		Set("PlayerCash", 30);
		Set("PlayerFood", 5);
		Load("CityUI");
		// Each rest costs 1 food, 15 cash and 1 medicine, adds a day and 10 experience, and heals
		// 25: 60 goes to 85, then 85 is held at the maximum of 100.
		Play("OptionRest");
		Assert.Equal(85, Get("PlayerHP"));
		Play("OptionRest");
		Assert.Equal(100, Get("PlayerHP"));
		Assert.Equal(3, Get("PlayerFood"));
		Assert.Equal(0, Get("PlayerCash"));
		Assert.Equal(0, Get("PlayerMed"));
		Assert.Equal(20, Get("PlayerXP"));
		Assert.Equal(3, Get("Day"));
	}

	[Fact]
	public void TradingBuysAndSellsAtStockPricesAndSavesThePost()
	{
		NewGame();
		Set("CityArrive", 2);
		Set("2Food", 8);
		Set("2Cash", 100);
		Load("CityUI");
		Play("OptionSpeakWithMerchant");
		Assert.Equal("TradeUI", Level);
		Assert.Equal("$25    No.20", Text("PlayerFoodHolder"));
		Assert.Equal("No.8    $50", Text("NPCFoodHolder"));
		// Host.Press passes the number as the int argument that picks the trade. Code 6 buys one
		// food at the town's $50, so cash goes from 150 to 100.
		Play("Sell 6");
		Assert.Equal(21, Get("PlayerFood"));
		Assert.Equal(100, Get("PlayerCash"));
		Play("Sell 1", "ReturnTown");
		Assert.Equal("CityUI", Level);
		Assert.Equal(20, Get("PlayerFood"));
		Assert.Equal(128, Get("PlayerCash"));
		// The town's figures are saved on return: its food is back to 8, and its cash is 100 + 50
		// - 28, where 28 is what the player got for the food sold.
		Assert.Equal(8, Get("2Food"));
		Assert.Equal(122, Get("2Cash"));
	}

	[Fact]
	public void AttackingATownIsAFightThatEndsOnTheMapOnceWon()
	{
		NewGame();
		// Accuracy 200 and 1000 health let each shot fell a guard while the player survives; each
		// guard is worth 5 experience.
		Set("PlayerAcc", 200);
		Set("PlayerHP", 1000);
		Set("CityArrive", 1);
		Load("CityUI");
		Play("OptionAttackTown");
		Assert.Equal("CombatUI", Level);
		Assert.Equal("The town guards try to stop me.", Text("TextBox1"));
		int guards = Get("EnemyNum");
		for (int i = 0; i < guards; i++)
		{
			Play("SingleShot");
		}
		Assert.Equal("MapUI", Level);
		Assert.Equal(5 * guards, Get("PlayerXP"));
	}

	[Fact]
	public void ARoadsideEventOffersItsChoicesAndLeaveReturnsToTheMap()
	{
		NewGame();
		Set("EventNo", 0);
		Load("RandomEventUI");
		Assert.Equal("Ruins of a pre-NDay farm.", Text("EventDescObject"));
		Assert.Equal("Look around", Text("ButtonC1"));
		Play("ButtonC1Pressed");
		Assert.Equal(Text("EventStatusObject") == "I found some canned food." ? 23 : 20, Get("PlayerFood"));
		Assert.False(Shown("ButtonC1"));
		Play("ButtonC2Pressed");
		Assert.Equal("MapUI", Level);
	}

	[Fact]
	public void TheStatusOverlayShowsTheFiguresAndTheStatusButtonTogglesIt()
	{
		NewGame();
		Assert.Equal("Food: 20", Text("PlayerFoodHolder"));
		Assert.Equal("Health: 50/100", Text("PlayerHPHolder"));
		Set("PlayerFood", 7);
		// "press Status" is an input button, not a method call. Hiding StatusSystem also hides the
		// holders beneath it, so Find no longer sees them.
		Play("wait 0.4");
		Assert.Equal("Food: 7", Text("PlayerFoodHolder"));
		Play("press Status");
		Assert.False(Shown("PlayerFoodHolder"));
		Play("press Status");
		Assert.True(Shown("PlayerFoodHolder"));
	}

	[Theory]
	[InlineData("Toughness", "PlayerMaxHP", 150)]
	[InlineData("Sharpshooter", "PlayerAcc", 70)]
	[InlineData("Survivalist", "SkillRecovery", 1)]
	[InlineData("Scavenger", "SkillScavenger", 1)]
	[InlineData("RifleMod", "RifleMod", 1)]
	public void ASkillWritesItsKeyAndReturnsToTheMap(string skill, string key, int value)
	{
		NewGame();
		Load("SkillUI");
		Play(skill);
		Assert.Equal(value, Get(key));
		Assert.Equal("MapUI", Level);
	}
}

/*
 * Each class checks game rules at their limits, either just inside and just outside a threshold,
 * or a choice and what follows from it. Tests start from NewGame's medium game, set the keys in
 * question, load the scene directly, then check the keys and which objects are shown.
 */
using UnityEngine;
using Xunit;
using static Game;

public class MenuRules
{
	[Fact]
	public void OnlyOnePanelIsShownAtATime()
	{
		Host.Start(1);
		Play("Option");
		Assert.True(Shown("OptionScreen"));
		Play("Credit");
		Assert.False(Shown("OptionScreen"));
		Assert.True(Shown("CreditScreen"));
		Play("NewGame");
		Assert.False(Shown("CreditScreen"));
		Assert.True(Shown("NewGameScreen"));
		Play("NewGame");
		Assert.False(Shown("NewGameScreen"));
	}
}

public class RoadRules
{
	/// <summary>
	/// A Survivalist heals 5 a day, so 50 goes to 55. At 96 the heal would pass 100, and health
	/// stays at 96. Without the skill, health does not change.
	/// </summary>
	[Theory]
	[InlineData(1, 50, 55)]
	[InlineData(1, 96, 96)]
	[InlineData(0, 50, 50)]
	public void SurvivalistHealsFiveADayBelowMax(int survivalist, int health, int expected)
	{
		NewGame();
		Set("SkillRecovery", survivalist);
		Set("PlayerHP", health);
		Set("DailyCost", 1);
		Play("wait 1.1");
		Assert.Equal(expected, Get("PlayerHP"));
	}

	[Fact]
	public void TheFirstTownCanBeChosenOnTheWayToAnother()
	{
		NewGame();
		PlayerPrefs.SetFloat("1x", -8.5f);
		PlayerPrefs.SetFloat("1y", -2.6f);
		PlayerPrefs.SetFloat("4x", -7.5f);
		PlayerPrefs.SetFloat("4y", 0f);
		Load("MapUI");
		// Ten frames of travel toward Town 4, then a click on Town 1 turns the player there, and
		// two seconds are enough to reach Town 1.
		Play("click Town4", "wait 0.2", "click Town1", "wait 2");
		Assert.Equal("CityUI", Level);
		Assert.Equal(1, Get("CityArrive"));
	}
}

public class TownRules
{
	[Theory]
	[InlineData("PlayerCash", 14)]
	[InlineData("PlayerMed", 0)]
	public void RestNeedsFifteenCashAndAMedicine(string key, int value)
	{
		NewGame();
		Set(key, value);
		Load("CityUI");
		// Cash of 14 is one short of the 15 a rest costs. Either limit leaves the day at 1 and
		// health at 50.
		Play("OptionRest");
		Assert.Equal(1, Get("Day"));
		Assert.Equal(50, Get("PlayerHP"));
	}

	[Theory]
	[InlineData(1, "2Cash", 10)]
	[InlineData(5, "PlayerJunk", 0)]
	[InlineData(6, "PlayerCash", 49)]
	[InlineData(9, "2Fuel", 0)]
	public void ATradeNeedsStockAndCashOnEachSide(int code, string key, int value)
	{
		NewGame();
		Set("CityArrive", 2);
		Set("2Food", 8);
		Set("2Fuel", 4);
		Set("2Cash", 100);
		Set(key, value);
		Load("TradeUI");
		int cash = Get("PlayerCash");
		// Code 1 sells a food, which a town with only 10 cash can't pay for. Code 6 buys one at
		// $50, which is one more than 49. For codes 5 and 9, the emptied key marks the side that
		// runs short.
		Play("Sell " + code);
		Assert.Equal(cash, Get("PlayerCash"));
	}
}

public class FightRules
{
	// A fight that the player never wins by a shot.
	static void Fight(int enemies, int enemyAccuracy, int armor = 0)
	{
		NewGame();
		Set("ItemArmor", armor);
		// Accuracy -100 makes every shot miss, so only the enemies' side of each turn changes
		// health.
		Set("PlayerAcc", -100);
		Set("PlayerHP", 100);
		Set("EnemyNum", enemies);
		Set("EnemyAcc", enemyAccuracy);
		Load("CombatUI");
	}

	[Fact]
	public void ArmorCutsEachHitAndTheTextTellsTheHealthLost()
	{
		// One enemy at accuracy 200 hits, and with armor 1 that hit costs 20.
		Fight(1, 200, 1);
		Play("SingleShot");
		Assert.Contains("I miss. I took 20 damage.", Text("TextBox2"));
		Assert.Equal(80, Get("PlayerHP"));
	}

	[Fact]
	public void CoverTakesThirtyFromTheEnemiesAccuracy()
	{
		Fight(3, 30);
		// Cover takes 30 off the enemies' accuracy, so enemies at 30 never hit in five turns.
		Play("CoverButton", "CoverButton", "CoverButton", "CoverButton", "CoverButton");
		Assert.Contains("I am behind cover.", Text("TextBox2"));
		Assert.Equal("Reposition", Text("buttonC1"));
		Assert.Equal(100, Get("PlayerHP"));
	}

	[Fact]
	public void StandingStillLetsThemSurroundMeAndRepositioningEndsIt()
	{
		Fight(3, 0);
		// Enemies at accuracy 0 never hit. Shots run until the text says surrounded, then taking
		// cover and repositioning clear it.
		for (int i = 0; i < 10 && !Text("TextBox2").Contains("surrounded"); i++)
		{
			Play("SingleShot");
		}
		Assert.Contains("They have surrounded me.", Text("TextBox2"));
		Play("CoverButton", "CoverButton");
		Assert.DoesNotContain("surrounded", Text("TextBox2"));
		Assert.DoesNotContain("flank", Text("TextBox2"));
	}

	[Fact]
	public void TheButtonsFollowTheMagazine()
	{
		Fight(2, 0);
		// Reload is hidden while the magazine is full and shown after a shot. Spraying hides its
		// own button, and a reload shows it again and hides reload.
		Assert.False(Shown("buttonB1"));
		Play("SingleShot");
		Assert.True(Shown("buttonB1"));
		Play("SprayAttack");
		Assert.False(Shown("buttonA2"));
		Play("reload");
		Assert.True(Shown("buttonA2"));
		Assert.False(Shown("buttonB1"));
		Assert.Equal(5, Get("PlayerAmmo"));
	}

	[Fact]
	public void WithoutAmmoThereIsNothingToShoot()
	{
		NewGame();
		Set("PlayerAmmo", 0);
		Load("CombatUI");
		Play("CoverButton");
		Assert.False(Shown("buttonA1"));
		Assert.False(Shown("buttonA2"));
	}
}

public class EventRules
{
	static void Meet(int eventNo)
	{
		// EventNo is set before the load so that the event screen reads it when it starts.
		Set("EventNo", eventNo);
		Load("RandomEventUI");
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void TheBeggarIsOfferedFoodOnlyAboveTwo(int food, bool offered)
	{
		NewGame();
		Set("PlayerFood", food);
		Meet(1);
		Assert.Equal(offered, Shown("ButtonB1"));
	}

	[Theory]
	[InlineData("ButtonB1Pressed", 7, 18)]
	[InlineData("ButtonC1Pressed", -10, 20)]
	public void GivingOrKillingGivesJunkAndReputation(string choice, int reputation, int food)
	{
		NewGame();
		Meet(1);
		Play(choice);
		// Giving costs 2 food and earns 7 reputation, while killing costs no food and loses 10
		// reputation. Both add 5 junk to the starting 5, and both remove the two choices.
		Assert.Equal(reputation, Get("Reputation"));
		Assert.Equal(food, Get("PlayerFood"));
		Assert.Equal(10, Get("PlayerJunk"));
		Assert.False(Shown("ButtonB1"));
		Assert.False(Shown("ButtonC1"));
	}

	[Fact]
	public void ThePlantPoisonsOrFeeds()
	{
		NewGame();
		Meet(2);
		Play("ButtonC1Pressed");
		// Exactly one outcome happens: the poison takes 15 from 50 health, or food rises from 20
		// to 25.
		Assert.True(Get("PlayerHP") == 35 ^ Get("PlayerFood") == 25);
		Assert.False(Shown("ButtonC1"));
	}

	[Theory]
	[InlineData(3, 100, false)]
	[InlineData(3, 101, true)]
	[InlineData(4, 100, false)]
	[InlineData(4, 101, true)]
	public void PayingAndTradingNeedMoreThanAHundredCash(int eventNo, int cash, bool shown)
	{
		NewGame();
		Set("PlayerCash", cash);
		Meet(eventNo);
		Assert.Equal(shown, Shown("ButtonC1"));
	}

	[Fact]
	public void PayingThePunksCostsAHundredAndLetsMeLeave()
	{
		NewGame();
		Meet(3);
		// Leaving stays hidden until the punks are paid, and paying takes cash from 150 to 50.
		Assert.False(Shown("ButtonC2"));
		Play("ButtonC1Pressed");
		Assert.Equal(50, Get("PlayerCash"));
		Assert.False(Shown("ButtonB1"));
		Play("ButtonC2Pressed");
		Assert.Equal("MapUI", Level);
	}

	[Fact]
	public void TradingWithTheMerchantBuysTheRifleMod()
	{
		NewGame();
		Meet(4);
		Play("ButtonC1Pressed");
		Assert.Equal(50, Get("PlayerCash"));
		Assert.Equal(1, Get("RifleMod"));
		Assert.False(Shown("ButtonC1"));
		Assert.False(Shown("ButtonB1"));
		Play("ButtonC2Pressed");
		Assert.Equal("MapUI", Level);
	}

	[Theory]
	[InlineData(3, 3, "I can take these punks.")]
	[InlineData(4, 2, "I will loot their corpses.")]
	public void AttackingStartsAFight(int eventNo, int enemies, string text)
	{
		NewGame();
		Meet(eventNo);
		Play("ButtonB1Pressed");
		Assert.Equal("CombatUI", Level);
		Assert.Equal(text, Text("TextBox1"));
		Assert.Equal(enemies, Get("EnemyNum"));
	}
}

public class StatusRules
{
	[Fact]
	public void AHundredExperienceRaisesTheLevelAndLoadsTheSkills()
	{
		NewGame();
		Set("PlayerXP", 100);
		Play("wait 0.4");
		Assert.Equal("SkillUI", Level);
		// 100 experience meets the 100 needed: the level count goes to 1, experience resets to 0,
		// and the skill screen loads.
		Assert.Equal(1, Get("PlayerXPCount"));
		Assert.Equal(0, Get("PlayerXP"));
	}

	[Fact]
	public void TheLevelWaitsForTheExperienceNeeded()
	{
		NewGame();
		Set("PlayerXPN", 150);
		Set("PlayerXP", 100);
		Play("wait 0.4");
		Assert.Equal("MapUI", Level);
		// At 150 needed, 100 experience leaves 150 - 100 = 50 to go, and no level is gained.
		Assert.Equal("Experience till next level: 50", Text("PlayerXPLHolder"));
	}

	[Theory]
	[InlineData("PlayerFood")]
	[InlineData("PlayerFuel")]
	[InlineData("PlayerHP")]
	public void RunningOutEndsTheGame(string key)
	{
		NewGame();
		Set(key, 0);
		Play("wait 0.4");
		Assert.Equal("MainMenu", Level);
	}
}

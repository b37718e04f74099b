// One short test a job of ../shared/GAME.md: each starts a new run of the example's levels and
// types the same commands that a user types.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so every test gets its own output and a new run.
/// Parallel runs are off because Console, PlayerPrefs and static fields such as playerScore are
/// shared.
/// </summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Redirected before Start, so whatever the run prints ends up in output.
		Console.SetOut(output);
		Program.Start();
	}

	static void Type(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Throws if the object is not found or has no UILabel.
	/// </summary>
	static string Label(string name) => Find(name).GetComponent<UILabel>().text;
	static Vector3 Player => Find("Player").transform.position;
	static float Reach => Vector3.Distance(Player, Find("Hook").transform.position);
	/// <summary>
	/// Splitting on the text gives one more piece than there are matches: "a x b x" split on x
	/// gives three pieces, so the count is 2.
	/// </summary>
	int Count(string printed) => output.ToString().Split(printed).Length - 1;

	// Moves the named thing onto the hook's line, at that distance from the player, and casts.
	static void CastAt(string name, float distance)
	{
		Vector3 hook = Find("Hook").transform.position;
		// Puts the thing on the ray from the player through the hook, so a cast straight along
		// that ray meets it.
		Find(name).transform.position = Player + (hook - Player).normalized * distance;
		Type("fire");
	}

	// Units a second that the hook comes back.
	static float ReelSpeed()
	{
		// Positive while the hook closes in: a reach going from 3 to 2 in 0.2 s gives 5.
		float before = Reach;
		Type("wait 0.2");
		return (before - Reach) / 0.2f;
	}

	[Fact]
	public void MenuPlayOpensTheGame()
	{
		Assert.Equal("Menu", Application.loadedLevelName);
		Type("click Play");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void GameStartsFromSavedValues()
	{
		PlayerPrefs.SetInt("PlayerScore", 120);
		PlayerPrefs.SetInt("BombCount", 3);
		PlayerPrefs.SetInt("CurrentLv", 1);
		Type("click Play", "wait 0.1");
		string[] labels = { "Score", "BombCount", "TimeCount", "StrengCount", "Target" };
		// TimeCount and StrengCount were never set, yet both are expected to read 1.
		Assert.Equal(new[] { "120", "3", "1", "1", "500" }, labels.Select(Label));
		Assert.NotNull(Find("Map1"));
		Assert.Null(Find("GameOver"));
		Assert.Null(Find("NextLevel"));
	}

	[Fact]
	public void HookSwingsAndHoldsItsLineWhileCast()
	{
		Type("click Play", "wait 0.1");
		// With Map0 off, the hook swings and casts without catching anything.
		Find("Map0").SetActive(false);
		float least = 0, most = 0;
		for (int frame = 0; frame < 400; frame++)
		{
			Type("wait 0.02");
			Vector3 d = Find("Hook").transform.position - Player;
			// Angle from straight down, positive to the right: d = (1, -1) gives 45°.
			float angle = (float)(Math.Atan2(d.x, -d.y) * 180 / Math.PI);
			least = Math.Min(least, angle);
			most = Math.Max(most, angle);
		}
		// Over 400 frames of 0.02 s, which is 8 s of swing, the hook must reach about 75° on each
		// side.
		Assert.InRange(most, 74f, 77f);
		Assert.InRange(least, -77f, -74f);
		Type("fire");
		Vector3 line = (Find("Hook").transform.position - Player).normalized;
		Type("wait 0.5");
		// The hook's direction from the player stays within 0.01 of where it was cast.
		Assert.True(Vector3.Distance(line, (Find("Hook").transform.position - Player).normalized) < 0.01f);
		Assert.InRange(Reach, 4f, 6f);
	}

	[Fact]
	public void CaughtGoldReelsInFasterWhenLighterAndScores()
	{
		Type("click Play", "wait 0.1");
		CastAt("Gold1", 4);
		Type("wait 0.4");
		float light = ReelSpeed();
		Assert.Contains("sound: hook", output.ToString());
		Type("wait 0.4");
		Assert.Null(Find("Gold1"));
		Assert.Equal("+ 50", Label("AddScore"));
		// While the popup shows "+ 50" the score is still 0; it reaches 50 only after the popup is
		// gone.
		Assert.Equal("0", Label("Score"));
		Type("wait 1");
		Assert.Null(Find("AddScore"));
		Assert.Equal("50", Label("Score"));
		CastAt("Gold3", 4);
		Type("wait 0.4");
		// Gold3 has mass 3 to Gold1's 1, so it must reel in more slowly.
		Assert.True(ReelSpeed() < light);
	}

	[Fact]
	public void MissTurnsBackPastTenAndAddsNoScore()
	{
		Type("click Play", "wait 0.1");
		CastAt("Gold2", 4);
		Type("wait 3");
		Assert.Equal("100", Label("Score"));
		Find("Map0").SetActive(false);
		Type("fire");
		float farthest = 0;
		for (int frame = 0; frame < 150; frame++)
		{
			Type("wait 0.02");
			farthest = Math.Max(farthest, Reach);
		}
		// The 150 frames cover 3 s. A miss turns back between 10 and 10.5 away and ends within 1
		// of the player.
		Assert.InRange(farthest, 10f, 10.5f);
		Assert.True(Reach < 1);
		Assert.Null(Find("AddScore"));
		// playerScore is static, so it is read directly; a miss must leave it at 100.
		Assert.Equal(100, GameMenuMainGame.playerScore);
	}

	[Fact]
	public void MysteryBoxGivesOneRandomItem()
	{
		Type("click Play", "wait 0.1");
		CastAt("BoxUnknow", 4);
		Type("wait 1");
		Assert.Null(Find("BoxUnknow"));
		// Single insists that exactly one of the three counts went from the default 1 to 2. The
		// Time item shows in the popup as Clock.
		string item = new[] { "Bomb", "Streng", "Time" }.Single(i => PlayerPrefs.GetInt(i + "Count", 1) == 2);
		Assert.Equal("2", Label(item + "Count"));
		Assert.StartsWith("+1 " + (item == "Time" ? "Clock" : item), Label("AddScore"));
	}

	[Fact]
	public void BombBlowsOffTheCatchOnlyWhileABombIsLeft()
	{
		Type("click Play", "wait 0.1");
		CastAt("Gold3", 4);
		// Firing at 0.5 s, while Gold3 is being reeled in, spends the bomb.
		Type("wait 0.5", "fire", "wait 3");
		Assert.Equal(1, Count("sound: bomb"));
		Assert.Null(Find("Gold3"));
		Assert.Equal("0", Label("BombCount"));
		Assert.False(Find("Bomb").GetComponent<UIButton>().isEnabled);
		Assert.Equal(0, GameMenuMainGame.playerScore);
		CastAt("Gold2", 4);
		Type("wait 0.5", "fire", "wait 3");
		// With no bomb left, the second fire makes no blast and Gold2 comes in for 100.
		Assert.Equal(1, Count("sound: bomb"));
		Assert.Equal(100, GameMenuMainGame.playerScore);
	}

	[Fact]
	public void TntBlastsNearbyGoldAndChainsToEveryTntInReach()
	{
		// At 1.12 s the hook points at the TNT beside Gold1; the second TNT is beside the first.
		Type("click Play", "wait 1.12", "fire", "wait 1.5");
		// Both TNT are gone and so is Gold1, which lies within reach of the first blast; Gold2 is
		// far off and stays. There is one bomb sound for each TNT.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tnt"));
		Assert.Null(Find("Gold1"));
		Assert.NotNull(Find("Gold2"));
		Assert.Equal(2, Count("sound: bomb"));
	}

	[Fact]
	public void MouseWalksTurnsAtTheEdgesAndStopsWhenCaught()
	{
		Type("click Play");
		float least = 0, most = 0;
		// 600 frames of 0.02 s give the mouse 12 s to walk out to about ±7.25.
		for (int frame = 0; frame < 600; frame++)
		{
			Type("wait 0.02");
			least = Math.Min(least, Find("Mouse").transform.position.x);
			most = Math.Max(most, Find("Mouse").transform.position.x);
		}
		Assert.InRange(most, 7.2f, 7.3f);
		Assert.InRange(least, -7.3f, -7.2f);
		CastAt("Mouse", 2);
		Type("wait 0.1");
		// Once caught, the mouse stays on the hook rather than walking on.
		Assert.True(Vector3.Distance(Find("Mouse").transform.position, Find("Hook").transform.position) < 0.01f);
	}

	[Fact]
	public void TimerCountsDownAndTimeButtonAddsTwentySeconds()
	{
		Type("click Play", "wait 1");
		Assert.Equal("59", Label("Timer"));
		Type("click Time", "wait 0.02");
		// The Time item adds 20 seconds, so 59 becomes 79, and its count drops from 1 to 0.
		Assert.Equal("79", Label("Timer"));
		Assert.Equal("0", Label("TimeCount"));
		Type("click Time", "wait 0.02");
		// The second click finds the button disabled and changes nothing.
		Assert.Contains("Time is disabled", output.ToString());
		Assert.Equal("79", Label("Timer"));
	}

	[Fact]
	public void StrengthHoldsTheReelAtFiveAndIsDisabledAtNone()
	{
		PlayerPrefs.SetInt("StrengCount", 2);
		Type("click Play", "wait 0.1", "click Streng");
		CastAt("Gold3", 4);
		Type("wait 0.4");
		// With strength on, even Gold3 comes in at 5 units a second.
		Assert.InRange(ReelSpeed(), 4.9f, 5.1f);
		Type("wait 5");
		Assert.False(PlayerController.isStrong);
		// The second item runs out while Gold2 is reeled in, which still comes in.
		Type("click Streng", "click Streng", "wait 4.5");
		Assert.Contains("Streng is disabled", output.ToString());
		Assert.Equal("0", Label("StrengCount"));
		CastAt("Gold2", 4);
		Type("wait 2");
		Assert.Null(Find("Gold2"));
	}

	[Fact]
	public void TimeUpOpensNextOrGameOverAndStopsPlay()
	{
		Type("click Play", "wait 0.1");
		CastAt("Gold3", 4);
		Type("wait 61");
		// 61 s passes the 60 s timer. Gold3's 250 is saved and beats level 0's target of 200, so
		// NextLevel shows.
		Assert.Equal(250, PlayerPrefs.GetInt("PlayerScore", 0));
		Assert.NotNull(Find("NextLevel"));
		Assert.Null(Find("GameOver"));

		Program.Start();
		Type("click Play", "wait 61");
		Assert.NotNull(Find("GameOver"));
		Assert.Null(Find("NextLevel"));
		Vector3 hook = Find("Hook").transform.position, mouse = Find("Mouse").transform.position;
		Type("fire", "wait 1");
		// After GameOver, neither fire nor frames move the hook or the mouse, and the only hook
		// sound counted is the first run's cast.
		Assert.Equal(hook, Find("Hook").transform.position);
		Assert.Equal(mouse, Find("Mouse").transform.position);
		Assert.Equal(1, Count("sound: hook"));
	}

	[Fact]
	public void NextReplayAndBackLoadTheirLevelsAndSetTheSavedOnes()
	{
		PlayerPrefs.SetInt("CurrentLv", 1);
		PlayerPrefs.SetInt("PlayerScore", 500);
		// A score of 500 meets level 1's target of 500, so Next saves level 2 and opens the Shop.
		Type("click Play", "wait 61", "click Next");
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLv", 0));
		// Back from the shop, level 2 needs 900 and the 500 falls short, so GameOver offers
		// Replay.
		Type("click Play", "wait 61", "click Replay");
		Assert.Equal("Game", Application.loadedLevelName);
		// Both keys are read with a default of 1, so a sum of 0 shows they were stored as 0 rather
		// than left unset.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLv", 1) + PlayerPrefs.GetInt("PlayerScore", 1));
		Type("wait 61");
		PlayerPrefs.SetInt("CurrentLv", 1);
		PlayerPrefs.SetInt("PlayerScore", 300);
		Type("click Back");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLv", 1) + PlayerPrefs.GetInt("PlayerScore", 1));
		// Next after the last level goes back to the first.
		PlayerPrefs.SetInt("CurrentLv", 2);
		PlayerPrefs.SetInt("PlayerScore", 900);
		Type("click Play", "wait 61", "click Next");
		Assert.Equal("Shop", Application.loadedLevelName);
		// 900 meets the last target, and Next wraps CurrentLv round to 0, which loads Map0.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLv", 1));
		Type("click Play", "wait 0.1");
		Assert.NotNull(Find("Map0"));
	}

	[Fact]
	public void ShopHidesOneItemAndSellsAnother()
	{
		PlayerPrefs.SetInt("PlayerScore", 1000);
		Type("click Play", "wait 61", "click Next", "wait 0.02");
		string[] shown = new[] { "Bomb", "Streng", "Time" }.Where(i => Find("Item" + i) != null).ToArray();
		Assert.Equal(2, shown.Length);
		int price = int.Parse(Label("Price" + shown[0]));
		Type("click Buy" + shown[0]);
		Assert.Equal(1000 - price, PlayerPrefs.GetInt("PlayerScore", 0));
		Assert.Equal((1000 - price).ToString(), Label("Score"));
		Assert.Null(Find("Item" + shown[0]));
		// The bought item is hidden and its count goes from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt(shown[0] + "Count", 1));
		Assert.Contains("sound: buy", output.ToString());
		PlayerPrefs.SetInt("PlayerScore", 99);
		Type("click Buy" + shown[1]);
		Assert.NotNull(Find("Item" + shown[1]));
		// 99 is expected to fall short of the second price, so nothing is bought or taken.
		Assert.Equal(99, PlayerPrefs.GetInt("PlayerScore", 0));
	}

	[Fact]
	public void MoreGamesOpensTheStoreLink()
	{
		Type("click Play", "wait 61", "click MoreGames");
		Assert.Contains("OpenURL: market://search?q=pub:DRAVOBEX.Inc", output.ToString());
	}

	[Fact]
	public void InterstitialIsLoadedAndShownOnceWhenTimeIsUp()
	{
		Type("click Play", "wait 0.1");
		Assert.True(GoogleMobileAd.IsInited);
		// Entering the game inits the ad service and loads one interstitial; time up later shows
		// it once.
		Assert.Equal(1, Count("interstitial loaded"));
		Assert.Equal(0, Count("interstitial shown"));
		Type("wait 62");
		Assert.Equal(1, Count("interstitial shown"));
	}

	[Fact]
	public void HudButtonClickDoesNotCastTheHook()
	{
		Type("click Play", "wait 0.1", "click Time");
		// Click runs a frame with Fire1 pressed on the HUD button, yet no hook sound follows; a
		// plain fire then casts.
		Assert.Equal(0, Count("sound: hook"));
		Type("fire");
		Assert.Equal(1, Count("sound: hook"));
	}
}

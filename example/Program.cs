// The start: it does the host's part. Unity's scene files are not written; instead the menu, game
// and shop levels (Application.LoadLevel 0, 1, 2) are built here from the scripts in src/, and
// typed commands drive the engine stand-in: fire, click NAME, wait SECONDS, look.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Starts a run at the menu, then passes each typed line to Command. ReadLine gives null at the
	/// end of input, so a piped file of commands runs through and the program exits.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Command(line);
	}

	/// <summary>A new run, at the menu.</summary>
	public static void Start() => Host.Run(Menu, Game, Shop);

	/// <summary>
	/// The first word picks the command and the trimmed rest is its argument, so a name with spaces
	/// stays whole. A wait whose argument does not parse skips its guarded case, falls to default
	/// and is reported as unknown.
	/// </summary>
	public static void Command(string line)
	{
		// Splits into at most two parts: "click Time" gives click and Time, and a blank line gives
		// one empty word, which the first case ignores.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "fire":
				Host.Frame(true);
				break;
			// Invariant culture, so "0.5" means half a second whatever the machine's locale.
			case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Host.Wait(seconds);
				break;
			case "click":
				GameObject widget = GameObject.Find(arg);
				// An unknown name and a disabled button are printed rather than thrown. Click
				// returns false only when the widget has a UIButton whose isEnabled is false, and
				// in that case it runs no frame.
				if (widget == null) Console.WriteLine("no object named " + arg);
				else if (!UICamera.Click(widget)) Console.WriteLine(arg + " is disabled");
				break;
			case "look":
				// Lists each object the host reports with its world position, and quotes the text
				// of any object that carries a label.
				foreach (GameObject o in Host.Objects())
				{
					UILabel label = o.GetComponent<UILabel>();
					Console.WriteLine(o.name + " " + o.transform.position + (label != null ? " \"" + label.text + "\"" : ""));
				}
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// Level 0 holds only the Play object; as the tests show, clicking it opens the game.
	/// </summary>
	static void Menu() => Make("Play").AddComponent<ClickPlay>();

	/// <summary>
	/// Level 1: builds the HUD, the three maps, the player's rig and the score popup. Each part is
	/// handed to the scripts through their public fields after the components are added.
	/// </summary>
	static void Game()
	{
		ManageSound sound = Sound();
		GameObject hud = Make("HUD", tag: "MenuGame");
		GameMenuMainGame menu = hud.AddComponent<GameMenuMainGame>();
		menu.lblbScore = Label("Score", hud);
		menu.lblTargetScore = Label("Target", hud);
		menu.lblBombCount = Label("BombCount", hud);
		menu.lblTimeCount = Label("TimeCount", hud);
		menu.lblStrengCount = Label("StrengCount", hud);
		// Bomb gets no click handler here, unlike Time and Streng, whose buttons call the menu's
		// own methods.
		menu.btBomb = HudButton("Bomb", hud, null);
		menu.btTime = HudButton("Time", hud, menu.UseMoreTime);
		menu.btStreng = HudButton("Streng", hud, menu.UseStreng);
		menu.hudMenuGameOver = Make("GameOver", hud.transform);
		HudButton("Replay", menu.hudMenuGameOver, menu.OnClickReplay);
		HudButton("Back", menu.hudMenuGameOver, menu.OnClickBack);
		HudButton("MoreGames", menu.hudMenuGameOver, menu.ClickMoreGame);
		menu.hudMenuNextLvl = Make("NextLevel", hud.transform);
		HudButton("Next", menu.hudMenuNextLvl, menu.OnClickNextLvl);
		menu.manageTimeobj = Make("Timer", hud.transform).AddComponent<ManageTime>();
		// Sixty seconds: the tests expect the timer label to read 59 after one second and time to
		// be up within 61.
		menu.manageTimeobj.cdTime = 60;
		menu.manageTimeobj.lblTimer = menu.manageTimeobj.gameObject.AddComponent<UILabel>();
		// Indexed together with bigmap, so level 1 means a target of 500 and Map1, as the
		// saved-values test expects.
		menu.targetScore = new[] { 200, 500, 900 };
		menu.bigmap = new[] { FirstMap(), Map("Map1"), Map("Map2") };
		// Gold radius follows mass, so each Gold3 here gets 0.1 + 0.2 × 3 = 0.7.
		Gold(menu.bigmap[1], "Gold3", -3, -2, 3, 250);
		Gold(menu.bigmap[1], "Gold3", 3, -2, 3, 250);
		Gold(menu.bigmap[1], "Gold2", 0, 1, 2, 100);
		Gold(menu.bigmap[2], "Gold3", -5, -3, 3, 250);
		Gold(menu.bigmap[2], "Gold3", 0, -4, 3, 250);
		Gold(menu.bigmap[2], "Gold3", 5, -3, 3, 250);
		Gold(menu.bigmap[2], "BoxUnknow", -2, 1, 1, 0);
		Make("Ads").AddComponent<MyAdmobBannerInter>();

		// Turned 90° about x, so that the pivot's turn about its y sweeps the hook below the player.
		GameObject player = Make("Player", null, 0, 4);
		player.transform.localEulerAngles = new Vector3(90, 0, 0);
		GameObject pivot = Make("Pivot", player.transform);
		pivot.AddComponent<RotateScript>();
		GameObject hook = Make("Hook", pivot.transform);
		hook.transform.localPosition = new Vector3(0, 0, 0.9f);
		hook.AddComponent<HookScript>();
		hook.AddComponent<Collider>().radius = 0.3f;
		Make("Claw", hook.transform); // the hook's own child: a catch is child 1
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.hook = hook;
		pc.speedBack = 0;
		// Cast speed: after a half-second cast the tests expect a reach of 4 to 6. That fits the
		// 0.9 rest length plus 8 × 0.5 = 4.
		pc.speedGo = 8;
		pc.objSound = sound;
		pc.objMenu = menu;
		// A prefab, not a live object. The tests find a shown copy labelled "+ 50" that is gone a
		// second later, which matches TweenAlpha running its onFinished list after one second of
		// frames.
		pc.playerAddScore = Host.Prefab(Make("AddScore"));
		pc.playerAddScore.AddComponent<UILabel>();
		pc.playerAddScore.AddComponent<TweenAlpha>();
		pc.playerAddScore.AddComponent<ManageScoreAdd>();
	}

	/// <summary>One of each kind of thing; the two TNT are near each other and near Gold1.</summary>
	static GameObject FirstMap()
	{
		GameObject map = Map("Map0");
		Gold(map, "Gold1", 5, 2, 1, 50);
		Gold(map, "Gold2", -1.5f, -1, 2, 100);
		Gold(map, "Gold3", -4, -2, 3, 250);
		Gold(map, "BoxUnknow", -6, 1, 1, 0);
		// Its Inspector speed is negative, which is how the code as written turns at both edges.
		Gold(map, "Mouse", 2, -3.5f, 1, 50).AddComponent<MouseColtrol>().speed = -0.05f;
		// In map coordinates the TNT at (6, 0) and (7, -2) are √5 ≈ 2.24 apart, and the first is
		// just as far from Gold1 at (5, 2). Both gaps are within the 2.5 set as distance, while
		// Gold2 at (-1.5, -1) is about 7.6 away.
		foreach (Vector3 at in new[] { new Vector3(6, 0, 0), new Vector3(7, -2, 0) })
		{
			GameObject tnt = Make("Tnt", map.transform, at.x, at.y, "Tnt");
			tnt.AddComponent<Collider>();
			tnt.AddComponent<Animator>().events["isBlow"] = "ActiveDestroy";
			tnt.AddComponent<TntColtrol>().distance = 2.5f;
		}
		return map;
	}

	static void Shop()
	{
		ManageSound sound = Sound();
		GameObject shop = Make("Shop", tag: "MenuShop");
		MenuShop menu = shop.AddComponent<MenuShop>();
		menu.lblPlayerScore = Label("Score", shop);
		// One item per btType; the shop test expects only two of the three to be on show.
		menu.Items = new[] { Item(shop, ClickBuyItem.btType.btBuyBomb, sound),
			Item(shop, ClickBuyItem.btType.btBuyStreng, sound), Item(shop, ClickBuyItem.btType.btBuyTime, sound) };
		Make("Play").AddComponent<ClickPlay>();
	}

	/// <summary>A shop item holding its buy button ("BuyBomb", ...), whose child shows the price.</summary>
	static GameObject Item(GameObject shop, ClickBuyItem.btType type, ManageSound sound)
	{
		// Drops the five-letter prefix, so btBuyBomb becomes Bomb and the objects are named
		// ItemBomb, BuyBomb and PriceBomb.
		string name = type.ToString().Substring(5);
		GameObject item = Make("Item" + name, shop.transform);
		GameObject buy = Make("Buy" + name, item.transform);
		buy.AddComponent<ClickBuyItem>().myBtType = type;
		EventDelegate.Add(buy.AddComponent<UIButton>().onClick, sound.PlaySoundOnBuy);
		Label("Price" + name, buy);
		return item;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it. z is always 0 and the
	/// tag defaults to Untagged.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Map(string name) => Host.Prefab(Make(name));

	static GameObject Gold(GameObject map, string name, float x, float y, int mass, int score)
	{
		GameObject go = Make(name, map.transform, x, y, "Gold");
		GoldSciprt gold = go.AddComponent<GoldSciprt>();
		gold.mass = mass;
		gold.score = score;
		// The radius grows with mass: 0.3, 0.5 and 0.7 for masses 1, 2 and 3.
		go.AddComponent<Collider>().radius = 0.1f + 0.2f * mass;
		return go;
	}

	static UILabel Label(string name, GameObject parent) => Make(name, parent.transform).AddComponent<UILabel>();

	static UIButton HudButton(string name, GameObject parent, EventDelegate.Callback onClick)
	{
		GameObject go = Make(name, parent.transform);
		go.AddComponent<testHover>();
		UIButton button = go.AddComponent<UIButton>();
		if (onClick != null) EventDelegate.Add(button.onClick, onClick);
		return button;
	}

	static ManageSound Sound()
	{
		// Tagged SoundPlayer. The clip names buy, hook and bomb are the words the tests count in
		// "sound: ..." output.
		GameObject go = Make("SoundPlayer", tag: "SoundPlayer");
		go.AddComponent<AudioSource>();
		ManageSound sound = go.AddComponent<ManageSound>();
		sound.soundOnBuy = new AudioClip { name = "buy" };
		sound.soundOnHook = new AudioClip { name = "hook" };
		sound.soundOnBomb = new AudioClip { name = "bomb" };
		return sound;
	}
}

/*
 * Runs one scene at a time from the command line or from the tests. The constructor clears the
 * engine's shared object list and sound log, seeds the random generator and hands Build to Engine,
 * so every load, the first and any later ones, makes its objects through Build. Do turns a command
 * into frames or a click, then Look reports what changed. Build and Look share the named list, the
 * seen snapshot and the news buffer. Build resets named and seen on each load, so the next report
 * starts from the state just after that load. A load of a scene Build doesn't know sets ended,
 * which stops the command loop and any wait in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: makes the objects that each scene holds, with blank placeholders for
/// art and sound, plays the scene frame by frame on the stand-in, and tells what a player would
/// see and hear change.
/// </summary>
public class Player {

	/// <summary>
	/// Set by Build when a load asks for a scene it cannot make; Main stops reading commands once
	/// it is true.
	/// </summary>
	public bool ended;
	/// <summary>
	/// Glyph placeholders, each named after its character.
	/// </summary>
	static Sprite[] font = Enumerable.Range (32, 96).Select (c => new Sprite { name = ((char)c).ToString () }).ToArray ();
	/// <summary>
	/// Only these objects are reported, so objects made after a load show up only through their
	/// parent's text or holds count.
	/// </summary>
	List<GameObject> named = new List<GameObject> ();
	/// <summary>
	/// Keyed by object name and property; the empty property holds shown or hidden. Objects sharing
	/// a name share keys, and the last one made wins.
	/// </summary>
	Dictionary<(string, string), string> seen = new Dictionary<(string, string), string> ();
	List<string> news = new List<string> ();

	static void Main (string[] args) {
		if (args.Length == 0) {
			Console.WriteLine ("usage: example SCENE [MODE [SEED]]   SCENE: logo, game, ranking, stest");
			return;
		}
		Player p = new Player (args [0], args.Length > 1 ? int.Parse (args [1]) : 0, args.Length > 2 ? int.Parse (args [2]) : Environment.TickCount);
		Console.Write (p.Look ());
		// Reads until input ends or a load ends the run.
		for (string line; !p.ended && (line = Console.ReadLine ()) != null;) {
			Console.Write (p.Do (line));
		}
	}

	/// <summary>
	/// mode is Game_Main.gamem, set before the scene loads.
	/// </summary>
	public Player (string scene, int mode, int seed) {
		// Clears the shared statics so that a second Player in the same process, as in the tests,
		// starts with no objects and no heard sounds.
		GameObject.all.Clear ();
		AudioSource.log.Clear ();
		UnityEngine.Random.InitState (seed);
		Game_Main.gamem = mode;
		// Must be set before Load, which calls build at once.
		Engine.build = Build;
		Engine.Load (scene);
	}

	/// <summary>
	/// "wait N" plays N frames, "click NAME" one frame with the mouse pressed at that object.
	/// </summary>
	public string Do (string command) {
		// A missing argument makes w [1] throw, and a word after wait that isn't a number throws
		// from int.Parse.
		string[] w = command.Split (' ');
		if (w [0] == "wait") {
			for (int i = int.Parse (w [1]); i > 0 && !ended; i--) {
				Engine.Frame ();
			}
		} else if (w [0] == "click" && GameObject.Find (w [1]) != null) {
			Engine.Click (GameObject.Find (w [1]).transform.position);
		} else {
			// Nothing is reported here, so pending changes wait for the next look.
			return "no such command or object: " + command + "\n";
		}
		return Look ();
	}

	/// <summary>
	/// What changed since the last look: objects with the same change on one line, a sound heard
	/// more than once on one line with its count.
	/// </summary>
	public string Look () {
		// Sounds come first, so loads and sounds are listed before property changes.
		Heard ();
		List<string> lines = new List<string> (news);
		news.Clear ();
		Dictionary<(string, string), string> now = State ();
		// Indexing seen requires every key of now to be in the last snapshot, which holds while no
		// named object gains a SpriteRenderer, Text or CharParent after the load. Equal changes
		// share a line: Box_3 and Box_7 both turning to box1 give "Box_3 Box_7 sprite box1".
		foreach (var g in now.Where (kv => seen [kv.Key] != kv.Value).GroupBy (kv => (prop: kv.Key.Item2, kv.Value))) {
			string v = g.Key.Value == "" ? "cleared" : g.Key.Value.Replace ("\n", " / ");
			lines.Add (string.Join (" ", g.Select (kv => kv.Key.Item1)) + (g.Key.prop == "" ? "" : " " + g.Key.prop) + " " + v);
		}
		seen = now;
		return string.Concat (lines.Select (l => l + "\n"));
	}

	void Heard () {
		// Equal log entries are counted, so three "play se5" give "sound play se5 x3".
		news.AddRange (AudioSource.log.GroupBy (s => s).Select (g => "sound " + g.Key + (g.Count () > 1 ? " x" + g.Count () : "")));
		AudioSource.log.Clear ();
	}

	Dictionary<(string, string), string> State () {
		Dictionary<(string, string), string> s = new Dictionary<(string, string), string> ();
		foreach (GameObject o in named) {
			s [(o.name, "")] = o.activeSelf ? "shown" : "hidden";
			SpriteRenderer sr = o.GetComponent<SpriteRenderer> ();
			if (sr != null) {
				s [(o.name, "sprite")] = sr.sprite == null ? "none" : sr.sprite.name;
				s [(o.name, "size")] = sr.size.x + "x" + sr.size.y;
				// Each channel is rounded to two decimals, so a change smaller than that goes
				// unreported.
				s [(o.name, "color")] = string.Join (" ", new[] { sr.color.r, sr.color.g, sr.color.b, sr.color.a }.Select (c => c.ToString ("0.##")));
			}
			if (o.GetComponent<Text> () != null) s [(o.name, "text")] = o.GetComponent<Text> ().text;
			if (o.GetComponent<CharParent> () != null) {
				// A CharParent's text is read back from the names of its glyph children, in order;
				// each child must hold a sprite.
				s [(o.name, "text")] = string.Concat (Enumerable.Range (0, o.transform.childCount).Select (i => o.transform.GetChild (i).GetComponent<SpriteRenderer> ().sprite.name));
			} else {
				s [(o.name, "holds")] = o.transform.childCount.ToString ();
			}
		}
		return s;
	}

	/// <summary>
	/// Engine.Load calls this once it has dropped the objects that aren't kept, so GameObject.all
	/// holds only the kept ones here.
	/// </summary>
	void Build (string scene) {
		Heard ();
		news.Add ("scene " + scene + string.Concat (GameObject.all.Select (o => ", kept " + o.name)));
		named.Clear ();
		if (!new[] { "logo", "game", "ranking", "stest" }.Contains (scene)) {
			news.Add (scene + "'s scripts are not part of this code: the run ends here");
			ended = true;
		} else {
			new GameObject ("Main Camera").AddComponent<Camera> ().gameObject.tag = "MainCamera";
			Add<SpriteRenderer> ("Fade").color = new Color (0.0f, 0.0f, 0.0f);
			GameObject.Find ("Fade").AddComponent<FadeChange> ();
			// Made only when none was kept, so a kept SoundManager carries its sources and playing
			// state into the new scene.
			if (GameObject.Find ("SoundManager") == null) {
				SoundManager sm = Add<SoundManager> ("SoundManager");
				sm.bgmSource = sm.gameObject.AddComponent<AudioSource> ();
				sm.seSource = sm.gameObject.AddComponent<AudioSource> ();
				sm.bgmtrack = Enumerable.Range (0, 5).Select (i => new AudioClip { name = "bgm" + i }).ToArray ();
				sm.setrack = Enumerable.Range (0, 7).Select (i => new AudioClip { name = "se" + i }).ToArray ();
			}
		}
		if (scene == "logo") {
			Add<QuickRanking> ("QuickRanking");
			Add<RogoTimer> ("RogoTimer");
		} else if (scene == "game") {
			Sprite[] bowataChr = Art ("bowata", 4);
			Add<Game_Main> ("Game_Main").bowataChr = bowataChr;
			Add<SpriteRenderer> ("BigOwata").sprite = bowataChr [0];
			new GameObject ("OwataParent");
			new GameObject ("FukiParent");
			Add<SpriteRenderer> ("Life");
			Texts ("ScoreNC Score Hint CountD");
			Transform boxpTR = new GameObject ("BoxParent").transform;
			Sprite[] boxChr = Art ("box", 5);
			for (int i = 0; i < 50; i++) {
				GameObject b = new GameObject ("Box_" + i);
				b.tag = "Box";
				// Ten columns by five rows, 0.24 by 0.48 each; box 13 is column 3, row 1: x = 3 ×
				// 0.24 − 1.08 = −0.36, y = 0.48 − 1.62 = −1.14. The colliders touch without
				// overlap, so a click at a box's centre hits only that box.
				b.transform.position = new Vector3 (i % 10 * 0.24f - 1.08f, i / 10 * 0.48f - 1.62f, 0.0f);
				b.transform.parent = boxpTR;
				b.AddComponent<BoxCollider2D> ().size = new Vector2 (0.24f, 0.48f);
				b.AddComponent<SpriteRenderer> ().sprite = boxChr [0];
				b.AddComponent<Game_BoxNum> ().bxnum = i;
				b.GetComponent<Game_BoxNum> ().boxChr = boxChr;
			}
			Prefab<Game_OwataShotMove> ("Shot");
			Prefab<Game_OwataInMove> ("In").mowataChr = Art ("mowata", 3);
			Prefab<Game_OwataOutMove> ("Out");
		} else if (scene == "ranking") {
			Add<Ranking_ButtonCtrl> ("Ranking_ButtonCtrl");
			Texts ("GameINC GameIINC");
			Add<QuickRanking> ("QuickRanking");
			Add<Text> ("GameI_Ranking");
			Add<Text> ("GameII_Ranking");
		} else if (scene == "stest") {
			Add<STest_ButtonCtrl> ("STest_ButtonCtrl");
			Texts ("STestNC BGMNC SENC BGMTrack SETrack");
			string[] buttons = { "OK", "BNext", "BPrev", "BPlay", "SNext", "SPrev", "SPlay" };
			for (int i = 0; i < buttons.Length; i++) {
				GameObject b = new GameObject ("Button_" + buttons [i]);
				b.tag = b.name;
				// Seven buttons 0.4 apart from x = −1.2, so SPlay (index 6) sits at 1.2; the 0.32
				// colliders don't overlap.
				b.transform.position = new Vector3 (i * 0.4f - 1.2f, -1.0f, 0.0f);
				b.AddComponent<BoxCollider2D> ().size = new Vector2 (0.32f, 0.32f);
			}
			// OK is the only button with a SpriteRenderer, so its colour is the only button state
			// reported.
			GameObject.Find ("Button_OK").AddComponent<SpriteRenderer> ();
		}
		// Kept objects are reported too. The snapshot taken here makes the first look show only
		// the load line and no property changes.
		named.AddRange (GameObject.all);
		seen = State ();
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	static void Texts (string names) {
		foreach (string n in names.Split (' ')) {
			Add<CharParent> ("CharParent_" + n).fontChr = font;
		}
	}

	static Sprite[] Art (string name, int count) {
		// Art ("box", 5) gives box0 to box4.
		return Enumerable.Range (0, count).Select (i => new Sprite { name = name + i }).ToArray ();
	}

	/// <summary>
	/// Registers Prefabs/MiniOwata_NAME with its script and a SpriteRenderer.
	/// </summary>
	static T Prefab<T> (string name) where T : Component, new () {
		GameObject o = new GameObject ("MiniOwata_" + name);
		o.AddComponent<SpriteRenderer> ();
		// Registering takes the object out of GameObject.all, so it is never updated or reported.
		Resources.Register ("Prefabs/MiniOwata_" + name, o);
		return o.AddComponent<T> ();
	}
}

/*
 * Plays the game scene in both modes with seed 1 and checks the reported changes and Game_Main's
 * static fields. Pick clicks one box, waits some frames and returns both reports. The tests choose
 * boxes by Game_Main.box, where picking a 1 scores and picking a 0 costs a life in the first mode.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	/// <summary>
	/// With frames 0 the wait plays nothing, so only the click frame is reported.
	/// </summary>
	static string Pick (Player p, int box, int frames) {
		return p.Do ("click Box_" + box) + p.Do ("wait " + frames);
	}

	[Fact]
	public void GameIFindsHitsCostsLivesOnMissesClearsAndEnds () {
		Player p = new Player ("game", 0, 1);
		Assert.Contains (" Box_49 sprite box1\n", p.Do ("wait 700"));
		// The drop ends, closing the boxes, once every creature has landed.
		string o = p.Do ("wait 1300");
		Assert.Contains (" Box_49 sprite box0\n", o);
		Assert.Contains ("OwataParent holds 0\n", o);
		// With seed 1, forty of the fifty boxes are marked 1.
		Assert.Equal (40, Game_Main.box.Count (b => b == 1));
		int hit = Array.IndexOf (Game_Main.box, 1);
		o = Pick (p, hit, 30);
		Assert.Contains ("CharParent_Score text 001\n", o);
		Assert.Contains ("Box_" + hit + " sprite box2\n", o);
		Assert.Contains ("sound play se5\n", o);
		int miss = Array.IndexOf (Game_Main.box, 0);
		// Each counted miss narrows Life by 16, so the second miss takes it from 144 to 128.
		Assert.Contains ("Life size 144x16\n", Pick (p, miss, 30));
		// An opened box is judged only once.
		Assert.DoesNotContain ("Life", Pick (p, miss, 30));
		Assert.Contains ("Life size 128x16\n", Pick (p, Array.IndexOf (Game_Main.box, 0), 30));
		o = "";
		// Picks boxes marked 1 until none is left.
		while (Array.IndexOf (Game_Main.box, 1) >= 0) {
			o += Pick (p, Array.IndexOf (Game_Main.box, 1), 30);
		}
		Assert.Contains ("CharParent_Score text 040\n", o);
		Assert.Contains ("CharParent_CountD text CLEAR!\n", o);
		Assert.Contains ("Life size 144x16\n", p.Do ("wait 360"));
		Assert.Contains (" Box_49 sprite box0\n", p.Do ("wait 2000"));
		o = "";
		// Nine misses take Life from 144 to 0, since 9 × 16 = 144.
		for (int i = 0; i < 9; i++) {
			o += Pick (p, Array.IndexOf (Game_Main.box, 0), 30);
		}
		Assert.Contains ("Life size 0x16\n", o);
		Assert.Contains ("CharParent_CountD text GAME OVER\n", o);
		// submiti is not a scene Player can make, so the run ends.
		Assert.Contains ("scene submiti\n", p.Do ("wait 360"));
		Assert.Equal (40, Game_Main.score);
	}

	[Fact]
	public void GameIICountsDownGivesHintsAndClears () {
		Player p = new Player ("game", 1, 1);
		Assert.Contains ("CharParent_CountD text 3\n", p.Do ("wait 110"));
		Assert.Contains ("CharParent_CountD text 2\n", p.Do ("wait 40"));
		Assert.Contains ("CharParent_CountD text 1\n", p.Do ("wait 40"));
		Assert.Contains ("CharParent_CountD text START!\n", p.Do ("wait 40"));
		// START! is moved left 0.4, so its sixth glyph stands at 0.4.
		Assert.Equal (0.4f, GameObject.Find ("CharParent_CountD").transform.GetChild (5).position.x, 4);
		p.Do ("wait 50");
		int[] full = Enumerable.Range (0, 50).Where (i => Game_Main.box [i] == 1).ToArray ();
		Assert.Equal (5, full.Length);
		// A box already picked is not picked again.
		Assert.Contains ("Box_" + full [0] + " sprite box4\n", Pick (p, full [0], 0));
		// An empty report shows the second pick changed nothing, not even a sound.
		Assert.Equal ("", Pick (p, full [0], 0));
		foreach (int b in full.Skip (1).Take (3)) Pick (p, b, 0);
		string o = Pick (p, Array.IndexOf (Game_Main.box, 0), 30);
		Assert.Contains ("FukiParent shown\n", o);
		Assert.Contains ("CharParent_Hint text 4\n", o);
		Assert.Contains ("CharParent_Score text 998\n", o);
		o = p.Do ("wait 75");
		Assert.Contains ("FukiParent hidden\n", o);
		Assert.Contains ("sprite box0\n", o);
		// The first box, already picked, is clicked again with the rest.
		foreach (int b in full) o = Pick (p, b, 0);
		o = p.Do ("wait 30");
		Assert.Contains ("CharParent_CountD text CLEAR!\n", o);
		Assert.Contains ("OwataParent holds 5\n", o);
		Assert.Contains ("scene submitii\n", p.Do ("wait 360"));
	}
}

/*
 * Runs the ranking and sound test screens and checks their text, their sounds and the load back to
 * title. The ranking test points QuickRanking at a new temporary folder through QUICKRANKING_DIR,
 * which stays set for the rest of the process.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests {

	[Fact]
	public void RankingShowsBothTablesBestFirstAndClickKeepsSoundManager () {
		string dir = Directory.CreateTempSubdirectory ().FullName;
		// The records are written out of order, so the checks show that the tables are sorted best
		// first.
		File.WriteAllLines (Path.Combine (dir, "GameI_Ranking.txt"), new[] { "12 AAA", "40 BBB", "7 CCC" });
		File.WriteAllLines (Path.Combine (dir, "GameII_Ranking.txt"), new[] { "990 DDD", "998 EEE" });
		System.Environment.SetEnvironmentVariable ("QUICKRANKING_DIR", dir);
		Player p = new Player ("ranking", 0, 1);
		string o = p.Do ("wait 160");
		Assert.Contains ("sound start bgm0 looped\n", o);
		Assert.Contains ("GameI_Ranking text 40 BBB / 12 AAA / 7 CCC\n", o);
		Assert.Contains ("GameII_Ranking text 998 EEE / 990 DDD\n", o);
		o = p.Do ("click GameI_Ranking") + p.Do ("wait 50");
		Assert.Contains ("sound play se2\n", o);
		// The SoundManager made for the ranking scene survives the load to title.
		Assert.Contains ("scene title, kept SoundManager\n", o);
		Assert.True (GameObject.Find ("SoundManager").GetComponent<SoundManager> ().bgmCheck ());
	}

	[Fact]
	public void SoundTestWrapsPlaysStopsAndLeavesSilent () {
		Player p = new Player ("stest", 0, 1);
		p.Do ("wait 50");
		// BPrev from the first track wraps to the last.
		Assert.Contains ("CharParent_BGMTrack text 05\n", p.Do ("click Button_BPrev"));
		Assert.Contains ("sound start bgm4\n", p.Do ("click Button_BPlay"));
		Assert.Contains ("CharParent_BGMTrack text 00\n", p.Do ("click Button_BNext"));
		Assert.Contains ("sound stop bgm4\n", p.Do ("click Button_BPlay"));
		Assert.Contains ("CharParent_SETrack text 06\n", p.Do ("click Button_SPrev"));
		Assert.Contains ("sound play se6\n", p.Do ("click Button_SPlay"));
		p.Do ("click Button_BPrev");
		p.Do ("click Button_BPlay");
		Assert.Contains ("sound play se2\n", p.Do ("click Button_OK"));
		Assert.Contains ("Button_OK color 0.5 0.5 0.5 1\n", p.Do ("wait 5"));
		// The music started just before OK is stopped before the load to title.
		string o = p.Do ("wait 105");
		Assert.Contains ("sound stop bgm4\n", o);
		Assert.Contains ("scene title, kept SoundManager\n", o);
	}
}

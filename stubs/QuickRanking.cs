// A replacement of the client of the online ranking service, which can't be had here: it keeps
// the records in local files, one a class name (CLASSNAME.txt, one "SCORE NAME" record a line), in
// the folder that the setting QUICKRANKING_DIR names, by default "records" in the working folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class QuickRanking : MonoBehaviour {

	public string rankingClassName;
	string[] records = new string[0];

	/// <summary>
	/// Reads the records of rankingClassName, best score first; none when it has no file.
	/// </summary>
	public void FetchRanking (Action callback) {
		string file = Path.Combine (Environment.GetEnvironmentVariable ("QUICKRANKING_DIR") ?? "records", rankingClassName + ".txt");
		records = File.Exists (file) ? File.ReadAllLines (file).OrderByDescending (r => int.Parse (r.Split (' ') [0])).ToArray () : new string[0];
		if (callback != null) callback ();
	}

	public string GetRankingByText () {
		return string.Join ("\n", records);
	}
}

/*
 * Fills six scoreboard text fields in LoadScoreData. The title shows the passed name, and the name
 * list, score list, player name, score and rank get fixed placeholder text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowScoreboard : MonoBehaviour {

	public Text DisplayTitle;
	public Text DisplayNameList;
	public Text DisplayScoreList;
	public Text DisplayPlayername;
	public Text DisplayPlayerscore;
	public Text DisplayPlayerRank;

	public void LoadScoreData(int id, string realname){
		//Scoreboard data is loaded and set

		print ("load data");

		DisplayTitle.text = realname;
		DisplayNameList.text = "[...]";
		DisplayScoreList.text = "[...]";
		DisplayPlayername.text = "Spielername";
		DisplayPlayerscore.text = "00.000";
		DisplayPlayerRank.text = "Rang: 00";
	}
}

/*
 * Tracks a team fight. Each team lists up to five group ids, with 999 for an empty slot.
 * UpdateInfo totals the locations captured by each team's groups, writes the totals to the labels
 * and calls checkToWinDef. That check ends the game as a win when every other team holds no
 * locations, or as a loss when the player's team holds none; both outcomes pay the same
 * level-based reward.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TeamFight_Class
{
	public string NameTeam;
	public int[] TEAM = new int[5];
}

public class TeamfightPanel_Scripts : MonoBehaviour
{
	public int[] TeamsLocals;
	public int PlayerTeam;
	public GameObject Prefab_GameOwer;
	public TeamFight_Class[] TeamsGroups;
	public Text[] t_label_team;
	bool Open = true;

	public void reStart()
	{
		UpdateInfo();
	}

	public void UpdateInfo()
	{
		// Always sized 5. A slot with no team in TeamsGroups stays at 0 and so counts as a
		// defeated team in checkToWinDef.
		TeamsLocals = new int[5];

		for (int i = 0; i < TeamsGroups.Length; i++)
		{
			for (int n = 0; n < TeamsGroups[i].TEAM.Length; n++)
			{
				if (TeamsGroups[i].TEAM[n] != 999)
				{
					GameObject GC = Loader.msc.AllGC[TeamsGroups[i].TEAM[n]];
					TeamsLocals[i] += GC.GetComponent<Groups_Scripts>().LocalCapture;
					t_label_team[i].text = Loader.lngc.EventsText[108] + " " + TeamsGroups[i].NameTeam + ": " + TeamsLocals[i];
				}
			}
		}
		checkToWinDef();
	}

	public void checkToWinDef()
	{
		bool Owers = false;
		int WinTeams = 0;
		int PlayersTems = 0;
		// Counts the teams other than the player's (4 when PlayerTeam is 0..4) and how many of
		// those have no locations.
		for (int i = 0; i < TeamsLocals.Length; i++)
		{
			if (PlayerTeam != i)
				PlayersTems++;
			if (TeamsLocals[i] <= 0)
			{
				if (PlayerTeam == i)
					Owers = true;
				else
					WinTeams++;
			}
		}

		// The win check runs first. If the player's team and all others hit zero together, the
		// result is a win.
		if (WinTeams >= PlayersTems)
			GameOwer(true);
		else if (Owers)
			GameOwer();
	}

	void GameOwer(bool Win = false)
	{
		Loader.lngc.Pause();
		GameObject tempobject = Instantiate(Prefab_GameOwer);
		if (Win)
			tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = "" + Loader.lngc.EventsText[109].ToUpper();
		else
			tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_title_endgame.text = "" + Loader.lngc.EventsText[110].ToUpper();

		// The same reward applies to a win or a loss: 750 per player group level, for example 2250
		// at level 3.
		int add_baks = 750 * Loader.lngc.MGC.GetComponent<Groups_Scripts>().LevelGroup;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = "" + Loader.lngc.EventsText[101] + " " + add_baks;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text = tempobject.GetComponent<FastGame_EndPfb_Spripts>().t_resinfo.text.ToUpper();

		tempobject.GetComponent<FastGame_EndPfb_Spripts>().AddBaks = add_baks;
		tempobject.GetComponent<FastGame_EndPfb_Spripts>().Rstart();
	}

	public void PressHideShow()
	{
		if (!Open)
		{
			Open = true;
			gameObject.GetComponent<Animator>().SetTrigger("Open");
			// Totals are recomputed whenever the panel reopens.
			UpdateInfo();
		}
		else
		{
			Open = false;
			gameObject.GetComponent<Animator>().SetTrigger("Close");
		}
	}

}

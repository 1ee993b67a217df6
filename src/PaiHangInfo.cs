/*
 * Shows the top ranking entry: a head icon chosen by sex, the name, the fight level, the score,
 * and the static duel counters from DuelSystemInfo. Once a second it rewrites labText[3] with the
 * time left until the next server midnight.
 */
using UnityEngine;
using System;

public class PaiHangInfo : MonoBehaviour {

	public UITexture roleIcon;
	public UILabel2[] labText;

	// Use this for initialization
	void Start () {
		InvokeRepeating("ResetTime", 1f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show(Ranking ranking)
	{
		if (ranking == null)
			return;
		roleIcon.aynascMainTexture = IconManager.getHeadIcon(ranking.sex == 1 ? "man" : "woman");
		labText [0].text = ranking.name;
		labText [1].text = ranking.fightLevel.ToString();
		labText [2].text = ranking.score.ToString();
		labText [4].text = DuelSystemInfo.maxWinCount.ToString();
		labText [5].text = DuelSystemInfo.currRanking.ToString();
		labText [6].text = DuelSystemInfo.lastRanking.ToString();
		labText [7].text = DuelSystemInfo.typeTitle[ranking.type];
	}

	public void ResetTime()
	{
		DateTime time = Role.ServerTime.Value.Date.AddDays(1);
		TimeSpan sp = time - Role.ServerTime.Value;
		labText[3].text = GameData.GetTimeSpanString(sp);
	}
}

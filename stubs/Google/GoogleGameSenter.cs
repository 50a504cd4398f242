// Stand-in for the Google Play Games achievement sender: records each report, sends nothing.
using System.Collections.Generic;

public class GoogleGameSenter
{
	// Achievement id and progress of every report, in order.
	public static List<KeyValuePair<string, double>> Achievements = new List<KeyValuePair<string, double>>();

	public static void UpdateAchievement(string achievementID, double progress)
	{
		Achievements.Add(new KeyValuePair<string, double>(achievementID, progress));
	}
}

// Stand-in for the Google Play Games plug-in's match and invitation types: empty, only for src/GooglePlayGames to compile.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}

	public class Invitation
	{
	}
}

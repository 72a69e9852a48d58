// Stand-in for AdManager, the ads, store purchases, achievements and leaderboards service, and for
// Shop, the store's item names. It prints what would be shown; a purchase answers unpaid and
// grants nothing.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum PageType { Menu, InGame, LC, LF }

	public static AdManager instance;

	void Awake ()
	{
		instance = this;
	}

	public void RunActions (PageType page, int level, int delay)
	{
		print ("[ad] " + page + " ad request, level " + level + ", delay " + delay);
	}

	public void ShowMoreGames () { print ("[ad] more games"); }
	public void ShowAchievements () { print ("[ad] achievements"); }
	public void ShowLeaderBoards () { print ("[ad] leaderboards"); }

	public void BuyItem (int item, bool consumable)
	{
		print ("[store] purchase request for item " + item + ": unpaid, nothing granted");
	}
}

public static class Shop
{
	public const int Level = 2;
}

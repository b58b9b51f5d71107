using Soomla.Store;

/// <summary>
/// The store's goods, in the order the store screen buys them, and what a purchase unlocks.
/// </summary>
public class SoomlaTest {

	public static VirtualGood[] goods = {
		new VirtualGood ("remove_ads"),
		new VirtualGood ("second_level"),
		new VirtualGood ("forth_level")
	};

	/// <summary>
	/// A stored false is what the scenes read as bought, for "removeads" and "seconed_level_lock".
	/// </summary>
	public static void onMarketPurchase (string itemId)
	{
		if (itemId == goods [0].ItemId) {
			PlayerPrefsX.SetBool ("removeads", false);
		} else if (itemId == goods [1].ItemId) {
			PlayerPrefsX.SetBool ("seconed_level_lock", false);
		}
	}
}

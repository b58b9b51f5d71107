// Stand-in for the Soomla store (billing): no market is reached. A purchase is not paid and changes
// nothing, unless a test's own call has set marketPays; only then is it announced to the game.
// Restoring announces again what was bought.
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualGood
	{
		public readonly string ItemId;
		public VirtualGood (string itemId) { ItemId = itemId; }
	}

	public static class StoreEvents
	{
		public static event Action<string> OnMarketPurchase;
		internal static void Announce (string itemId) { OnMarketPurchase?.Invoke (itemId); }
	}

	public static class StoreInventory
	{
		internal static bool marketPays;
		internal static readonly List<string> bought = new List<string> ();

		public static void BuyItem (string itemId)
		{
			if (!marketPays) {
				Debug.Log ("Purchase of " + itemId + " not paid");
				return;
			}
			bought.Add (itemId);
			Debug.Log ("Purchased " + itemId);
			StoreEvents.Announce (itemId);
		}
	}
}

public static class SoomlaStore
{
	public static void RestoreTransactions ()
	{
		Debug.Log ("Restoring purchases");
		foreach (string itemId in StoreInventory.bought) StoreEvents.Announce (itemId);
	}
}

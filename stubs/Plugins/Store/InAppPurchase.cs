// Stand-in for the store plug-in (InAppPurchase): the plain data types and the Android bridge. The
// billing control itself (InAppPurchaseControl, which answers unpaid) is in ../GameLinked/. Written
// from the callers in src/, not the real library.
using UnityEngine;

namespace InAppPurchase
{
/// <summary>A product as the store knows it.</summary>
public struct ProductInfo
{
	public string productID;
	public string name;
	public string price;
}

/// <summary>The transaction of the purchase in progress.</summary>
public struct TransactionInfo
{
	public string productID;
	public string transactionID;
	public string receipt;
}
}

/// <summary>The billing plug-in's Android activity bridge.</summary>
public static class AndroidUnityActivity
{
	public static void IabSetup() { Debug.Log("[IAP] IabSetup"); }
}

// Stand-in for the store plug-in's billing control (InAppPurchaseControl). It answers unpaid: it knows
// only the products that the game asks it about (the list the game's FetchProductList hands back), and a
// purchase it starts is never paid, unless a test has set a paid result with SetPaidResultForTest.
// The game's subclass talks to the game server through FetchProductList/StartPurchase/CompletePurchase.
// Written from the callers in src/, not the real library. Built with src/ (Game.csproj) because it
// derives from the game's SingletonBase<T>.
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseControl : SingletonBase<InAppPurchaseControl>
{
	public enum PURCHASE_START_RESULT { error, CANCEL, DEFERRED, FAILED, UNKNOWN }
	public enum PURCHASE_COMPLETE_RESULT { none, error, iap_error, UNKNOWN, TRANSACTION_NOT_FOUND }

	/// <summary>A product as the game lists it.</summary>
	public class ProductInfo
	{
		public string productID;
		public string name;
		public int addCpBuy;
		public int addCpFree;
		public string price;
		public int group_id;
	}

	/// <summary>Called when the store reports a failure of its own (e.g. the purchase was not paid).</summary>
	protected Action m_failed_message_deleage_;

	private readonly List<ProductInfo> products_ = new List<ProductInfo>();
	private bool asked_, prepared_;
	private string paid_transaction_id_, paid_receipt_;

	public InAppPurchase.TransactionInfo CurrentTransactionInfo { get; protected set; }

	public virtual bool FetchProductList(Action<ProductInfo[]> successCallback, Action failureCallback) { return false; }
	public virtual bool StartPurchase(string productID, Func<string, string, bool> successCallback, Action<PURCHASE_START_RESULT> failureCallback) { return false; }
	public virtual bool CompletePurchase(string transactionID, string receiptEncoded, bool isLeftoverTransaction, Action successCallback, Action<PURCHASE_COMPLETE_RESULT> failureCallback) { return false; }

	/// <summary>Asks the game for its product list.</summary>
	public bool StartInitialize()
	{
		return FetchProductList(OnProductList, () => Debug.Log("[IAP] product list failed"));
	}

	/// <summary>True once the store has looked up the products the game asked about.</summary>
	public bool IsPrepared() { return prepared_; }

	/// <summary>Looks up the products the game asked about: the store knows exactly those.</summary>
	public void RequestProductsDataExternal()
	{
		if (asked_) prepared_ = true;
	}

	public bool GetProductInfo(ref List<ProductInfo> list)
	{
		list.Clear();
		if (!prepared_) return false;
		list.AddRange(products_);
		return true;
	}

	public bool GetProductInfo(ref InAppPurchase.ProductInfo pinfo, string productID)
	{
		var p = Find(productID);
		if (p == null) return false;
		pinfo.productID = p.productID;
		pinfo.name = p.name;
		pinfo.price = p.price;
		return true;
	}

	/// <summary>Starts buying a known product: the game server opens the purchase, then the store
	/// takes the payment, which here is never made.</summary>
	public bool SelectProduct(string productID)
	{
		if (!prepared_ || Find(productID) == null) return false;
		return StartPurchase(productID, OnPurchaseStarted, r => Debug.Log("[IAP] purchase not started: " + r));
	}

	/// <summary>For a test only: the next purchase is paid with this transaction.</summary>
	public void SetPaidResultForTest(string transactionID, string receipt)
	{
		paid_transaction_id_ = transactionID;
		paid_receipt_ = receipt;
	}

	private void OnProductList(ProductInfo[] list)
	{
		products_.Clear();
		products_.AddRange(list);
		asked_ = true;
		prepared_ = false;
	}

	private bool OnPurchaseStarted(string itemID, string uniqID)
	{
		if (Find(itemID) == null) return false;
		CurrentTransactionInfo = new InAppPurchase.TransactionInfo { productID = itemID };
		if (paid_transaction_id_ == null) {
			Debug.Log("[IAP] " + itemID + " not paid");
			if (m_failed_message_deleage_ != null) m_failed_message_deleage_();
			return true;
		}
		CurrentTransactionInfo = new InAppPurchase.TransactionInfo { productID = itemID, transactionID = paid_transaction_id_, receipt = paid_receipt_ };
		paid_transaction_id_ = null;
		paid_receipt_ = null;
		return CompletePurchase(CurrentTransactionInfo.transactionID, CurrentTransactionInfo.receipt, false,
			() => Debug.Log("[IAP] " + itemID + " completed"), r => Debug.Log("[IAP] " + itemID + " not completed: " + r));
	}

	private ProductInfo Find(string productID)
	{
		return products_.Find(p => p.productID == productID);
	}
}

/// <summary>The store sample's bundle helper: the package name, read as the game's BundleInfo reads it.</summary>
public static class BundleVersion
{
	public static string GetBundleIdentifier() { return BundleInfo.GetBundleIdentifier(); }
}

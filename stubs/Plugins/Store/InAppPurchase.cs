// Stand-in for the store plug-in InAppPurchase (billing, answers unpaid): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace InAppPurchase
{
public class InAppPurchaseControl : UnityEngine.MonoBehaviour { }
public class ProductInfo { }
public class TransactionInfo { }
}

// Stand-in for the platform app store (App Store / Google Play billing): connects at once, restores nothing, answers unpaid.
using System;
using UnityEngine;

public class ProductStoreManager
{
    /// <summary>
    /// Only a test's own code sets this, to have purchases answered as paid. Nothing in the game
    /// or the start touches it, so outside tests every purchase is unpaid.
    /// </summary>
    public static bool AnswerPaidInTest;

    public event Action OnConnectedToStoreEvent;
    public event Action OnRestoreTransactionsFinishedEvent;
    public event Action<string, bool> OnPurchaseFinishedEvent;

    public void Connect()
    {
        Debug.Log("Store: connected");
        if (OnConnectedToStoreEvent != null)
            OnConnectedToStoreEvent();
    }

    public void RestoreTransactions()
    {
        Debug.Log("Store: nothing to restore");
        if (OnRestoreTransactionsFinishedEvent != null)
            OnRestoreTransactionsFinishedEvent();
    }

    public void Purchase(string productId)
    {
        bool paid = AnswerPaidInTest;
        Debug.Log("Store: purchase of " + productId + " " + (paid ? "paid" : "not paid"));
        if (OnPurchaseFinishedEvent != null)
            OnPurchaseFinishedEvent(productId, paid);
    }
}

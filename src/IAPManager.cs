using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases through the app store of the ProductManager on the same GameObject.
/// </summary>
public class IAPManager : MonoBehaviour
{
    public enum Products { VipAccount }

    public static Action OnPurchased = () => { };

    static readonly Dictionary<Products, string> PRODUCT_IDS = new Dictionary<Products, string>
    {
        { Products.VipAccount, "vip_account" }
    };

    GameObject loadingObject;
    bool isSubscribed;

    ProductStoreManager Store { get { return GetComponent<ProductManager>().m_productStoreManager; } }

    /// <summary>
    /// May run more than once (launch requests); the store events are subscribed only the first time.
    /// </summary>
    public void Initialize()
    {
        if (!isSubscribed)
        {
            Store.OnConnectedToStoreEvent += OnConnectedToStore;
            Store.OnPurchaseFinishedEvent += OnPurchaseFinished;
            isSubscribed = true;
        }

        Store.Connect();
    }

    public void SetLoadingObject(GameObject loadingObject)
    {
        this.loadingObject = loadingObject;
    }

    /// <summary>
    /// The loading object stays up until the store answers.
    /// </summary>
    public void BuyProduct(Products product)
    {
        if (loadingObject != null)
            loadingObject.SetActive(true);

        Store.Purchase(PRODUCT_IDS[product]);
    }

    void OnConnectedToStore()
    {
        Store.RestoreTransactions();
    }

    void OnPurchaseFinished(string productId, bool paid)
    {
        if (loadingObject != null)
            loadingObject.SetActive(false);

        if (!paid)
            return;

        if (productId == PRODUCT_IDS[Products.VipAccount])
            VIP.IsVIPAccount = true;

        OnPurchased();
    }
}

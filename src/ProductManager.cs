using UnityEngine;

/// <summary>
/// Holds the app store connection that IAPManager and the launch requests share.
/// </summary>
public class ProductManager : MonoBehaviour
{
    public ProductStoreManager m_productStoreManager = new ProductStoreManager();
}

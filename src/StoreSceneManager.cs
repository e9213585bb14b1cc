using UnityEngine;

/// <summary>
/// The store scene's popups: the premium shop opens when the cash is short of a car's price.
/// </summary>
public class StoreSceneManager : MonoBehaviour
{
    [SerializeField]
    GameObject premiumShopPopup;

    public void SetActivePremiumShopPopup(bool active)
    {
        premiumShopPopup.SetActive(active);
    }
}

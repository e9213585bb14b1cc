using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VIP account offer panel, offered while the player is not VIP.
/// </summary>
public class Offer : IsReadyAble
{
    public Button ExitButton;

    [SerializeField]
    GameObject panel;

    public override bool IsReady()
    {
        return !VIP.IsVIPAccount;
    }

    public override void ChooseOffer()
    {
        DL.Log("Offers: VIP offer chosen");
    }

    /// <summary>
    /// The scene's OffersSceneManager wires the exit button to its click sound and next step.
    /// </summary>
    public override void SetActiveOffer()
    {
        panel.SetActive(true);
        FindObjectOfType<OffersSceneManager>().InitExitOfferButton(this);
    }
}

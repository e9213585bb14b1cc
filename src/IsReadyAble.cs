using UnityEngine;

/// <summary>
/// An offer the offers screen can pick: ready ones are drawn by weight.
/// </summary>
public abstract class IsReadyAble : MonoBehaviour
{
    public int weight = 1;

    public abstract bool IsReady();

    /// <summary>
    /// Called when this offer is drawn, before it is shown.
    /// </summary>
    public abstract void ChooseOffer();

    public abstract void SetActiveOffer();
}

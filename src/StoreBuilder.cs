using CarDefinitions;
using UnityEngine;

/// <summary>
/// Fills the store page (the StoreItemVisual among its children) with one car.
/// </summary>
public class StoreBuilder : MonoBehaviour
{
    StoreItemVisual itemVisual;

    public void Initialize()
    {
        itemVisual = GetComponentInChildren<StoreItemVisual>();
    }

    public void SetItem(CarEnum car)
    {
        itemVisual.Set(car);
    }
}

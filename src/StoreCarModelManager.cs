using CarDefinitions;
using UnityEngine;

/// <summary>
/// The store's 3D car models (TV only), one per car in CarEnum order.
/// </summary>
public class StoreCarModelManager : MonoBehaviour
{
    [SerializeField]
    GameObject[] carModels;

    public void SetCarModel(CarEnum car)
    {
        CommonMethods.SetActiveOnly(carModels, (int)car);
    }
}

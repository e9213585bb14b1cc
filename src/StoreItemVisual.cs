using CarDefinitions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store page's texts: the car's name and its price, or "OWNED" once bought.
/// </summary>
public class StoreItemVisual : MonoBehaviour
{
    [SerializeField]
    Text carName;

    [SerializeField]
    Text price;

    public void Set(CarEnum car)
    {
        carName.text = car.ToString();

        if (Singleton<PrefsDataFacade>.Instance.IsCarBought(car))
            price.text = "OWNED";
        else
            price.text = CommonMethods.GetCashStringWithSpacing(Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarStats(car).GetPrice());
    }
}

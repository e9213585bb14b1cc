using UnityEngine;

/// <summary>
/// Holds one model per car, in CarEnum order, and shows only the player's car.
/// </summary>
public class PlayerCarModelAdapter : MonoBehaviour
{
    [SerializeField]
    GameObject[] carModels;

    public void SetPlayerCarFromPrefs()
    {
        CommonMethods.SetActiveOnly(carModels, (int)PlayerPrefsAdapter.SelectedCar);
    }
}

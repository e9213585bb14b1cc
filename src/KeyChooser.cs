using UnityEngine;

/// <summary>
/// The start menu's car key: one key object per car, in CarEnum order; only the selected car's
/// key is shown.
/// </summary>
public class KeyChooser : MonoBehaviour
{
    [SerializeField]
    GameObject[] keys;

    public void Refresh()
    {
        CommonMethods.SetActiveOnly(keys, (int)PlayerPrefsAdapter.SelectedCar);
    }
}

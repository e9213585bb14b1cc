using UnityEngine;

/// <summary>
/// The game scene's own switches. The menus turn its HUD on when a run starts.
/// </summary>
public class GameSceneManager : MonoBehaviour
{
    [SerializeField]
    GameObject hud;

    public void SetActiveHUD(bool active)
    {
        hud.SetActive(active);
    }
}

using UnityEngine;

/// <summary>
/// Shared references. The data classes are created here; the scene sets the rest.
/// </summary>
public class PrefabReferences : Singleton<PrefabReferences>
{
    public CarStatsDB CarStatsDB = new CarStatsDB();
    public CheckpointsManager CheckpointsManager = new CheckpointsManager();

    public JalvoVio.AdAdapter AdAdapter;
    public GameSceneManager GameSceneManager;
    public IAPManager IAPManager;
    public GameObject Player;
}

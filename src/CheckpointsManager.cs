using System;

public class CheckpointsManager
{
    /// <summary>
    /// True while the stored checkpoint end time (UTC) is still ahead.
    /// </summary>
    public bool IsCheckpointTimeLeft()
    {
        return PlayerPrefsAdapter.CheckpointEndTime > DateTime.UtcNow;
    }
}

/*
 * Parses the remote DailyGiftFrequencies string, numbers separated by ';' such as "0.5;0.3;0.2",
 * into a float array using the invariant culture.
 */
using System.Globalization;
using UnityEngine;

public class RemoteDailyGiftFrequencies 
{
    /// <summary>
    /// Left null when the remote string is empty; GetFrequencies hands back this array itself, not
    /// a copy.
    /// </summary>
    private float[] frequencies;

    public RemoteDailyGiftFrequencies()
    {
        string db = Singleton<GoogleTagManagerPlugin>.Instance.GetString("DailyGiftFrequencies", false);

        if(db.Length > 0)
        {
            string[] freqString = db.Split(';');

            frequencies = new float[freqString.Length];

            int i = 0;

            foreach (string freq in freqString) 
            {
                frequencies[i] = float.Parse(freq, CultureInfo.InvariantCulture);

                ++i;
            }
        }
        else 
        {
            CrimsonError.LogError("Daily Gift Frequencies parse error, remote string empty");
        }
    }

    public float[] GetFrequencies()
    {
        return frequencies;
    }
}

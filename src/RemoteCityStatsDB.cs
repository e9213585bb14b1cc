/*
 * Parses the remote CityStatsDB string into per-city length and speed records, indexed by
 * position, with the same split-and-check scheme as the car table. GetStats returns one record or
 * null, and the class can be walked with foreach.
 */
using System.Collections;
using UnityEngine;

public class RemoteCityStatsDB : IEnumerable
{
    private enum CityProps 
    {
        LENGTH,
        SPEED,
        NUM_OF_CITY_PROPS
    }

    public class CityStats 
    {
        public int Length;
        public int Speed;
    }

    private CityStats[] cityStats = new CityStats[0];

    public RemoteCityStatsDB()
    {
        string db = Singleton<GoogleTagManagerPlugin>.Instance.GetString("CityStatsDB", false);

        // The format is "length,speed" per city, separated by ';', for example "500,20;800,25". If
        // the string is empty, cityStats stays empty.
        if(db.Length > 0)
        {
            string[] cities = db.Split(';');

            // One slot per segment, so a segment with fewer than two fields leaves null at its
            // index and later cities keep their positions.
            cityStats = new CityStats[cities.Length];

            int i = 0;

            foreach (string cityString in cities) 
            {
                string[] cityProps = cityString.Split(',');

                if(cityProps.Length >= (int) CityProps.NUM_OF_CITY_PROPS)
                {
                    cityStats[i] = new CityStats();
                    cityStats[i].Length = int.Parse(cityProps[(int) CityProps.LENGTH]);
                    cityStats[i].Speed = int.Parse(cityProps[(int) CityProps.SPEED]);
                }
                else 
                {
                    CrimsonError.LogError("City Stats DB parse error in city " + i);
                }

                ++i;
            }
        }
        else 
        {
            CrimsonError.LogError("City Stats DB parse error, remote string empty");
        }
    }

    public CityStats GetStats(int cityId)
    {
        // Ids past the end return null with a warning.
        if(cityId < cityStats.Length)
        {
            return cityStats[cityId];
        }
        else 
        {
            CrimsonError.LogWarning("Cannot find city in remote cities db");
            return null;
        }
    }

    public IEnumerator GetEnumerator()
    {
        // Yields the raw array as untyped objects, including any null slots, so foreach loops must
        // cast and null-check.
        return cityStats.GetEnumerator();
    }
}

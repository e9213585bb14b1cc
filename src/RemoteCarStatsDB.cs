/*
 * Parses the remote CarStatsDB string into one CarStats record per car, indexed by the car's
 * position in the string. Each ';' segment is split on ',' and its fields are assigned by CarProps
 * ordinal. GetStats looks a record up by that position.
 */
using System.Globalization;
using UnityEngine;

public class RemoteCarStatsDB 
{
    /// <summary>
    /// The enum order is the column order. NUM_OF_CAR_PROPS comes last, so its value, 6, is the
    /// minimum field count per car, and fields after the sixth are ignored.
    /// </summary>
    private enum CarProps 
    {
        CASH_MULTIPLIER,
        PRICE,
        FREE_GIFT_VALUE,
        GIFT_MIN_VALUE,
        GIFT_MAX_VALUE,
        SCORE_REQUIRED,
        NUM_OF_CAR_PROPS
    }

    public class CarStats 
    {
        public float CashMultiplier;
        public int Price;
        public int FreeGiftValue;
        public int GiftMinValue;
        public int GiftMaxValue;
        public int ScoreRequired;

        public int GetPrice() { return Price; }
    }

    private CarStats[] carStats = new CarStats[0];

    public RemoteCarStatsDB()
    {
        string db = Singleton<GoogleTagManagerPlugin>.Instance.GetString("CarStatsDB", false);

        // The format is cars separated by ';' and fields separated by ',', for example
        // "1.5,1000,50,10,100,200;2,3000,80,20,150,400". If the string is empty, carStats stays
        // empty.
        if(db.Length > 0)
        {
            string[] cars = db.Split(';');

            // One slot per segment, so a short segment or a trailing ';' leaves null at its index
            // and later cars keep their positions.
            carStats = new CarStats[cars.Length];

            int i = 0;

            foreach (string carString in cars) 
            {
                string[] carProps = carString.Split(',');

                if(carProps.Length >= (int) CarProps.NUM_OF_CAR_PROPS)
                {
                    carStats[i] = new CarStats();
                    // The invariant culture makes a decimal point parse as in "1.5" regardless of
                    // device locale; any malformed field throws out of the constructor.
                    carStats[i].CashMultiplier = float.Parse(carProps[(int) CarProps.CASH_MULTIPLIER], CultureInfo.InvariantCulture);
                    carStats[i].Price = int.Parse(carProps[(int) CarProps.PRICE]);
                    carStats[i].FreeGiftValue = int.Parse(carProps[(int) CarProps.FREE_GIFT_VALUE]);
                    carStats[i].GiftMinValue = int.Parse(carProps[(int) CarProps.GIFT_MIN_VALUE]);
                    carStats[i].GiftMaxValue = int.Parse(carProps[(int) CarProps.GIFT_MAX_VALUE]);
                    carStats[i].ScoreRequired = int.Parse(carProps[(int) CarProps.SCORE_REQUIRED]);
                }
                else 
                {
                    CrimsonError.LogError("Car Stats DB parse error in car " + i);
                }

                ++i;
            }
        }
        else 
        {
            CrimsonError.LogError("Car Stats DB parse error, remote string empty");
        }
    }

    public CarStats GetStats(int carId)
    {
        // Ids past the end give null with a warning. An id in range still gives null if its
        // segment was too short.
        if(carId < carStats.Length)
        {
            return carStats[carId];
        }
        else 
        {
            CrimsonError.LogWarning("Cannot find car in remote cars db");
            return null;
        }
    }
}

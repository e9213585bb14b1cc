using System;
using System.Collections.Generic;
using CarDefinitions;

/// <summary>
/// The cars in store order, and their stats from the remote car DB.
/// </summary>
public class CarStatsDB
{
    public List<CarEnum> GetCarsOrder()
    {
        return new List<CarEnum>((CarEnum[])Enum.GetValues(typeof(CarEnum)));
    }

    public int GetCarIndex(CarEnum car)
    {
        return (int)car;
    }

    public RemoteCarStatsDB.CarStats GetCarStats(CarEnum car)
    {
        RemoteCarStatsDB remoteDB = GTMParameters.CarStatsDB;

        if (remoteDB == null)
        {
            CrimsonError.LogError("Car Stats DB not available, no stats for " + car);
            return null;
        }

        return remoteDB.GetStats(GetCarIndex(car));
    }
}

namespace CarDefinitions
{
    /// <summary>
    /// The ids (0-4) are the rows of the remote car stats DB.
    /// </summary>
    public enum CarEnum
    {
        Compact,
        Sedan,
        Pickup,
        Muscle,
        Sports
    }
}

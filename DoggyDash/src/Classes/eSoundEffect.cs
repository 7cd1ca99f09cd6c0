namespace DoggyDash.Classes
{
    /// <summary>
    /// Five named sound effect identifiers.
    /// </summary>
    public enum eSoundEffect
    {
        SuperDogMove,
        CrateSmash,
        AsteroidSmash,
        UIButtonPress,
        Pickup
    }
}

/// <summary>
/// Where the player appears on a lobby floor. Saved as an int, so 0 is what a fresh game reads and
/// new values go at the end.
/// </summary>
public enum SpawnpointType
{
    Default,
    Lift,
    Level1,
    Level2,
    Level3
}

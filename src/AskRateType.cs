/// <summary>
/// The player's answer to the rate panel, saved as an int in Data.AskRateStatus; 0 means not asked
/// yet.
/// </summary>
public enum AskRateType
{
    None,
    Asked,
    DontAskAgain,
    AskLater
}

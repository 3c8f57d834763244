using System;

/// <summary>
/// A music track; AudioManager plays one at a time.
/// </summary>
[Serializable]
public class Music : Sound
{
}

/*
 * Keeps player progress in PlayerPrefs through static members, so values survive between sessions.
 * Each value sits under its own key, and a key that was never written reads as zero. Some setters
 * guard their value: stars and the last unlocked level can only go up, and coins and weapon ID
 * reject negatives.
 */
using UnityEngine;

public class Data
{

    public static void SetStarsInLevel(int levelIndex, int stars)
    {
        // Keeps the best result: saving 2 stars when 3 are stored leaves 3.
        if (stars > GetStarsInLevel(levelIndex))
        {
            PlayerPrefs.SetInt("Level " + levelIndex + " stars", stars);
        }
    }

    public static int GetStarsInLevel(int levelIndex)
    {
        return PlayerPrefs.GetInt("Level " + levelIndex + " stars");
    }


    public static int Coins
    {
        get
        {
            return PlayerPrefs.GetInt("Coins");
        }
        set
        {
            // A negative value is dropped silently, so setting -5 keeps the old total and callers
            // must check funds themselves.
            if (value >= 0)
            {
                PlayerPrefs.SetInt("Coins", value);
            }
        }
    }

    public static int DoubleCoinsToAdd
    {
        get
        {
            return PlayerPrefs.GetInt("Double Coins To Add");
        }
        set
        {
            PlayerPrefs.SetInt("Double Coins To Add", value);
        }
    }

	public static int CurrentWeaponID
	{
		get
		{
            return PlayerPrefs.GetInt("Weapon");
		}
		set
		{
            if (value >= 0)
            {
                PlayerPrefs.SetInt("Weapon", value);
            }
		}
	}

    public static int AskRateStatus
    {
		get
		{
			return PlayerPrefs.GetInt("Ask Rate Status");
		}
		set
		{
            PlayerPrefs.SetInt("Ask Rate Status", value);
		}
    }

	public static int FreeSlotMachineLaunched
	{
		get
		{
			return PlayerPrefs.GetInt("Free Slot Machine Launched");
		}
		set
		{
			PlayerPrefs.SetInt("Free Slot Machine Launched", value);
		}
	}

	// WEAPONS

    public static void UnlockWeapon(int ID)
	{
        // Each ID has its own unlock key, separate from the "Weapon" key that holds the current
        // weapon.
        PlayerPrefs.SetInt("Weapon " + ID, 1);
	}

    public static bool IsWeaponUnlocked(int ID)
	{
        int isUnlocked = PlayerPrefs.GetInt("Weapon " + ID);
        // Any non-zero stored value counts as unlocked, and a key never set reads 0, so that
        // weapon is locked.
        return isUnlocked == 0 ? false : true;
	}

    // LEVELS
	public static int LastLevelUnlocked
	{
        get
        {
			return PlayerPrefs.GetInt("Last Level");
        }
        set
        {
			// Only raises the stored level: assigning 3 when 5 is saved does nothing.
			if (value > PlayerPrefs.GetInt("Last Level"))
			{
                PlayerPrefs.SetInt("Last Level", value);
            }
        }
	}
}

/*
 * Keeps the coin count, the audio setting and the skin values in static fields, and mirrors them
 * to PlayerPrefs under fixed keys. LoadData should run before the fields are read, since it either
 * fills them from storage or first writes their defaults. SaveData writes every field back and
 * flushes.
 */
using UnityEngine;

public static class SaveManager
{
    public static int coinAmmount;
    public static int audioEnabled = 1;
    public static int currentSkinID;
    public static int skin2Unlocked;
    public static int skin3Unlocked;
    public static int skin4Unlocked;
    public static int skin5Unlocked;

    public static void LoadData()
	{
        if(PlayerPrefs.HasKey("Coin ammount") == false)
		{
            // On a first run this writes all fields, skin keys included, so the skin check below
            // then takes its read branch.
            SaveData();
        }
        else
		{
            coinAmmount = PlayerPrefs.GetInt("Coin ammount");
            audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
        }

        // This is checked separately so that stored data with the coin key but no skin keys gets
        // them written from the current values.
        if(PlayerPrefs.HasKey("Skin ID") == false)
        {
            PlayerPrefs.SetInt("Skin ID",currentSkinID);
            PlayerPrefs.SetInt("Skin 2 Unlocked",skin2Unlocked);
            PlayerPrefs.SetInt("Skin 3 Unlocked",skin3Unlocked);
            PlayerPrefs.SetInt("Skin 4 Unlocked",skin4Unlocked);
            PlayerPrefs.SetInt("Skin 5 Unlocked",skin5Unlocked);
            PlayerPrefs.Save();
        }
        else
        {
            currentSkinID = PlayerPrefs.GetInt("Skin ID");
            skin2Unlocked = PlayerPrefs.GetInt("Skin 2 Unlocked");
            skin3Unlocked = PlayerPrefs.GetInt("Skin 3 Unlocked");
            skin4Unlocked = PlayerPrefs.GetInt("Skin 4 Unlocked");
            skin5Unlocked = PlayerPrefs.GetInt("Skin 5 Unlocked");
        }
	}

    public static void SaveData()
	{
        PlayerPrefs.SetInt("Coin ammount", coinAmmount);
        PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
        PlayerPrefs.SetInt("Skin ID", currentSkinID);
        PlayerPrefs.SetInt("Skin 2 Unlocked", skin2Unlocked);
        PlayerPrefs.SetInt("Skin 3 Unlocked", skin3Unlocked);
        PlayerPrefs.SetInt("Skin 4 Unlocked", skin4Unlocked);
        PlayerPrefs.SetInt("Skin 5 Unlocked", skin5Unlocked);
        PlayerPrefs.Save();
    }
}

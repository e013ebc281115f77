/*
 * Wraps PlayerPrefs with fixed keys for menu state, the current mission, player stats, truck
 * ownership and fuel, the saved pose and settings, all as static calls. Each Load returns the
 * stored value or the default given in its call, and the array loaders return values in the same
 * order as the matching Save parameters. Saving any player money also marks that a game can be
 * continued. SaveNewGame wipes the progression keys so the next loads fall back to defaults.
 */
using UnityEngine;

public class GameSaver : MonoBehaviour
{
	//menu

	public static void SaveCMissionId( int cMissionId)
	{
		PlayerPrefs.SetInt("cMissionId", cMissionId);
	}
	public static int LoadCMissionId()
	{
		// Returns -1 when no mission id has been stored.
		return PlayerPrefs.GetInt("cMissionId",-1);
	}
	public static void SaveContinue(int c)
	{
		PlayerPrefs.SetInt("continueGame", c);
	}
	public static int LoadContinue()
	{
		return PlayerPrefs.GetInt("continueGame",0);
	}

	//mission

	public static void SaveMission(int missionType, int missionMoney, int missionXp, int missionTime, int currentTime, int missionHealth, int dPointId)
	{
		PlayerPrefs.SetInt("missionType", missionType);
		PlayerPrefs.SetInt("missionMoney", missionMoney); 
		PlayerPrefs.SetInt("missionXp", missionXp); 
		PlayerPrefs.SetInt("missionTime", missionTime); 
		PlayerPrefs.SetInt("currentTime", currentTime); 
		PlayerPrefs.SetInt("missionHealth", missionHealth);
		PlayerPrefs.SetInt ("dPoint", dPointId);
	}
	public static int[] LoadMission()
	{
		// Order matches SaveMission's parameters; missing entries read as 0 except dPoint, which
		// reads as -1.
		return new int[7] {	PlayerPrefs.GetInt("missionType"), PlayerPrefs.GetInt("missionMoney"), PlayerPrefs.GetInt("missionXp"), PlayerPrefs.GetInt("missionTime"), PlayerPrefs.GetInt("currentTime"), PlayerPrefs.GetInt("missionHealth"), PlayerPrefs.GetInt("dPoint",-1)};
	}

	//player

	public static void SavePlayer(int playerMoney, int playerXp, int playerCTruck)
	{
		// Setting continueGame to 1 is what lets the main menu offer Continue.
		PlayerPrefs.SetInt("continueGame", 1);
		PlayerPrefs.SetInt("playerMoney", playerMoney);
		PlayerPrefs.SetInt("playerXp", playerXp);
		PlayerPrefs.SetInt("playerCTruck", playerCTruck);
	}
	public static void SavePlayerMoney(int playerMoney)
	{
		PlayerPrefs.SetInt("continueGame", 1);
		PlayerPrefs.SetInt("playerMoney", playerMoney);
	}
	public static int[] LoadPlayer()
	{
		// A fresh profile starts with 16000 money, 0 xp and truck index 0.
		return new int[3] { PlayerPrefs.GetInt("playerMoney",16000), PlayerPrefs.GetInt("playerXp",0), PlayerPrefs.GetInt("playerCTruck",0)};
	}
	public static int LoadPlayerMoney()
	{
		return PlayerPrefs.GetInt("playerMoney",16000);
	}

	//CarShop

	public static void SavePlayerPosition(Vector3 v3)
	{
		PlayerPrefs.SetFloat("pPositionX", v3.x);
		PlayerPrefs.SetFloat("pPositionY", v3.y);
		PlayerPrefs.SetFloat("pPositionZ", v3.z);
	}
	public static Vector3 LoadPlayerPosition()
	{
		// The loaded position is one unit higher on Y than the one saved.
		return new Vector3(PlayerPrefs.GetFloat("pPositionX"), PlayerPrefs.GetFloat("pPositionY")+1, PlayerPrefs.GetFloat("pPositionZ"));
	}

	public static void SavePlayerRotation(Vector3 r)
	{
		PlayerPrefs.SetFloat("pRotationX", r.x);
		PlayerPrefs.SetFloat("pRotationY", r.y);
		PlayerPrefs.SetFloat("pRotationZ", r.z);
	}
	public static Vector3 LoadPlayerRotation()
	{
		return new Vector3(PlayerPrefs.GetFloat("pRotationX"), PlayerPrefs.GetFloat("pRotationY"), PlayerPrefs.GetFloat("pRotationZ"));
	}

	public static void SavePTrucks(int pTruck0, int pTruck1, int pTruck2, int pTruck3, int pTruck4, int pTruck5)
	{
		PlayerPrefs.SetInt("pTruck0", pTruck0);
		PlayerPrefs.SetInt("pTruck1", pTruck1);
		PlayerPrefs.SetInt("pTruck2", pTruck2);
        PlayerPrefs.SetInt("pTruck3", pTruck3);
		PlayerPrefs.SetInt("pTruck4", pTruck4);
		PlayerPrefs.SetInt("pTruck5", pTruck5);
	}
	public static int[] LoadPTrucks()
	{
		return new int[6] { PlayerPrefs.GetInt("pTruck0",0), PlayerPrefs.GetInt("pTruck1",0), PlayerPrefs.GetInt("pTruck2",0), PlayerPrefs.GetInt("pTruck3",0), PlayerPrefs.GetInt("pTruck4",0), PlayerPrefs.GetInt("pTruck5",0)};
	}

	public static void SavePlayerFuel(int cTruck, int fuel)
	{
		// Only indices 0–4 are written; any other index stores nothing.
		if(cTruck==0)
		{
			PlayerPrefs.SetInt("pTruck0Fuel", fuel);
		}
		if (cTruck == 1)
		{
			PlayerPrefs.SetInt("pTruck1Fuel", fuel);
		}
		if (cTruck == 2)
		{
			PlayerPrefs.SetInt("pTruck2Fuel", fuel);
		}
		if (cTruck == 3)
		{
			PlayerPrefs.SetInt("pTruck3Fuel", fuel);
		}
		if (cTruck == 4)
		{
			PlayerPrefs.SetInt("pTruck4Fuel", fuel);
		}
	}
	public static int LoadPlayerFuel(int playerCTruck)
	{
		// Each truck has its own default, rising by 250 from 1000 for truck 0 to 2000 for truck 4;
		// an index outside 0–4 returns 1000.
		int f=1000;
		if(playerCTruck==0)
		{
			f=PlayerPrefs.GetInt("pTruck0Fuel",1000);
		}
		if (playerCTruck == 1)
		{
			f=PlayerPrefs.GetInt("pTruck1Fuel",1250);
		}
		if (playerCTruck == 2)
		{
			f=PlayerPrefs.GetInt("pTruck2Fuel",1500);
		}
		if (playerCTruck == 3)
		{
			f=PlayerPrefs.GetInt("pTruck3Fuel",1750);
		}
		if (playerCTruck == 4)
		{
			f=PlayerPrefs.GetInt("pTruck4Fuel",2000);
		}
		return f;
	}
    
    //settings
	public static void SaveSettings(int cLanguage, int cControls, int cMusic)
	{
		PlayerPrefs.SetInt("cLanguage", cLanguage);
		PlayerPrefs.SetInt("cControls", cControls);
		PlayerPrefs.SetInt("cMusic", cMusic);
	}
	public static int[] LoadSettings()
	{
		// Defaults are language 3, controls 0 and music level 10.
		return new int[3] { PlayerPrefs.GetInt("cLanguage",3), PlayerPrefs.GetInt("cControls",0), PlayerPrefs.GetInt("cMusic",10) };
	}

	public static void SaveNewGame()
	{
		// Only these keys are deleted, so settings, mission data, position, rotation, fuel, NoAds
		// and allTrucks survive a new game.
		var keynames = new string[] 
		{
			"continueGame",
			"playerMoney",
			"playerXp",
			"playerCTruck",
			"cMissionId",
			"pTruck0",
			"pTruck1",
			"pTruck2",
			"pTruck3",
			"pTruck4",
			"pTruck5",

			"isBegin",
		};
		foreach (var key in keynames) 
		{
			PlayerPrefs.DeleteKey(key);
		}
	}

	public static void SaveNoAds(int a)
	{
		// Writes 1 for the flag; LoadNoAds returns 0 until it has been set.
		PlayerPrefs.SetInt("NoAds", 1);
	}
	public static int LoadNoAds()
	{
		return PlayerPrefs.GetInt("NoAds",0);
	}
	public static void SaveAllTrucks(int a)
	{
		PlayerPrefs.SetInt("allTrucks", 1);
	}
	public static int LoadAllTrucks()
	{
		return PlayerPrefs.GetInt("allTrucks",0);
	}
}

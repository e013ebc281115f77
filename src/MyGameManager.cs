using UnityEngine;

public class MyGameManager : MonoBehaviour
{
    public static MyGameManager myGameManager;
    public static bool isMissionStart;

    public float damagePerKM = 5f;
    public float damageTrailerPerKM = 1f;
    public Transform startPoint;
    /// <summary>
    /// trucks follow the car shop's order; a mission's id is its index in missions.
    /// </summary>
    public GameObject[] trucks;
    public MissionScript[] missions;

    GameObject truck;

    public void Awake()
    {
        myGameManager = this;
    }

    void Start()
    {
        truck = trucks[GameSaver.LoadPlayer()[2]];
        truck.SetActive(true);

        if (GameSaver.LoadContinue() == 1)
        {
            truck.transform.position = GameSaver.LoadPlayerPosition();
            truck.transform.rotation = Quaternion.Euler(GameSaver.LoadPlayerRotation());
        }
        else
        {
            truck.transform.position = startPoint.position;
            truck.transform.rotation = startPoint.rotation;
        }

        GameMenu.SetMoney(GameSaver.LoadPlayerMoney());

        isMissionStart = false;
        int cMissionId = GameSaver.LoadCMissionId();
        if (cMissionId != -1)
        {
            // Order of LoadMission: type, money, xp, time, current time, health, delivery point.
            int[] m = GameSaver.LoadMission();
            MissionScript.currentMission = missions[cMissionId];
            MissionScript.currentMission.StartMission(m[4], m[5]);
        }
        // From here on a continue finds the truck where this drive began.
        SaveGame();
    }

    void Update()
    {
        GameMenu.SetSpeed((int)truck.GetComponent<RCCCarControllerV2>().speed);
    }

    /// <summary>
    /// Money lives in the save: a is added to it, shown, and flashed.
    /// </summary>
    public static void AddMoney(int a)
    {
        int money = GameSaver.LoadPlayerMoney() + a;
        GameSaver.SavePlayerMoney(money);
        GameMenu.SetMoney(money);
        GameMenu.AddMoney(a);
    }

    public static void SaveGame()
    {
        int[] player = GameSaver.LoadPlayer();
        GameSaver.SavePlayer(player[0], player[1], player[2]);

        Transform t = myGameManager.truck.transform;
        GameSaver.SavePlayerPosition(t.position);
        GameSaver.SavePlayerRotation(t.eulerAngles);

        if (isMissionStart)
        {
            MissionScript m = MissionScript.currentMission;
            GameSaver.SaveCMissionId(System.Array.IndexOf(myGameManager.missions, m));
            GameSaver.SaveMission(m.missionType, m.missionMoney, m.missionXp, m.missionTime, m.currentTime, m.missionHealth, m.dPointId);
        }
        else
            GameSaver.SaveCMissionId(-1);
    }
}

/*
 * Runs a delivery mission. While none runs, the truck touching a depot offers that depot's
 * mission, and TakeMission starts it with a trailer, full health and a per-second countdown.
 * Reaching the depot at index dPointId of MyGameManager's missions completes it and adds money and
 * xp to the save, while running out of time or health fails it. Every ending stops the timer,
 * clears the shared isMissionStart flag and hides the trailer, and completion or failure pauses
 * the game.
 */
using System.Collections;
using UnityEngine;

public class MissionScript : MonoBehaviour
{
    public static MissionScript currentMission;
    public static int doneMissionMoney;

    [Range(1f, 3f)]
    public int missionType = 1;
    public int missionMoney;
    public int missionXp;
    /// <summary>
    /// Seconds to deliver. trailer indexes CarScript's trailers; dPointId is the depot the cargo
    /// goes to.
    /// </summary>
    public int missionTime;
    public int trailer;
    public int dPointId;

    [HideInInspector] public int currentTime;
    [HideInInspector] public int missionHealth;

    /// <summary>
    /// The running mission ends at its delivery depot; with none running, this depot offers its own.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player")
            return;

        if (MyGameManager.isMissionStart)
        {
            // Only the running mission's delivery depot completes it; any other depot is ignored
            // while a mission runs.
            if (MyGameManager.myGameManager.missions[currentMission.dPointId] == this)
                currentMission.DoneMission();
        }
        else
        {
            currentMission = this;
            GameMenu.SetMType(missionType);
            GameMenu.ShowPanel("MissionPanel");
        }
    }

    public void TakeMission()
    {
        StartMission(missionTime, 100);
    }

    public void StartMission(int time, int health)
    {
        MyGameManager.isMissionStart = true;
        CarScript.ShowTrailer(trailer);
        currentTime = time;
        missionHealth = health;
        GameMenu.SetMissionHealth(missionHealth);
        StartCoroutine("MissionTimer");
    }

    public void NoTakeMission()
    {
        MyGameManager.isMissionStart = false;
    }

    public void AddDamage(int d)
    {
        // Health stops at 0: at 100, a hit of 130 leaves 0 and fails the mission.
        missionHealth = System.Math.Max(0, missionHealth - d);
        GameMenu.SetMissionHealth(missionHealth);

        if (missionHealth == 0)
            FailMission();
    }

    IEnumerator MissionTimer()
    {
        // 120 shows 120 down to 1, then fails 120 seconds after the start; a mission started with
        // 0 or less fails within StartMission itself.
        while (currentTime > 0)
        {
            GameMenu.SetTimer(currentTime);
            yield return new WaitForSeconds(1f);
            currentTime--;
        }
        GameMenu.SetTimer(0);
        FailMission();
    }

    void DoneMission()
    {
        EndMission();

        int[] player = GameSaver.LoadPlayer();
        // Money and xp grow by the reward; the third value, the truck index, is kept.
        GameSaver.SavePlayer(player[0] + missionMoney, player[1] + missionXp, player[2]);
        GameMenu.SetMoney(player[0] + missionMoney);

        doneMissionMoney = missionMoney;
        GameMenu.SetDMoney(missionMoney);
        GameMenu.PauseGame(true);
        GameMenu.ShowPanel("DoneMissionPanel");
    }

    void FailMission()
    {
        CancelMission();
        GameMenu.ShowPanel("FMissionPanel");
    }

    /// <summary>
    /// The failure without its panel: the reward is lost and the game pauses.
    /// </summary>
    public void CancelMission()
    {
        EndMission();
        GameMenu.SetFMoney(missionMoney);
        GameMenu.PauseGame(true);
    }

    void EndMission()
    {
        StopCoroutine("MissionTimer");
        MyGameManager.isMissionStart = false;
        CarScript.HideTrailer();
    }
}

/*
 * Charges money when the player truck or its trailer hits something while the speed is above 3,
 * skipping objects tagged NoDamage and contacts on colliders tagged Wheel. Speed is read from
 * RCCCarControllerV2 and cut down to an int. Player hits cost speed*damagePerKM, and trailer hits
 * cost the same and also add speed*damageTrailerPerKM to the current mission's damage. A flag
 * blocks new charges for 0.5 s after each hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageScript : MonoBehaviour
{
    int speed;

    bool startPlayerDamage, startTrailerDamage;

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "NoDamage")
        {

            // Truncation means 3.9 becomes 3, which causes no damage.
            speed = (int)FindObjectOfType<RCCCarControllerV2>().speed;

            if (speed > 3)
            {
                // Any object not tagged Player is treated as the trailer.
                if (this.gameObject.tag == "Player")
                {

                    foreach (ContactPoint contact in collision.contacts)
                    {
                        if (contact.thisCollider.tag != "Wheel")
                            if (!startPlayerDamage)
                            {
                                // The coroutine sets its flag before its first yield, so the other
                                // contacts in this loop do not start it again.
                                StartCoroutine("StartPlayerDamage");
                            }
                    }
                }
                else
                {

                    foreach (ContactPoint contact in collision.contacts)
                    {
                        if (contact.thisCollider.tag != "Wheel")
                            if (!startTrailerDamage)
                            {
                                StartCoroutine("StartTrailerDamage");
                            }
                    }
                }
            }
        }
    }

    IEnumerator StartPlayerDamage()
    {
        startPlayerDamage = true;
        // At speed 20 with damagePerKM 5, this subtracts 100 money.
        MyGameManager.AddMoney((int)(-speed * MyGameManager.myGameManager.damagePerKM));
        yield return new WaitForSeconds(0.5f);
        startPlayerDamage = false;

    }

    IEnumerator StartTrailerDamage()
    {
        startTrailerDamage = true;
        MyGameManager.AddMoney((int)(-speed * MyGameManager.myGameManager.damagePerKM));
        MissionScript.currentMission.AddDamage((int)(speed * MyGameManager.myGameManager.damageTrailerPerKM));
        yield return new WaitForSeconds(0.5f);
        startTrailerDamage = false;
    }
}

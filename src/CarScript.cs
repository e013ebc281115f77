/*
 * Sets up the truck's trailer hitch and attaches or removes trailer prefabs on it, adding a torque
 * bonus to the engine while a trailer is attached. The static field carScript points at the last
 * CarScript to run Awake, so the static ShowTrailer and HideTrailer need Awake to have run first.
 * Each of them also asks CameraManager to fix the camera distance. The script also pauses the game
 * at the car shop trigger and can freeze the truck's position briefly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; with several CarScripts, the static trailer methods act on whichever woke
    /// last.
    /// </summary>
    static CarScript carScript;
    public GameObject trailerJoinObject;
    GameObject cTrailer;
    public List<GameObject> trailers;
    public List<Vector3> trailerPosition;
    public float forceWithProcepPlus;
    public bool addSphereCollider = true;

    public void Awake()
    {
        carScript = this;

        // Truck mass = 1000
        gameObject.GetComponent<Rigidbody>().mass = 1000f;

        // The hitch mesh is hidden, and the joint's swing is limited to 10 degrees either way
        // about X and to 10 degrees about Z.
        ConfigurableJoint trailerJoint = trailerJoinObject.GetComponent<ConfigurableJoint>();

        trailerJoinObject.GetComponent<MeshRenderer>().enabled = false;
        trailerJoint.lowAngularXLimit = new SoftJointLimit { limit = -10f };
        trailerJoint.highAngularXLimit = new SoftJointLimit { limit = 10f };
        trailerJoint.angularZLimit = new SoftJointLimit { limit = 10f };
    }

    public void Start()
    {
        FindObjectOfType<RCCCarCamera>().MyStart();
    }

    public static void HideTrailer()
    {
        // Unity's bool check on a GameObject is false for null and for destroyed objects, so
        // Destroy is skipped when no trailer is attached.
        if (carScript.cTrailer)
            Destroy(carScript.cTrailer);

        carScript.trailerJoinObject.SetActive(false);
        // Takes back the torque bonus that ShowTrailer adds.
        FindObjectOfType<RCCCarControllerV2>().engineTorque -= carScript.forceWithProcepPlus;
        FindObjectOfType<CameraManager>().FixCameraDistance();
    }

    public static void ShowTrailer(int i)
    {
        carScript.trailerJoinObject.SetActive(true);
        // i indexes both trailers and trailerPosition, so the two lists must match in order.
        carScript.cTrailer = Instantiate(carScript.trailers[i]);
        carScript.cTrailer.transform.parent = carScript.trailerJoinObject.transform;
        carScript.cTrailer.transform.localPosition = carScript.trailerPosition[i];
        // Euler of zero is the identity rotation, which lines the trailer up with the hitch.
        carScript.cTrailer.transform.localRotation = Quaternion.Euler(Vector3.zero);
        carScript.cTrailer.SetActive(true);

        FindObjectOfType<RCCCarControllerV2>().engineTorque += carScript.forceWithProcepPlus;
        FindObjectOfType<CameraManager>().FixCameraDistance();
    }

    /// <summary>
    /// The car shop point pauses the game and asks whether to go to the shop.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarShop")
        {
            GameMenu.PauseGame(true);
            GameMenu.ShowPanel("CarShopPanel");
        }
    }

    public void StopTruck()
    {
        // Started by name, so it can also be stopped by name.
        StartCoroutine("StartStopTruck");
    }

    IEnumerator StartStopTruck()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
        yield return new WaitForSeconds(0.5f);
        // None clears every constraint, including any rotation constraints set on the Rigidbody
        // before.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
}

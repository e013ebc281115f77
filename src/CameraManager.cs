using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public float distance = 8f;
    public float trailerDistance = 14f;

    /// <summary>
    /// The camera stands further back while a trailer hangs on the truck's joint.
    /// </summary>
    public void FixCameraDistance()
    {
        if (FindObjectOfType<CarScript>().trailerJoinObject.activeSelf)
            FindObjectOfType<RCCCarCamera>().distance = trailerDistance;
        else
            FindObjectOfType<RCCCarCamera>().distance = distance;
    }
}

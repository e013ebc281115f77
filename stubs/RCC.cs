// Stand-in for the car-controller asset (the RCC classes): their fields and calls, no driving physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float speed;
    public float engineTorque;
}

public class RCCCarCamera : MonoBehaviour
{
    public float distance;
    public bool isStarted;
    public void MyStart() => isStarted = true;
}

public class RCCMobileButtons : MonoBehaviour
{
    public bool wheelShown = true;
    public void HideWheel() => wheelShown = false;
    public void ShowWheel() => wheelShown = true;
}

/*
 * Fixes the map camera at a set position and orthographic size and enlarges the object named
 * mapPlayer once at start.
 */
using UnityEngine;

public class MapCameraScript : MonoBehaviour 
{
	public void Start () 
	{
        gameObject.GetComponent<Camera>().orthographicSize = 1035;
        GameObject.Find("mapPlayer").transform.localScale=new Vector3(150, 150, 150);
	}

	private void Update () 
	{
        // The position is reassigned every frame, overriding any other movement.
        gameObject.transform.position = new Vector3(990, 50, 990);
	}
}

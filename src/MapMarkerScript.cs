/*
 * Re-parents a map marker once, the first time it is enabled, under a new holder so it faces
 * straight down and keeps a set size on the map.
 */
using UnityEngine;

public class MapMarkerScript : MonoBehaviour 
{
	public enum MyEnum
	{
		Mission,
		Destination,
		CarShop
	}
	public MyEnum markerType;
	private bool fixedMap;
	public float x = 50;

	private void OnEnable ()
	{
		if (!fixedMap){
			FixMap ();
		}
	}

	/// <summary>
	/// Creates a holder at the marker's world pose under the marker's old parent, sets the marker's
	/// local position, then turns the holder 90° about X.
	/// </summary>
	private void FixMap(){
		GameObject holder = new GameObject ();
		holder.transform.position = transform.position;
		holder.transform.rotation = transform.rotation;
		holder.transform.parent = gameObject.transform.parent;
		gameObject.transform.parent = holder.transform;
		gameObject.transform.localPosition = new Vector3 (0, 18.5f, 0);
		holder.transform.rotation = Quaternion.Euler (90, 0, 0);
		// Dividing by the marker's own scale makes holder and marker together reach x, e.g. x 50
		// with marker scale 2 gives a holder scale of 25.
		x = x / gameObject.transform.localScale.x;
		holder.transform.localScale = new Vector3 (x, x, x);
		// This flag stops later enables from adding another holder and dividing x again.
		fixedMap = true;
	}
}

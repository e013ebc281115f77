/*
 * Shows a SuperSDK interstitial when the menu scene starts, depending on AdManager.displayStatus,
 * and calls the SDK exit on Escape.
 */
using UnityEngine;
using com.apptutti.ad;

public class MenuSceneAd : MonoBehaviour {

	public static bool isShow = false;
	
	void Start () {
		if(AdManager.displayStatus == 1 || AdManager.displayStatus == 2)
		{
			if(isShow)
			{
				SuperSDK.getInstance().instl(this.transform.name); 	
			}
			// Because isShow is static, this toggle carries over between scene loads, so statuses
			// 1 and 2 show an ad every second start, beginning with the second.
			isShow = !isShow;
		}
		else if(AdManager.displayStatus == 3)
		{
			if(isShow)
			{
				SuperSDK.getInstance().instl(this.transform.name); 
			}
			isShow = true;
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SuperSDK.getInstance().exit(); 
		}
	}
}

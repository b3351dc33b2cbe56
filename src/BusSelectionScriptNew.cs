/*
 * Unlocks all ten levels by saving ten as the unlocked-level count.
 */
using UnityEngine;

public class BusSelectionScriptNew : MonoBehaviour {

	public void UnLockEveryThing()
	{
		PlayerPrefs.SetInt("totalLevels" , 10);
	}
}

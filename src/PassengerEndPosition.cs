using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("passengers"))
		{
			
			// The passenger is deactivated so it is counted only once toward the three.
			ParkingPositionScript.PassengerCount++;
			other.gameObject.SetActive(false);
		}
		}
}

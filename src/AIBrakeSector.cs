/*
 * A trigger zone that slows AI cars: while a collider tagged AI stays inside, the AICarScript on
 * its root gets rear brake torque at or above minCarSpeed and released brakes below it, and its
 * isBreaking flag is set. Leaving the zone clears inSector, the brake torque and isBreaking.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIBrakeSector")]
public class AIBrakeSector : MonoBehaviour
{
	public float maxBreakTorque ;
	public float minCarSpeed ;

	void  OnTriggerStay ( Collider other  ){
		if(other.tag == "AI"){	
			float cspeed = other.transform.root.GetComponent<AICarScript>().currentSpeed;
			// Setting inSector keeps AICarScript.Move from writing torque, so this brake torque
			// holds while the car is fast.
			if(cspeed >= minCarSpeed){
				other.transform.root.GetComponent<AICarScript>().inSector=true;
				other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = maxBreakTorque;
				other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = maxBreakTorque;
			}else{
				other.transform.root.GetComponent<AICarScript>().inSector=false;
				other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = 0;
				other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = 0;
			}
			
			other.transform.root.GetComponent<AICarScript>().isBreaking = true;
		}
	}
		
	void  OnTriggerExit ( Collider other  ){
		if(other.tag == "AI"){
		other.transform.root.GetComponent<AICarScript>().inSector=false;
		other.transform.root.GetComponent<AICarScript>().wheelRR.brakeTorque = 0;
		other.transform.root.GetComponent<AICarScript>().wheelRL.brakeTorque = 0;
		other.transform.root.GetComponent<AICarScript>().isBreaking = false;
		}
	}

	public void  Main (){}
}

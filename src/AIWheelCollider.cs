/*
 * Makes a wheel mesh follow its WheelCollider each frame: it spins by rpm/60*360 degrees per
 * second, turns to the steer angle, and sits at the ground contact point raised by the radius, or
 * at full suspension drop when the ray down finds nothing.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIWheelCollider")]
public class AIWheelCoillider : MonoBehaviour
{
	public WheelCollider myWheelCollider;

	public virtual void  Start (){
	
	}

	public virtual void  Update (){
	transform.Rotate((myWheelCollider.rpm/60*360)*Time.deltaTime,0,0);
		
		float turning = myWheelCollider.steerAngle - transform.localEulerAngles.z;
		Vector3 wheelAngles = transform.localEulerAngles;
		wheelAngles.y = turning;
		transform.localEulerAngles = wheelAngles;
				
		RaycastHit hit = default(RaycastHit);
		Vector3 thisrim = default(Vector3);
		
		
		if(Physics.Raycast(myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance))
		{
			thisrim = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
		}
		
		else
		{ 
	
				thisrim = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
		}
	
		transform.position = thisrim;
	}

	public void  Main (){}
}

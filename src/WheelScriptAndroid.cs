/*
 * Turns shared inputs into the player's wheel forces each Update: rear wheels get maxTorque times
 * the static pedal direction vertical_dir (50 at 1), front wheels maxSteer times both steering
 * wheels' directions, summed and clamped to -1..1.
 */
using UnityEngine;

[System.Serializable]
public class WheelScriptAndroid : MonoBehaviour
{
	[System.NonSerialized]
	public static int vertical_dir;
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	public float maxTorque = 50;
	public float maxSteer = 15;

	public virtual void  Update (){
		float steer = Mathf.Clamp(SteeringWheel.HorizontalDir + SteeringWheelScript.HorizontalDir, -1, 1);
		wheelRL.motorTorque = maxTorque * vertical_dir;
		wheelRR.motorTorque = maxTorque * vertical_dir;
		wheelFL.steerAngle = maxSteer * steer;
		wheelFR.steerAngle = maxSteer * steer;
	}
}

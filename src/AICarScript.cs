/*
 * Drives an AI car around a waypoint loop. Start gathers pathGroup's transforms as waypoints. Each
 * frame GetSteer aims the front wheels at the current waypoint, moves on when within distFromPath
 * and wraps to the first. Move runs only with isControll set and after time counts down from 5.
 * AIBrakeSector writes inSector, isBreaking and rear brake torque, which Move and BreakingEffect
 * read.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AICarScript")]
public class AICarScript : MonoBehaviour
{
	public Vector3 centerOfMass;
	public Array path ;
	public Transform pathGroup;
	public float maxSteer = 15;
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	public int currentPathObj ;
	public float distFromPath = 20;
	public float maxTorque = 50;
	public float currentSpeed;
	public float topSpeed = 150;
	public float decellarationSpeed = 10;
	public Renderer breakingMesh;
	public Material idleBreakLight;
	public Material activeBreakLight;
	public bool isBreaking;
	public bool inSector = false;
	public bool isControll = false;
	public int[] gearRatio;
	public float time;

	public virtual void  Start (){
		time = 5;
		rigidbody.centerOfMass = centerOfMass;
		GetPath();
	}
	
	/// <summary>
	/// GetComponentsInChildren includes pathGroup's own transform, so it becomes the first
	/// waypoint, followed by the children in hierarchy order.
	/// </summary>
	public virtual void  GetPath (){
		Component[] pathTransforms = pathGroup.GetComponentsInChildren(typeof(Transform));
		path = new Array();

		foreach(Transform pathTransform in pathTransforms){
			this.path.Add(pathTransform);
		}
	}
	
	public virtual void  EngineSound (){
		int i = 0;
		if(gearRatio.Length == 0) return;
		// Stops at the first gear limit above the speed, or at the last entry; with limits 20, 40,
		// 60 and speed 30, i is 1, so pitch is (30-20)/(40-20)+1 = 1.5.
		for(i = 0; i < gearRatio.Length - 1; i++){
			if(gearRatio[i] > currentSpeed)
				break;
		}
		
		float minRatio = 0;
		float maxRatio = 0;
		
		if(i == 0){
			minRatio = 0;
		}else{
			minRatio = gearRatio[i-1];
		}
	
		maxRatio = gearRatio[i];

		
		float ratio = (currentSpeed - minRatio)/(maxRatio - minRatio) + 1;
		audio.pitch = ratio;
	}
	
	public virtual void  Update (){
		time-=Time.deltaTime;
		GetSteer();
		if(isControll)
		{
			if(time <= 0)
			{
		Move();
			}
		}
		BreakingEffect();
		EngineSound();
	}

	public virtual void  FixedUpdate (){
		
	}

	public virtual void  GetSteer (){
		Transform currentPoint = path[currentPathObj] as Transform;
		Vector3 RelativeWaypoint = transform.InverseTransformPoint(currentPoint.position);
		float newSteer = maxSteer * (RelativeWaypoint.x/RelativeWaypoint.magnitude);
		wheelFL.steerAngle = newSteer;
		wheelFR.steerAngle  =newSteer;
		
		if(RelativeWaypoint.magnitude <= distFromPath){
			currentPathObj++;
		}
		
		if(currentPathObj >= path.length)
			currentPathObj = 0;
	}
	
	public virtual void  Move (){
		
		// 2*22/7 is evaluated in integer arithmetic as 6 before the float radius joins, so speed
		// is 6 × radius × rpm × 60 / 1000; a radius of 0.5 at 500 rpm gives 90.
		currentSpeed = 2*22/7*wheelRL.radius*wheelRL.rpm*60/1000;
		currentSpeed = Mathf.Round(currentSpeed);
		if(currentSpeed <= topSpeed && inSector == false){
				wheelRL.motorTorque = maxTorque;
				wheelRR.motorTorque = maxTorque;
				wheelRL.brakeTorque = 0;
				wheelRR.brakeTorque = 0;
		}else if(inSector == false){
				wheelRL.motorTorque =0;
				wheelRR.motorTorque =0;
				wheelRL.brakeTorque = decellarationSpeed;
				wheelRR.brakeTorque = decellarationSpeed;		
		}
	}

	public virtual void  BreakingEffect (){
		
		if(isBreaking)breakingMesh.material = activeBreakLight ; else breakingMesh.material = idleBreakLight;
	}

	public void  Main (){}
}

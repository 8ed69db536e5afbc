/*
 * An on-screen steering wheel driven by one finger. A touch that begins inside the wheel grabs it,
 * dragging turns it within ±maximumAngle, and after release it returns toward zero at
 * wheelFreeSpeed degrees per second. The angle is drawn by rotating the GUI around the wheel
 * centre and published as HorizontalDir, the angle divided by 60.
 */
using UnityEngine;

[System.Serializable]
public class SteeringWheel : MonoBehaviour
{
	public float maximumAngle = 500.0f;
	float wheelSize = 256f;
	
	public Vector2 deltaPivot = Vector2.zero;
	public float wheelFreeSpeed = 200.0f;
	
	public Texture2D wheelTexture;
	
	float wheelAngle = 0;
	
	bool wheelBeingHeld = false;
	
	Rect wheelPosition;
	
	Vector2 wheelCenter;
	
	float wheelTempAngle = 0;

	[System.NonSerialized]
	public  static float HorizontalDir;
	
	int touchId = -1;
	
	public virtual void  Start (){
		wheelSize = Screen.height/3;
		wheelBeingHeld = false ;
		wheelPosition = new Rect(100, Screen.height-wheelSize-30, wheelSize, wheelSize) ;
		
		// wheelCenter is in touch coordinates, which count from the bottom, so its y is flipped
		// from the GUI rect.
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width*0.5f, Screen.height - wheelPosition.y - wheelPosition.height*0.5f);
		wheelAngle = 0;
	}
	
	public virtual float GetAngle (){
		//normalize the angle between -1 and 1
		return wheelAngle/maximumAngle;
	}

	public virtual void  OnGUI (){
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot (wheelAngle, wheelPosition.center + deltaPivot);
		GUI.DrawTexture(wheelPosition, wheelTexture);
		GUI.matrix = matrix ;
		
		
	}

	public virtual void  Update (){
		
		if(wheelBeingHeld){
			Vector2 touch = default(Vector2);
			
			foreach(Touch t in Input.touches){
				if(t.fingerId == touchId){
					touch = t.position;
					if(t.phase==TouchPhase.Ended || t.phase==TouchPhase.Canceled) wheelBeingHeld =false ;
				}
			}
			// Vector2.Angle is unsigned, 0 to 180 from straight up, so the side of the touch picks
			// the sign of the change; touches within 20 pixels of the centre are ignored.
			float mouseAngle = Vector2.Angle (Vector2.up, touch - wheelCenter);
			
			if(Vector2.Distance(touch, wheelCenter) > 20.0f)
			{
				if(touch.x > wheelCenter.x)	wheelAngle += mouseAngle - wheelTempAngle;
				else wheelAngle -= mouseAngle - wheelTempAngle;
			}
			
			if(wheelAngle > maximumAngle) wheelAngle = maximumAngle;
			else if(wheelAngle < -maximumAngle) wheelAngle = -maximumAngle;
			HorizontalDir = wheelAngle/60;
			wheelTempAngle = mouseAngle;
			
		}else {
			foreach(Touch t in Input.touches){
				if(t.phase == TouchPhase.Began){
					if(wheelPosition.Contains(new Vector2(t.position.x, Screen.height-t.position.y))){
						wheelBeingHeld  =true ;
						wheelTempAngle = Vector2.Angle(Vector2.up, t.position-wheelCenter); 
						touchId = t.fingerId;
					}
				}
			}
		
			if(Mathf.Approximately(0, wheelAngle)==false){
				float newStep = wheelFreeSpeed * Time.deltaTime;	
				// Snaps to zero instead of overshooting when the step is larger than the angle
				// left.
				if(Mathf.Abs(newStep) > Mathf.Abs(wheelAngle)) wheelAngle =0;
				else{
					if(wheelAngle > 0)wheelAngle -= newStep;
					else wheelAngle += newStep;
					
				}
				HorizontalDir = wheelAngle/60;	
			}
		}
	}

	public void  Main (){}
}

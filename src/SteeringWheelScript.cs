/*
 * A UI steering wheel: MouseDown and MouseUp gate whether a new touch may grab it. While it is
 * held, the tracked finger's angle from straight up, taken relative to the grab angle, rotates the
 * image when under 90 degrees and sets HorizontalDir to minus that offset over 90. When it is not
 * held, the wheel snaps upright and HorizontalDir is 0.
 */
using UnityEngine;

[System.Serializable]
public class SteeringWheelScript : MonoBehaviour {

	private int counter = 0;
	private bool isDown = false;
	private Vector2 wheelCenter;
	private float wheelAngle;
	private float wheelTempAngle;
	private Touch touch;
	private bool wheelBeingHeld;
	private Rect wheelRect;
	public RectTransform wheelImage;
	private Vector3[] wheelCorner = new Vector3[4];
	[System.NonSerialized]
	public  static float HorizontalDir;
	private int touchId;
	private Vector3[] wheelScreenPos = new Vector3[4];
	private int counterT = 0;
	private bool touchDown = false;
	
	public void  Start (){
		wheelCenter = transform.position;
		wheelAngle = 0;
		wheelRect = wheelImage.rect;
		wheelBeingHeld = false;
	}
	
	public void  Update (){
		if(wheelBeingHeld){
			Vector2 touch = default(Vector2);
			foreach(Touch t in Input.touches){
				if(t.fingerId == touchId){
					touch = t.position;
					if(t.phase==TouchPhase.Ended || t.phase==TouchPhase.Canceled) wheelBeingHeld =false ;
			float mouseAngle = Vector2.Angle (Vector2.up, touch - wheelCenter);

			if(touch.x > transform.position.x )
				mouseAngle *= -1;
			wheelImage.GetWorldCorners(wheelCorner);
			
			if(Mathf.Abs(mouseAngle-wheelTempAngle)< 90)
				transform.rotation = Quaternion.Euler(0, 0, mouseAngle-wheelTempAngle);
			Debug.Log(mouseAngle-wheelTempAngle);
			
			// From a grab at the top, dragging 45 degrees to the right gives an offset of -45 and
			// HorizontalDir 0.5, and dragging to the left gives -0.5.
			HorizontalDir = -1*(mouseAngle-wheelTempAngle)/90;
				}
			}
		}else {
			HorizontalDir = 0;
			transform.rotation = Quaternion.Euler(0, 0, 0);
			if(touchDown == true){
				foreach(Touch t in Input.touches){
					if(t.phase == TouchPhase.Began && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(t.fingerId)){
						wheelBeingHeld  =true ;
						touchId = t.fingerId;
						
						wheelTempAngle = Vector2.Angle(Vector2.up, t.position-wheelCenter); 
						if(t.position.x > transform.position.x )
							wheelTempAngle *= -1;
						
					}	
				}	
			}
		}



	}
	
	public  void  MouseDown (){
		touchDown = true;
	}
	
	public  void  MouseUp (){
		touchDown = false;
	}

	public void  Main (){}
}

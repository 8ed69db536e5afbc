/*
 * Draws up and down buttons and turns the first touch into WheelScriptAndroid.vertical_dir: 1 when
 * a touch begins on up_rect, -1 when it begins on down_rect, and 0 when it ends or when no touch
 * is present.
 */
using UnityEngine;

[System.Serializable]
public class ControlButton : MonoBehaviour
{
	public Texture up;		//upward texture
	public Texture down;	//downward texture
	
	Rect up_rect ;
	Rect down_rect;
	
	float size  = 0.3f;
	
	public virtual void  Start (){
		up_rect = new Rect(Screen.width/2 + up.width*2*size, Screen.height - up.height*2/3*size, up.width*size, up.height*size) ;
		down_rect = new Rect(Screen.width/2 - up.width*3*size, Screen.height - down.height*size, down.width*size, down.height*size) ;
		
		
	}

	public virtual void  Update (){
		
	}

	public virtual void  OnGUI (){
		
		GUI.DrawTexture(up_rect, up); 
		GUI.DrawTexture(down_rect, down); 
		
		
		if(Input.touchCount>0){
			
			Touch touch = Input.GetTouch(0);
			Debug.Log("DIR : "+WheelScriptAndroid.vertical_dir);
			
			switch (touch.phase)
			{
				//Detect touch
				case TouchPhase.Began:
					Vector2 pos = touch.position;
                    // Touch positions count from the bottom of the screen while GUI rects count
                    // from the top, so y is flipped before the hit test.
                    pos.y = Screen.height - pos.y;
					
					if(up_rect.Contains(pos)){
						WheelScriptAndroid.vertical_dir = 1;
					}else if(down_rect.Contains(pos)){
						WheelScriptAndroid.vertical_dir = -1;
					}
					break;
				//Detect released touch
				case TouchPhase.Ended:
							WheelScriptAndroid.vertical_dir = 0;
							
					break;
			}
			
		}
		
		if(Input.touchCount == 0){
			WheelScriptAndroid.vertical_dir = 0;
		}
		
	}

	public void  Main (){}
}

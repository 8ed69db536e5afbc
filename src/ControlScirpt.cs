/*
 * Button callbacks that set WheelScriptAndroid.vertical_dir to 1 for forward or -1 for backward on
 * press and back to 0 on release; Start resets it to 0.
 */
using UnityEngine;

[System.Serializable]
public class ControlScript : MonoBehaviour
{
	private bool isPress = false;

	public void  Start (){
		isPress = false;
		WheelScriptAndroid.vertical_dir = 0;
	}

	public void  Update (){
		
	}

	public virtual void  ForwardBegin (){
		if (!isPress) {
			WheelScriptAndroid.vertical_dir = 1;
		}
	}

	public virtual void  ForwardEnd (){
		isPress = false;
		WheelScriptAndroid.vertical_dir = 0;
	}

	public virtual void  BackwardBegin (){
		if (!isPress) {
			WheelScriptAndroid.vertical_dir = -1;
		}
	}

	public virtual void  BackwardEnd (){
		isPress = false;
		WheelScriptAndroid.vertical_dir = 0;
	}

	public void  Main (){}
}

/*
 * Adds the frame time to timer each frame and shows the raw seconds as a label using guiSkin.
 */
using UnityEngine;

[System.Serializable]
public class LapTimer : MonoBehaviour
{
	public GUISkin guiSkin;
	public float timer ;
	public float minute ;

	public virtual void  Start (){
	
	}

	public virtual void  Update (){
	 timer += Time.deltaTime;
	}

	public virtual void  OnGUI (){
		GUI.skin = guiSkin ;
		GUI.Label(new Rect(100, 110, 300, 50), "Time : " + timer);
	}

	public void  Main (){}
}

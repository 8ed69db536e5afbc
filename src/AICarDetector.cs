/*
 * Each frame, also in the editor, keeps thisRight and thisLeft from both being true, with
 * thisRight winning when both are set.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class AICarDetector : MonoBehaviour
{
	public bool thisRight ;
	public bool thisLeft ;
	public bool turnLeft ;
	public bool turnRight ;

	public virtual void  Update (){
	
		if(thisRight== true ){
			thisLeft = false;
			thisRight = true;
		}

		if(thisLeft == true){
			thisRight = false;
			thisLeft = true;
		}
		
		
	}

	void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "Car"){
		}
	}

	public void  Main (){}
}

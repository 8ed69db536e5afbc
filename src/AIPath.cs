/*
 * Draws the waypoint route in the scene view: each gizmo pass rebuilds path from this object and
 * its children, appends this object once more at the end, and joins consecutive entries with
 * rayColor lines, stopping before that appended last entry.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIPath")]
public class AIPath : MonoBehaviour
{
	public Array path = new Array() ;
	public Color rayColor = Color.white ;

	public virtual void  OnDrawGizmos (){
		Gizmos.color = rayColor ;
		path = new Array();
		Component[] pathTransforms = transform.GetComponentsInChildren(typeof(Transform));
		foreach(Transform pathObj in pathTransforms){
			this.path.Add(pathObj);
		}
		
		
		foreach(Transform pathObj in pathTransforms){
			if(pathObj == transform){
				this.path.Add(pathObj);
			}
		}
		
		
		for(int i = 0; i < path.length - 1; i++){
			Transform t1 =  path[i] as Transform;
			Vector3 pos1 = t1.position;
			if(i > 0){
				Transform t0 =  path[i-1] as Transform;
				Vector3 pos0 = t0.position;
				Gizmos.DrawLine(pos0,pos1);
			}
		}
	}

	public void  Main (){}
}

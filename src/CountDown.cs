/*
 * Counts countdownTime down, showing its whole seconds and then GO below one second; once it
 * reaches zero it clears the text and activates every object in obj.
 */
using UnityEngine;

[System.Serializable]
public class CountdownShowScript : MonoBehaviour
{
	public GameObject[] obj;

	public float countdownTime;
	public UnityEngine.UI.Text number;

	public void  Awake (){

	}

	public void  Update (){
		if(countdownTime <= 0){
			foreach (GameObject ob in obj)
			{
				ob.SetActive(true);

				number.text = "";
			}
		}else {
			countdownTime -= Time.deltaTime;
			number.text = ((int)countdownTime).ToString();
			
			if(countdownTime < 1){
				number.text = "GO";
			}
		}
	}
}

/*
 * On the first Player trigger entry, stops input and the timer, reads the run time from
 * TimerScript, and saves it under SaveString when it beats the stored best. It then shows both
 * times in the popup and destroys each HideObject. If ActiveAdmob is set, Update then counts
 * admobCountdownTime down and activates admob.
 */
using UnityEngine;

[System.Serializable]
public class FinishLineScript : MonoBehaviour
{
	public GameObject Timer;

	public GameObject FinishPopup;
	public UnityEngine.UI.Text PlayerTimeText;
	public UnityEngine.UI.Text HighTimeText;
	public TimerScript ts;

	private bool isEnter;

	public GameObject[] HideObject;

	public string SaveString;

	public float admobCountdownTime;

	public bool ActiveAdmob;

	public GameObject admob;

	public void  Start (){
		isEnter = false;
	}

	public void  Update (){
		if(ActiveAdmob && isEnter){
			if(admobCountdownTime > 0){
				admobCountdownTime = admobCountdownTime - Time.deltaTime;
			}else{
				ActiveAdmob = false;
				admob.SetActive(true);
			}
		}
	}

	public void  OnTriggerEnter (Collider other){
		if(other.tag == "Player" && isEnter == false){
			WheelScriptAndroid.vertical_dir = 0;
			isEnter = true;
			Timer.SendMessage("StopTimer");
			
			// With no stored best, 100000 is used, so any run under 1000 seconds sets the record.
			int highTime = PlayerPrefs.GetInt(SaveString, 100000);
			
			PlayerTimeText.text = ts.GetTimeString();
			
			string[] player_result = PlayerTimeText.text.Split(':');
			int player_first = int.Parse(player_result[0]);
			int player_second = int.Parse(player_result[1]);
			int player_third = int.Parse(player_result[2]);
			// Times are kept in hundredths: 01:23:45 gives (1*60+23)*100+45 = 8345.
			int playerTime = ( (player_first * 60) + player_second)*100 + player_third;
			
			if(highTime > playerTime ){
				PlayerPrefs.SetInt (SaveString, playerTime);
				highTime = playerTime;
			}
			
			string timeString = null;
			
			// Reverses that encoding: 8345 gives 8345/100/60 = 1 minute, 83-60 = 23 seconds and 45
			// hundredths.
			int hightTime_first = highTime/100/60;
			int highTime_second = highTime/100 - (hightTime_first*60);
			int highTime_third = highTime%100;
			
			Debug.Log(hightTime_first + " " + highTime_second + " "  + highTime_third);
			
			if(hightTime_first < 10){
				timeString = "0" + hightTime_first;
			}else{
				timeString = hightTime_first.ToString();
			}
			
			if(highTime_second < 10){
				timeString = (timeString+(":0"+highTime_second));
			}else{
				timeString = (timeString+(":"+highTime_second));
			}
			
			if(highTime_third < 10){
				timeString = (timeString+(":0"+highTime_third));
			}else{
				timeString = (timeString+(":"+highTime_third));
			}
			
			HighTimeText.text = timeString;
			
			FinishPopup.SetActive(true);
			
			Debug.Log(HideObject.Length+" d ddddddddddddddddddd");
			
			foreach(GameObject go in HideObject){
				Destroy(go);
			}

		}
	}
}

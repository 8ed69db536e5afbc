/*
 * Counts like LapTimer until StopTimer, then holds timer still; GetTimeString formats it.
 */
using UnityEngine;

[System.Serializable]
public class TimerScript : LapTimer
{
	private bool isStop = false;

	public override void  Update (){
		if(!isStop)
			base.Update();
	}

	public virtual void  StopTimer (){
		isStop = true;
	}

	//minutes, seconds and hundredths, as "mm:ss:cc"
	public virtual string GetTimeString (){
		// 61.5 s gives 6150 hundredths: 01 minutes, 01 seconds, 50 hundredths.
		int time = (int)(timer*100);
		return (time/6000).ToString("00") + ":" + (time/100%60).ToString("00") + ":" + (time%100).ToString("00");
	}
}

/*
 * Shows one event's image, name and a countdown to its end time, refreshed once a second starting
 * one second after Start. Events marked isAlways, or already past their end time, hide the
 * countdown.
 */
using UnityEngine;
using PrivetorUtilities;

public class EventCenterIcon: MonoBehaviour {
	public OTA_UITexture tex;
	public UILabel eventName;
	public UILabel countDownLbl;
	public GameObject countDownObj;

	private long endTime;
	private bool isAlways;

 	// Use this for initialization
	void Start () {
		InvokeRepeating("UpdateTime", 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SetContent(EventItemInfo e)
	{
		tex.SetEventCenterIcon(e.img1);

		Utils.SetLabel(eventName, e.name) ;
		
		endTime = e.endTime;
		isAlways = e.isAlways;
		UpdateTime();
	}
	private void UpdateTime(){

		long time = endTime - Utils.getUnixTime_UTC_NOW();
		if (time < 0 || isAlways)
		{
			Utils.SetLabel(countDownLbl, null) ;
			countDownObj.SetActive(false);
			return;
		}
		
		countDownObj.SetActive(true);

		string cdDay = (time/ (24 * 3600))+DataStr.getString("arena.listitem.downcount.day");
		
		string cdHour = _getFormatString(time/ 3600 % 24);
		string cdMin = _getFormatString(time/ 60 % 60);
		string cdSec = _getFormatString(time % 60);

		// More than one whole day shows only the day count, e.g. 200000 seconds gives "2" plus the
		// day text; 3725 seconds gives "01:02:05".
		if(time/ (24 * 3600)>1){
			Utils.SetLabel(countDownLbl, cdDay);
		}else{
			Utils.SetLabel(countDownLbl, cdHour+":"+cdMin+":"+cdSec);
		}
		// Turns the label red once under one hour remains.
		if(time / 3600 % 24<1 && time/ (24 * 3600)<1){
			countDownLbl.color = new Color(1,0,0);
		}

	}
	private string _getFormatString(long t)
	{
		// Pads single digits, so 5 becomes "05".
		return t < 10 ? "0"+t.ToString() : t.ToString();
	}
}

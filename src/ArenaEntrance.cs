/*
 * Shows one arena in a lobby list with its name, time left and player count, and reports clicks
 * through itemClickHandler. SetContent fills the labels and schedules doExpire for when the
 * countdown runs out. doExpire marks the arena expired and notifies the lobby.
 */
using PrivetorUtilities;
using PureMVC.Interfaces;
using System;
using UnityEngine;

public class ArenaEntrance : MonoBehaviour
{
	public UILabel lb_name;
	public UILabel lb_downcount;
	public UILabel lb_playerCount;
	public UISprite sp_array;

    public SmallArenaVO data;

    public event EventHandler<SimpleEventArgs> itemClickHandler;

    private void OnClick()
    {
        if(itemClickHandler != null)
        {
            itemClickHandler(this, null);
        }
    }

    public void MarkAsSelected(bool flag)
    {
        sp_array.gameObject.SetActive(flag);
    }

    public void doExpire()
    {
        data.arenaStatus = 2;
        data.downCount = 0;
        ApplicationFacade.Instance.SendNotification("pvp_lobby_entrance_expire_update");
    }
    
    public void SetContent(SmallArenaVO vo)
    {
        data = vo;

        PrivetorUtilities.Utils.SetLabel(lb_name, vo.name);
        
        int downCount = vo.downCount;
		// Adding 59 rounds the seconds up to the next minute before splitting them into days,
		// hours and minutes; e.g. 90 seconds becomes 149, shown as 0 days 00:02.
		string days = (downCount + 59) / (3600 * 24) + DataStr.getString("arena.listitem.downcount.day");
        string hours = _getFormatString((downCount + 59) / 3600 % 24);
        string minutes = _getFormatString((downCount + 59) / 60 % 60);

        PrivetorUtilities.Utils.SetLabel(lb_downcount, days+" "+hours + ":" + minutes);
        PrivetorUtilities.Utils.SetLabel(lb_playerCount, vo.playerCount);

        if (downCount != 0)
        {
            // downCount is used as seconds here. A value of zero schedules nothing.
            Invoke("doExpire", downCount);
        } 
    }

    private void OnDestory()
    {
        CancelInvoke("doExpire");
    }

    private string _getFormatString(int t)
    {
        if (t < 10)
            return "0" + t;
        else
            return "" + t;
    }
}

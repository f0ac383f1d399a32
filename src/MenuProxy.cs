/*
 * Loads menu definitions from JSON text assets under Resources/Menu and caches them by file name.
 * A missing or unreadable file yields an empty MenuVO, which is also cached, so the load is not
 * tried again.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

/**
 * 游戏内所有的菜单数据管理
 */
public class MenuProxy : PureMVC.Patterns.Proxy
{
	public new const string NAME = "MenuProxy";
	
	Dictionary<string,object> allMenus = new Dictionary<string, object>();

	public MenuProxy()
		: base( MenuProxy.NAME )
	{
	}
	
	public MenuVO GetMenu(string fileName)
	{
		if ( allMenus.ContainsKey(fileName) )
		{
			return allMenus[fileName] as MenuVO;
		}
		MenuVO vo = GetVOFromFile(fileName);
		if ( vo == null )
		{
			vo = new MenuVO();
		}
		allMenus[fileName] = vo;
		return vo;
	}
	
	MenuVO GetVOFromFile(string fileName)
	{
		try 
		{
			TextAsset t = Resources.Load("Menu/"+fileName, typeof(TextAsset)) as TextAsset;
			if ( t == null ) 
			{
				HDebug.Log ("fuck, I can not get the testAssets: "+fileName);
				return null;
			}
			// Note for JsonFx handling: public name on fields, empty constructor and default values.
			MenuVO vo = JsonReader.Deserialize<MenuVO>(t.text);
			return vo;
		}
		catch (System.Exception e) 
		{
			HDebug.Log(e);
			return null;
		}
	}
}

using System.Reflection;
using PureMVC.Patterns;

/// <summary>
/// Holds the signed-in player's data. Data that brings a level-up, or a higher VIP level, records
/// it: LevelUpEventProcess shows the level-up once; VIPLevelUpEventProcess shows the VIP one until
/// VIPLevelUpOK marks it seen.
/// </summary>
public class PlayerInfoProxy : Proxy
{
	public new const string NAME = "PlayerInfoProxy";

	private PlayerInfo _data;
	private bool levelUpPending;
	private bool vipLevelUpPending;

	public PlayerInfoProxy()
		: base(NAME)
	{
	}

	public static PlayerInfoProxy Instance()
	{
		return ApplicationFacade.Instance.RetrieveProxy(NAME) as PlayerInfoProxy;
	}

	public static PlayerInfo GetPlayerInfo()
	{
		PlayerInfoProxy proxy = Instance();
		return proxy != null ? proxy.data : null;
	}

	public PlayerInfo data
	{
		get { return _data; }
		set
		{
			if (_data != null && value != null && value.VIPLV > _data.VIPLV)
			{
				vipLevelUpPending = true;
			}
			levelUpPending = value != null && value.levelup != null;
			_data = value;
		}
	}

	/// <summary>
	/// A cost type's stock: an "item:&lt;itemId&gt;" counts the items held, any other name the PlayerInfo
	/// field of that name in any case ("gems", "friendpoint").
	/// </summary>
	public int GetResourceByName(string name)
	{
		if (name.StartsWith("item:"))
		{
			return (Facade.RetrieveProxy("ItemProxy") as ItemProxy).GetItemCount(int.Parse(name.Substring(5)));
		}
		FieldInfo field = typeof(PlayerInfo).GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		return (_data != null && field != null && field.FieldType == typeof(int)) ? (int)field.GetValue(_data) : 0;
	}

	public void LevelUpEventProcess()
	{
		if (levelUpPending)
		{
			levelUpPending = false;
			SendNotification("module_level_up_anim", _data);
		}
	}

	public void VIPLevelUpEventProcess()
	{
		if (vipLevelUpPending)
		{
			SendNotification("module_vip_level_up_anim");
		}
	}

	public void VIPLevelUpOK()
	{
		vipLevelUpPending = false;
	}
}

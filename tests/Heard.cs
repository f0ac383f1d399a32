using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>Keeps the notifications of the given names, so a test can read what they carry.</summary>
class Heard : Mediator
{
	readonly string[] names;
	public readonly List<INotification> Got = new List<INotification>();

	public Heard(params string[] names) : base("Heard" + Guid.NewGuid())
	{
		this.names = names;
		ApplicationFacade.Instance.RegisterMediator(this);
	}

	public override IList<string> ListNotificationInterests()
	{
		return names;
	}

	public override void HandleNotification(INotification notification)
	{
		Got.Add(notification);
	}

	public BaseVO Last(string name)
	{
		INotification n = Got.LastOrDefault(x => x.Name == name);
		return n == null ? null : n.Body as BaseVO;
	}
}

using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// A mediator of one screen on the module stack. Push and Pop go through the stack commands; the
/// stack's "moduleStackShow"/"moduleStackHide" for GetModuleName() show and hide the screen.
/// A screen pushed with a bottom is shown over the one beneath it instead of replacing it.
/// </summary>
public class ModuleMediator : Mediator
{
	public bool isActive;
	protected bool withBottom;

	public ModuleMediator(string mediatorName, object viewComponent)
		: base(mediatorName, viewComponent)
	{
	}

	public virtual string GetModuleName()
	{
		return null;
	}

	public virtual void OnModuleSwitchedIn()
	{
	}

	public virtual void OnModuleSwitchedOut()
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		return new List<string> { "moduleStackShow", "moduleStackHide" };
	}

	public override void HandleNotification(INotification notification)
	{
		string module = GetModuleName();
		if (module == null || notification.Body as string != module)
		{
			return;
		}
		Component view = ViewComponent as Component;
		if (notification.Name == "moduleStackShow")
		{
			isActive = true;
			if (withBottom && view != null)
			{
				view.gameObject.SetActive(true);
				SendNotification("moduleSwitched", module);
			}
			else
			{
				MainContainer._instance.showPanel(module);
			}
			OnModuleSwitchedIn();
		}
		else if (notification.Name == "moduleStackHide")
		{
			isActive = false;
			if (view != null)
			{
				view.gameObject.SetActive(false);
			}
			OnModuleSwitchedOut();
		}
	}

	public void Push(bool useBottom = false, bool needBottom = false)
	{
		withBottom = useBottom;
		SendNotification("pushModuleStack", new string[] { GetModuleName(), useBottom.ToString(), needBottom.ToString() });
	}

	public void Pop(bool showNext = true)
	{
		SendNotification("popModuleStack", showNext);
	}

	public void Pop(HashSet<string> ignores, bool showNext)
	{
		ModulePopVO vo = new ModulePopVO { showNext = showNext };
		if (ignores != null)
		{
			vo.ignores = ignores;
		}
		SendNotification("popModuleStackIgnore", vo);
	}
}

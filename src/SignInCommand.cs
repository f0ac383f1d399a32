/*
 * Starts sign-in by calling ApplicationProxy.signIn. The body is read as a string dictionary but
 * is not passed on.
 */
using MiniJSON;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class SignInCommand : SimpleCommand
{
	public SignInCommand()
	{
	}

	public override void Execute(INotification notification)
	{
        // The cast result is not used, so any body type is accepted.
        Dictionary<string, string> dictionary = notification.Body as Dictionary<string, string>;
        ApplicationProxy applicationProxy = Facade.RetrieveProxy("ApplicationProxy") as ApplicationProxy;
		applicationProxy.signIn();
	}
}

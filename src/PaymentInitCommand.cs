/*
 * Does nothing: Execute has an empty body, so the notification bound to this command triggers no
 * work.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class PaymentInitCommand : SimpleCommand
{
	public PaymentInitCommand()
	{
	}

	public override void Execute(INotification notification)
	{
	}
}

// PureMVC stand-in: the controller, which makes and runs the command registered for a notification name.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	public class Controller
	{
		protected readonly View m_view;
		protected readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();

		/// <summary>
		/// Here the view is passed in; PureMVC's Controller is a singleton that takes View's own
		/// instance itself.
		/// </summary>
		public Controller(View view)
		{
			m_view = view;
		}

		public void ExecuteCommand(INotification notification)
		{
			Type commandType;
			if (!m_commandMap.TryGetValue(notification.Name, out commandType))
			{
				return;
			}
			ICommand command = (ICommand)Activator.CreateInstance(commandType);
			command.Execute(notification);
		}

		public void RegisterCommand(string notificationName, Type commandType)
		{
			if (!m_commandMap.ContainsKey(notificationName))
			{
				m_view.RegisterObserver(notificationName, new Observer(ExecuteCommand, this));
			}
			m_commandMap[notificationName] = commandType;
		}

		public bool HasCommand(string notificationName)
		{
			return m_commandMap.ContainsKey(notificationName);
		}

		public void RemoveCommand(string notificationName)
		{
			if (m_commandMap.Remove(notificationName))
			{
				m_view.RemoveObserver(notificationName, this);
			}
		}
	}
}

// PureMVC stand-in: a command that runs its sub-commands in the order they were added.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class MacroCommand : Notifier, ICommand
	{
		private readonly List<Type> m_subCommands = new List<Type>();

		public MacroCommand()
		{
			InitializeMacroCommand();
		}

		protected virtual void InitializeMacroCommand()
		{
		}

		protected void AddSubCommand(Type commandType)
		{
			m_subCommands.Add(commandType);
		}

		public void Execute(INotification notification)
		{
			while (m_subCommands.Count > 0)
			{
				// A type that is not an ICommand throws in this stub; PureMVC skips it.
				Type commandType = m_subCommands[0];
				m_subCommands.RemoveAt(0);
				((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
			}
		}
	}
}

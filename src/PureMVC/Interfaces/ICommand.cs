/*
 * PureMVC command contract: Execute runs with the notification that triggered it.
 */
#region

using PureMVC.Interfaces;

#endregion

namespace PureMVC.Interfaces {
	public interface ICommand {
		#region Methods

		void Execute(INotification notification);

		#endregion
	}
}

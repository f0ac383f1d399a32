// PureMVC stand-in: an observer, a method and its owner that are called with a notification.
using System;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Observer : IObserver
	{
		private readonly Action<INotification> m_notifyMethod;

		public Observer(Action<INotification> notifyMethod, object notifyContext)
		{
			m_notifyMethod = notifyMethod;
			NotifyContext = notifyContext;
		}

		public object NotifyContext { get; private set; }

		public void NotifyObserver(INotification notification)
		{
			m_notifyMethod(notification);
		}

		public bool CompareNotifyContext(object obj)
		{
			return ReferenceEquals(NotifyContext, obj);
		}
	}
}

// PureMVC stand-in: the view, which keeps the mediators by name and the observers by notification name.
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	public class View
	{
		/// <summary>
		/// No lock here, unlike PureMVC, which guards these maps for concurrent use.
		/// </summary>
		protected readonly Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();
		protected readonly Dictionary<string, List<IObserver>> m_observerMap = new Dictionary<string, List<IObserver>>();

		public void RegisterObserver(string notificationName, IObserver observer)
		{
			List<IObserver> observers;
			if (!m_observerMap.TryGetValue(notificationName, out observers))
			{
				observers = new List<IObserver>();
				m_observerMap[notificationName] = observers;
			}
			observers.Add(observer);
		}

		public void RemoveObserver(string notificationName, object notifyContext)
		{
			List<IObserver> observers;
			if (!m_observerMap.TryGetValue(notificationName, out observers))
			{
				return;
			}
			int i = observers.FindIndex(o => o.CompareNotifyContext(notifyContext));
			if (i >= 0)
			{
				observers.RemoveAt(i);
			}
			if (observers.Count == 0)
			{
				m_observerMap.Remove(notificationName);
			}
		}

		public void NotifyObservers(INotification notification)
		{
			List<IObserver> observers;
			if (!m_observerMap.TryGetValue(notification.Name, out observers))
			{
				return;
			}
			foreach (IObserver observer in observers.ToArray())
			{
				observer.NotifyObserver(notification);
			}
		}

		public void RegisterMediator(IMediator mediator)
		{
			if (m_mediatorMap.ContainsKey(mediator.MediatorName))
			{
				return;
			}
			m_mediatorMap[mediator.MediatorName] = mediator;
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null)
			{
				foreach (string name in interests)
				{
					RegisterObserver(name, new Observer(mediator.HandleNotification, mediator));
				}
			}
			mediator.OnRegister();
		}

		public IMediator RetrieveMediator(string mediatorName)
		{
			IMediator mediator;
			return m_mediatorMap.TryGetValue(mediatorName, out mediator) ? mediator : null;
		}

		public bool HasMediator(string mediatorName)
		{
			return m_mediatorMap.ContainsKey(mediatorName);
		}

		/// <summary>Removes every mediator as RemoveMediator removes one, each told by OnRemove.</summary>
		public void RemoveMediators()
		{
			foreach (string name in new List<string>(m_mediatorMap.Keys))
			{
				RemoveMediator(name);
			}
		}

		public IMediator RemoveMediator(string mediatorName)
		{
			IMediator mediator;
			if (!m_mediatorMap.TryGetValue(mediatorName, out mediator))
			{
				return null;
			}
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null)
			{
				foreach (string name in interests)
				{
					RemoveObserver(name, mediator);
				}
			}
			m_mediatorMap.Remove(mediatorName);
			mediator.OnRemove();
			return mediator;
		}
	}
}

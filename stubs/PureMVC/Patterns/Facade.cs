// PureMVC stand-in: the facade, which fronts the model, the view and the controller.
using System;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Facade : IFacade
	{
		protected static IFacade m_instance;
		protected Model m_model;
		protected View m_view;
		protected Controller m_controller;

		protected Facade()
		{
			m_instance = this;
			InitializeFacade();
		}

		public static IFacade Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new Facade();
				}
				return m_instance;
			}
		}

		/// <summary>Sets up a new model, view and controller; a facade set up again first removes the mediators it held.</summary>
		protected virtual void InitializeFacade()
		{
			if (m_view != null)
			{
				m_view.RemoveMediators();
			}
			// Unlike PureMVC, whose facade takes the one shared Model, View and Controller, this
			// stub builds new ones at each setup, so proxies, commands and observers held before
			// are not kept.
			m_model = new Model();
			m_view = new View();
			m_controller = new Controller(m_view);
		}

		public void RegisterProxy(IProxy proxy)
		{
			m_model.RegisterProxy(proxy);
		}

		public IProxy RetrieveProxy(string proxyName)
		{
			return m_model.RetrieveProxy(proxyName);
		}

		public IProxy RemoveProxy(string proxyName)
		{
			return m_model.RemoveProxy(proxyName);
		}

		public bool HasProxy(string proxyName)
		{
			return m_model.HasProxy(proxyName);
		}

		public void RegisterCommand(string notificationName, Type commandType)
		{
			m_controller.RegisterCommand(notificationName, commandType);
		}

		public void RemoveCommand(string notificationName)
		{
			m_controller.RemoveCommand(notificationName);
		}

		public bool HasCommand(string notificationName)
		{
			return m_controller.HasCommand(notificationName);
		}

		public void RegisterMediator(IMediator mediator)
		{
			m_view.RegisterMediator(mediator);
		}

		public IMediator RetrieveMediator(string mediatorName)
		{
			return m_view.RetrieveMediator(mediatorName);
		}

		public IMediator RemoveMediator(string mediatorName)
		{
			return m_view.RemoveMediator(mediatorName);
		}

		public bool HasMediator(string mediatorName)
		{
			return m_view.HasMediator(mediatorName);
		}

		public void NotifyObservers(INotification notification)
		{
			m_view.NotifyObservers(notification);
		}

		public void SendNotification(string notificationName)
		{
			NotifyObservers(new Notification(notificationName));
		}

		public void SendNotification(string notificationName, object body)
		{
			NotifyObservers(new Notification(notificationName, body));
		}

		public void SendNotification(string notificationName, object body, string type)
		{
			NotifyObservers(new Notification(notificationName, body, type));
		}
	}
}

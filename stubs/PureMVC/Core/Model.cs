// PureMVC stand-in: the model, which keeps the proxies by name.
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
	public class Model
	{
		/// <summary>
		/// No lock here, unlike PureMVC, which guards this map for concurrent use.
		/// </summary>
		protected readonly Dictionary<string, IProxy> m_proxyMap = new Dictionary<string, IProxy>();

		public void RegisterProxy(IProxy proxy)
		{
			m_proxyMap[proxy.ProxyName] = proxy;
			proxy.OnRegister();
		}

		public IProxy RetrieveProxy(string proxyName)
		{
			IProxy proxy;
			return m_proxyMap.TryGetValue(proxyName, out proxy) ? proxy : null;
		}

		public bool HasProxy(string proxyName)
		{
			return m_proxyMap.ContainsKey(proxyName);
		}

		public IProxy RemoveProxy(string proxyName)
		{
			IProxy proxy;
			if (!m_proxyMap.TryGetValue(proxyName, out proxy))
			{
				return null;
			}
			m_proxyMap.Remove(proxyName);
			proxy.OnRemove();
			return proxy;
		}
	}
}

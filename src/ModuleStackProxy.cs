using System.Collections.Generic;
using PureMVC.Patterns;


/// <summary>
/// A class to manage the modules can be stacked up.
/// </summary>
public class ModuleStackProxy : Proxy
{
	public new const string NAME = "ModuleStackProxy";
	
	private Stack<string> moduleStack_ = new Stack<string>();
	private string cachedPopModule;

    private string withBottomModule;

	public ModuleStackProxy()
		: base ( ModuleStackProxy.NAME )
	{
	}

    public void PushModule(string module)
    {
		// Every push is logged.
		HDebug.Log ("PushModule( string module )PushModule( string module ) "+module);
        
        //如果栈顶元素也有背景, 去掉背景
        if (moduleStack_.Count > 0 && withBottomModule != null && withBottomModule == moduleStack_.Peek())
        {
            moduleStack_.Pop();
            SendNotification("moduleStackHide", withBottomModule);
            ClearBottomModuleStat();
        }
        
        if (moduleStack_.Count > 0)
        {
            // The module being covered is recorded and hidden before the new one is shown.
            cachedPopModule = moduleStack_.Peek();
            SendNotification("moduleStackHide", cachedPopModule);
        }
        moduleStack_.Push(module);
        SendNotification("moduleStackShow", module);
    }

    /// <summary>
    /// 打开模块(这个模块是以背景模块结尾的)
    /// </summary>
    /// <param name="module"></param>
    public void PushModuleWithBottom(string module, bool needbottom)
    {
        //如果栈顶元素也有背景, 去掉背景
        if (moduleStack_.Count > 0 && withBottomModule != null && withBottomModule == moduleStack_.Peek())
        {
            cachedPopModule = moduleStack_.Peek();
            SendNotification("moduleStackHide", withBottomModule);
            moduleStack_.Pop();
            ClearBottomModuleStat();
        }
        // Only the latest module pushed with needbottom is tracked; pushing without it clears the
        // tracking.
        if (needbottom)
        {
            this.withBottomModule = module;
        }else
        {
            this.withBottomModule = null;
        }
        
        moduleStack_.Push(module);
        SendNotification("moduleStackShow", module);
    }

    /// <summary>
    /// 清除关于背景状态的所有属性
    /// </summary>
    private void ClearBottomModuleStat()
    {
        //withBottomModul 只有在PushModuleWithBottom中赋值, 问题通过上述逻辑能解决
        withBottomModule = null;
    }

	public string PopModule( bool bShowNext = true)
	{
		if (moduleStack_.Count == 0)
        {
            return string.Empty;
        }
		HDebug.Log ("PopModule(bool bShowNext=true)");
		string m = moduleStack_.Pop();
		// Pushed names can be null, so hide is only sent for a real module.
		if( m != null )
		{
			cachedPopModule = m;
			SendNotification("moduleStackHide", m);
            if (cachedPopModule == withBottomModule)
            {
                ClearBottomModuleStat();
            }
		}
		// bShowNext false lets callers pop and push without showing the module underneath first.
		if( moduleStack_.Count > 0 && bShowNext )
		{
    		SendNotification("moduleStackShow", moduleStack_.Peek() );
		}
		return m;
	}
	
	public void ClearModule()
	{
		if( moduleStack_.Count > 0 )
		{
			cachedPopModule = moduleStack_.Peek();
			SendNotification("moduleStackHide", cachedPopModule );
		}
		moduleStack_.Clear();
		ClearBottomModuleStat();
	}
	
	public void PopModule( HashSet<string> ignores, bool bShowNext = true )
	{
		HDebug.Log("PopModule( HashSet<string> ignores, bool bShowNext=true )");
		if (moduleStack_.Count == 0) { return; }
		// Pops the top, then also pops any modules below it found in ignores, without sending hide
		// for them.
		string cache = moduleStack_.Peek();
		moduleStack_.Pop();
		while (moduleStack_.Count > 0)
		{
			string one = moduleStack_.Peek();
			if (ignores != null && ignores.Contains(one) )
			{
				moduleStack_.Pop();
				continue;
			}
			break;
		}
		SendNotification("moduleStackHide", cache);
		// We also removed the bottom module here...
        if ( cache == withBottomModule )
        {
            ClearBottomModuleStat();
        }
		if( moduleStack_.Count > 0 && bShowNext )
		{
    		SendNotification("moduleStackShow", moduleStack_.Peek() );
		}
	}
	
    /// <summary>
    /// 获取当前打开的界面
    /// </summary>
    /// <returns>an empty string if the moduleStack_ is empty</returns>
    public string PeekModule()
    {
        // Also overwrites the last popped value, so LastPopedModule after a peek returns the
        // current top.
        cachedPopModule = string.Empty;
        if (moduleStack_.Count > 0)
        {
            cachedPopModule = moduleStack_.Peek();
        }
        return cachedPopModule;
    }

	public string LastPopedModule()
	{
		return cachedPopModule;
	}

	/// <summary>
	/// Show or hide module.
	/// </summary>
	/// <param name='show'>
	/// if set to <c>true</c> then show the module otherwise, hide the module.
	/// </param>
	/// <param name='indexFromTop'>
	/// the index of the module stack, it is started from the top. 
	/// if indexFromTop is 0, then the index of the module is the top of the stack.
	/// default is 0
	/// </param>
	public void ShowModule ( bool show, int indexFromTop = 0 )
	{
		if (indexFromTop < 0 || indexFromTop >= moduleStack_.Count) { return; }
		if (show)
		{
			// ToArray lists the stack from top to bottom, so index 0 is the top module.
			SendNotification("moduleStackShow", moduleStack_.ToArray()[indexFromTop]);
		}
		else
		{
			// The module shown with a bottom is never hidden by this call.
			if (moduleStack_.ToArray()[indexFromTop] != withBottomModule)
			{
				SendNotification("moduleStackHide", moduleStack_.ToArray()[indexFromTop] );
			}
		}
	}
	
	/// <summary>
	/// Deletes the module which want to be deleted from the stack,
	/// counting from top to bottom, without sending any notification.
	/// </summary>
	/// <param name='indexFromTop'>
	/// Index from top. this parameter which is index in the stack, 
	/// it determines that which ui that we want to delete
	/// 0 - delete the module on top of the stack
	/// </param>
	public void DelModule( int indexFromTop = 0 )
	{
		if (indexFromTop < 0 || indexFromTop >= moduleStack_.Count) { return; }
		Stack<string> cache = new Stack<string>();
		// Pops indexFromTop + 1 entries, drops the deepest of them, then pushes the rest back in
		// their original order.
		for (int i = 0; i <= indexFromTop; i++)
		{
			cache.Push(moduleStack_.Pop());
		}
		if (cache.Count > 0)
		{
			cache.Pop();
		}
		while (cache.Count > 0)
		{
			moduleStack_.Push(cache.Pop());
		}
	}
	
}

/*
 * Sends each Escape key release, or a frameEscape request set from code, to the highest-priority
 * registered GameObject by calling its named method through SendMessage. Registrations are kept in
 * a list on a single, lazily created instance that survives scene loads, sorted so the highest
 * priority is first. When nothing is registered and the top module is "module_home", a
 * confirmation dialog offers to quit the application; otherwise the press is only logged. During
 * FTE stages, or while the main root camera is missing or disabled, the press is ignored and the
 * pending request is dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PrivetorUtilities;

public class EscapeResponseManager : MonoBehaviour
{

    /// <summary>
    /// Set to true to act as one Escape press; Update consumes it on the next frame that handles
    /// input and clears it on frames where input is suppressed.
    /// </summary>
    public static bool frameEscape = false;

    private class Response
    {
        public Response(int p){priority_=p;}

        private int priority_ = 0;
        public int priority { get{return priority_;} }

        public GameObject   gameObject;
        public string       functionName;
    }

    /// <summary>
    /// Follows the component's enabled state; while false, UnRegisterResponse returns early instead
    /// of creating a new instance.
    /// </summary>
    private static bool isActive_ = false;
    private List<Response> responseList_ = new List<Response>();

    private static EscapeResponseManager instance_ = null;
    public static void CreateInstance()
    {
        if (instance_ == null)
        {
            // An existing component in the scene is reused before a new persistent object is
            // created.
            instance_ = GameObject.FindObjectOfType(typeof(EscapeResponseManager)) as EscapeResponseManager;
            if (instance_ == null)
            {
                var eObj = new GameObject("EscapeResponse");
                GameObject.DontDestroyOnLoad(eObj);
                instance_ = eObj.AddComponent<EscapeResponseManager>();
            }
        }
    }
    public void OnEnable()
    {
        isActive_ = true;
    }
    public void OnDisable()
    {
        isActive_ = false;
    }
    public static void RegisterResponse(GameObject obj, string fName, int priority = 0)
    {
        CreateInstance();
        instance_.AddResponse(obj, fName, priority);
    }
    public static void UnRegisterResponse(GameObject obj)
    {
        if (!isActive_)
            return;

        CreateInstance();
        instance_.DelResponse(obj);
    }

    private void AddResponse(GameObject obj, string fName, int priority = 0)
    {
        // Each GameObject holds at most one registration; a second one is ignored with a warning
        // even if its name or priority differs.
        Response response = responseList_.Find(delegate(Response e) { return e.gameObject == obj; });
        if (response != null)
        {
            Debug.LogWarning("Repeate Register response to Escape");
            return;
        }

        response = new Response(priority);
        response.gameObject = obj;
        response.functionName = fName;

        responseList_.Add(response);

        // Sorts in descending priority so index 0 wins; List.Sort is not stable, so entries with
        // equal priority may not keep registration order.
        responseList_.Sort(delegate(Response x, Response y)
            {
                return (x.priority > y.priority ? -1 : x.priority < y.priority ? 1 : 0);
            }
        );
    }
    private void DelResponse(GameObject obj)
    {
        responseList_.RemoveAll(delegate(Response e) { return e.gameObject == obj; });
        responseList_.Sort(delegate(Response x, Response y)
        {
            return (x.priority > y.priority ? -1 : x.priority < y.priority ? 1 : 0);
        });
	}

    public void Update()
    {
        if (FTEProxy.IsInFTEStage() || FTEMediator.bIsInFTEScreen || DServerConnection.enableFTEServer)
        {
            frameEscape = false;
            return;
        }

		if (MainContainer._instance == null || MainContainer._instance.rootCamera == null
			|| !MainContainer._instance.rootCamera.enabled)
		{
			frameEscape = false;
			return;
		}

        if (Input.GetKeyUp(KeyCode.Escape) || frameEscape)
        {
            frameEscape = false;
            if (responseList_.Count > 0)
            {
                Response response = responseList_[0];
                // Only the top entry is called; DontRequireReceiver keeps a missing method from
                // raising an error.
                response.gameObject.SendMessage(response.functionName, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                ModuleStackProxy msp = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
                if (msp != null && msp.PeekModule() == "module_home")
                {
                    string confirmText = DataStr.getString("common.restartGame");
					ConfirmationVO confirmVO = new ConfirmationVO(confirmText, "Tip",
						ConfirmationVO.BUTTON_OK_CANCEL, delegate (bool yes) {
							if (yes)
							{
								Application.Quit ();
							}
						}, false);
                    ApplicationFacade.Instance.SendNotification("showConfirmation", confirmVO);   
                }
                else
                {
                    HDebug.Log("Detected no response back key!!!!!!!!!!!!!!!");
                }
            }
        }
    }
}

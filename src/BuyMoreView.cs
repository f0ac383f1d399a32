/*
 * Makes the whole object a button: Start adds a UIButtonMessage that calls OnBuyClick, which sends
 * the "module_buy_gems" notification.
 */
using UnityEngine;

public class BuyMoreView : MonoBehaviour
{
    void Start ()
    {
        UIButtonMessage bm = gameObject.AddComponent<UIButtonMessage>();
        bm.target = gameObject;
        bm.functionName = "OnBuyClick";
        bm.trigger = UIButtonMessage.Trigger.OnClick;
    }

    void OnBuyClick()
    {
        ApplicationFacade.Instance.SendNotification("module_buy_gems");
    }
    
    void Update ()
    {
    }
}

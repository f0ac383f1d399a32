/*
 * Forwards the OnClick message sent to this object to clickHandler subscribers with empty
 * EventArgs; nothing happens without subscribers.
 */
using System;
using UnityEngine;

public class BuyView : MonoBehaviour
{
    public event EventHandler<System.EventArgs> clickHandler;
    
    void Start()
    {
    }

    void OnClick()
    {
        if (clickHandler != null)
        {
            clickHandler(this, new System.EventArgs());
        }
    }
    
    void Update()
    {
    }
}

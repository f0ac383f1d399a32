using System;
using UnityEngine;

public class BuyView : MonoBehaviour
{
    public event EventHandler<System.EventArgs> clickHandler;
    
    void Start()
    {
    }

    /// <summary>
    /// Throws when no clickHandler is attached.
    /// </summary>
    void OnClick()
    {
        clickHandler(this, new System.EventArgs());
    }
    
    void Update()
    {
    }
}

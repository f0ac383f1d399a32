/*
 * On iOS, swaps UIInput's own editing for a native TextField. Start disables UIInput, and
 * OnSelect(true) hides the label and opens the native field over the widget's screen rectangle.
 * Update then keeps moving the field into place, polls the keyboard height and the show, hide and
 * done events, and passes them to the public delegate fields. Hiding copies the native text back
 * into UIInput and destroys the field. On other platforms OnSelect returns at once and Update does
 * nothing, so UIInput behaves as usual.
 */
using System;
using UnityEngine;

[RequireComponent(typeof (UIInput))]
public class IosNativeInput: MonoBehaviour {

	public delegate void KeyboardWillShowEvent(float height); 		//keyboard will show，height is keyboard height 
	public delegate void KeyboardWillHideEvent(); 				//keyboard will hide
	public delegate void KeyboardActionEvent();				//keyboard done click
	public delegate void KeyboardHeightChangeEvent(float height);		//keyboard height change

	private bool mIsIos;					
	private UIInput mInput;				//use of UIInput Component
	private bool mIsSelected;				//use of judge if select the input
	private bool mIsShow;					//use of judge if keyboard show

	public int returnKeyType = 9;							//Done = 9,	//Google = 3,	//Join = 4,	//Next = 5,	//Route = 6,	//Search = 7,	//Send = 8,
	public float fontSize = 18;									//font size
	public int maxChars = 0;									//character limit, 0 is none limit

	protected float keyboardHeight;									//keyboard height
	/// <summary>
	/// Set back to 0 on select and on each keyboard height change, which restarts the frequent
	/// repositioning in UpdateTextFieldFrame.
	/// </summary>
	protected int nFrame;											//use to count and update input frame
	protected int nHeightFrame;										//use to count and update keyboard height

	public KeyboardWillShowEvent mKeyboardWillShowHandler;			// callback keyboard will show
	public KeyboardWillHideEvent mKeyboardWillHideHandler;			// callback keyboard will hide
	public KeyboardActionEvent mKeyboardActionHandler;				// callback keyboard done click
	public KeyboardHeightChangeEvent mKeyboardHeightChangedHandler;	// callback keyboard height change

    void Start()
	{
		mIsIos = Application.platform == RuntimePlatform.IPhonePlayer;
		mInput = this.GetComponent<UIInput>();
		if(mInput == null)
		{
			// Throws if no UIInput is found on this object.
			throw new Exception("IosNativeInput exception: UIInput not found");
		}
		if(mIsIos){
			mInput.enabled = false;
        }
	}

	/// <summary>
	/// Disabling the object closes the native field, so its text is written back to UIInput.
	/// </summary>
	void OnDisable()
	{
		HDebug.Log("IOSNAtiveInput disabled:");
		OnSelect(false);
	}


	void Update ()
	{
		if (mIsIos)
		{
		    if (mIsSelected)
		    {
		        UpdateTextFieldFrame();
		    }
             
             // Keyboard events are polled every frame on iOS, even while the input is not
             // selected.
             OnCheckKeyboardHeight();
             
             if(TextField.keyboardActionDone()) 
             { 
             	this.OnKeybaordActionDone(); 
             } 
             
             // Hide is checked before show within the same frame.
             if(TextField.keyboardWillHide()) 
             { 
             	this.OnkeyboardHide(); 
             } 
             if(TextField.keyboardWillShow()) 
             { 
             	this.OnKeyboardShow(); 
             } 
		}
	}

	// close input, e.g. use case, close input when pannel is close
	public void closeInput()
	{
        OnSelect(false);
	}

	public void OnDestroy()
	{
		// The native field only exists on iPhone, so other platforms have nothing to destroy.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
			return;
			
		if(TextField.enable)
			TextField.destroy();
	}

	/// <summary>
	/// Besides NGUI's selection message, closeInput and OnDisable call this with false.
	/// </summary>
	private void OnSelect(bool isSelected)
	{
		if (!mIsIos)
		{
			return;
		}

		mIsSelected = isSelected;
		nFrame = 0;

		if (isSelected)
		{
			// The label is hidden so UIInput's own text doesn't show under the native field;
			// OnkeyboardHide turns it back on.
			if (this.mInput != null && this.mInput.label != null && this.mInput.label.renderer != null)
			{
				this.mInput.label.renderer.enabled = false;
			}
			
			TextField.init();
			UpdateTextFieldFrame();
			TextField.setText(this.mInput.text);
			TextField.setKeyReturnType(this.returnKeyType);
			TextField.setMaxChars(this.maxChars);
			TextField.setFontSize(this.fontSize);
			TextField.setActive(true);			
		}
		else
		{
			// Deselecting goes through OnkeyboardHide, which acts only if the keyboard was
			// reported as shown. Otherwise the text is not copied back.
			OnkeyboardHide();
		}
	}

	/// <summary>
	/// Repositions on nFrame 0, 2, 4, 6, 8 and 10, then on every 5th from 15 to 200, which is 44
	/// updates in all, and never after 200. The early frequent updates follow the widget while it
	/// settles.
	/// </summary>
	private void UpdateTextFieldFrame()
	{
		if(nFrame > 200)
			return;
		
		if((nFrame <= 10 && nFrame % 2 == 0) || (nFrame > 10 && nFrame % 5 == 0)) 
		{
			Bounds b = CalculateWidgetScreenBounds(this.gameObject.transform);
			TextField.setFrame(b.min.x, b.min.y, b.size.x, b.size.y);
		}
		nFrame ++;
	}

	private void OnCheckKeyboardHeight()
	{
		// The post-increment tests the old value, so the height is read on the 2nd, 7th, 12th and
		// following calls, and only when a handler is set.
		if(this.nHeightFrame ++ % 5 == 1)
		{
			if(this.mKeyboardHeightChangedHandler != null)
			{
				float tmpHeight = TextField.keyboardHeight();
				if(tmpHeight != keyboardHeight)
				{
					nFrame = 0;
					this.keyboardHeight = tmpHeight;
					this.mKeyboardHeightChangedHandler(tmpHeight);
				}
			}
		}
	}

	private void OnKeyboardShow()
	{
		// mIsShow makes the show handler fire once per show, not on every frame that reports it.
		if(!mIsShow)
		{
			mIsShow = true;
			if(this.mKeyboardWillShowHandler != null)
			{
				this.mKeyboardWillShowHandler(TextField.keyboardHeight());
			}
		}
	}

	private void OnkeyboardHide()
	{
		if(mIsShow)
		{
			mIsShow = false;
			if(this.mKeyboardWillHideHandler != null)
			{
			    this.mKeyboardWillHideHandler();
			}
			
			if (this.mInput != null && this.mInput.label != null && this.mInput.label.renderer != null)
			{
				this.mInput.label.renderer.enabled = true;
			}		
			
			// The native text is read into UIInput before the field is deactivated and destroyed;
			// after destroy it could no longer be read.
			if (TextField.enable)
			{
				Debug.Log("iosNativeInput: 122 setText:"+ TextField.text());
				
				mInput.selected = false;
				mInput.text = TextField.text();
				TextField.setActive(false);
				TextField.destroy();
			}
		}
	}

	private void OnKeybaordActionDone()
	{
		if(this.mKeyboardActionHandler != null)
		{
			this.mKeyboardActionHandler();
		}
	}
	
	/// <summary>
	/// Returns a screen-space box, origin at the top left because y is flipped against
	/// Screen.height, that covers the four corners of every UIWidget under child. Each corner is
	/// transformed to world space and then projected through UICamera.currentCamera. The first
	/// corner seeds the box, so the origin is not included; with no widgets, a zero box at the
	/// origin is returned.
	/// </summary>
	public static Bounds CalculateWidgetScreenBounds (Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		Bounds b = new Bounds(Vector3.zero,Vector3.zero);
		bool isFirst = true;
		for (int i = 0, c = widgets.Length; i < c; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 size = w.relativeSize;
			Vector2 pivot = w.pivotOffset;
			Transform wt = w.cachedTransform;
			// For pivotOffset (-0.5, 0.5) and relativeSize (100, 40): x0 = 0 and y0 = 0, the half
			// size is (50, 20), so the corners span -50..50 by -20..20 in local units.
			float x0 = (pivot.x + 0.5f) * size.x;
			float y0 = (pivot.y - 0.5f) * size.y;
			size *= 0.5f;
			Vector3 v = new Vector3(x0 - size.x, y0 - size.y, 0f);
			v = wt.TransformPoint(v);
			v = UICamera.currentCamera.WorldToScreenPoint(v);
			v.y = Screen.height - v.y;
			
			if (isFirst)
			{
				isFirst = false;
				b = new Bounds(v, Vector3.zero);
			}
			else b.Encapsulate(v);
			
			v = new Vector3(x0 - size.x, y0 + size.y, 0f);
			v = wt.TransformPoint(v);
			v = UICamera.currentCamera.WorldToScreenPoint(v);
			v.y = Screen.height - v.y;
			b.Encapsulate(v);
			
			v = new Vector3(x0 + size.x, y0 - size.y, 0f);
			v = wt.TransformPoint(v);
			v = UICamera.currentCamera.WorldToScreenPoint(v);
			v.y = Screen.height - v.y;
			b.Encapsulate(v);
			
			v = new Vector3(x0 + size.x, y0 + size.y, 0f);
			v = wt.TransformPoint(v);
			v = UICamera.currentCamera.WorldToScreenPoint(v);
			v.y = Screen.height - v.y;
			b.Encapsulate(v);
		}
		return b;
	}
}

/// <summary>
/// Setup for a one-line text prompt. It holds a description, a default value, a length limit that
/// is 128 unless given, and a callback taking the ok flag and the entered text.
/// </summary>
public class SingleInputVO
{
    public string description;
    public int maxChar;
    public string defaultValue;
    
    public delegate void InputResultCallBack(bool ok, string input);
    public InputResultCallBack inputResultCallBack;

    public SingleInputVO(string description, string defaultValue="", int maxChar = 128, InputResultCallBack callBack = null)
    {
        this.description = description;
        this.defaultValue = defaultValue;
        this.maxChar = maxChar;
        this.inputResultCallBack = callBack;
    }
}

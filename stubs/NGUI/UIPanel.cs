// UI kit stand-in (NGUI): a panel over widgets; clipRange is the clipped area (centre x, y and size z, w) in its own space.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector4 mClipRange = Vector4.zero;

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }
}

/*
 * Loads an effect asset bundle named by effectName from the streaming path through AssetPool and,
 * in the OnLoad callback, places an instance as a child at the origin. When tick is positive, the
 * instance goes back to the pool after tick milliseconds. Play starts the asynchronous load, and
 * Stop returns the current instance.
 */
using UnityEngine;

public class EffectObject : MonoBehaviour
{
    /// <summary>
    /// Holds only the newest instance, so if Play runs again before Stop, only the latest instance
    /// is released by Stop.
    /// </summary>
    private GameObject go;
    public string effectName;
    /// <summary>
    /// Lifetime in milliseconds; zero or a negative value keeps the effect until Stop is called.
    /// </summary>
    public int tick = 1500;

    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Load()
    {
        AssetPool.Instance.GetAsset(
            MainContainer.BuildTargetPlatform.GetStreamingPath() + effectName + ".unity3d",
            1124, OnLoad, AssetObjectPoolId.DEFAULT);
        HDebug.Log("Get Effect Asset:" + MainContainer.BuildTargetPlatform.GetStreamingPath() + effectName + ".unity3d");
    }

    public void OnLoad(GameObject t)
    {
        // A failed load is only logged and nothing is shown.
        if (t == null)
        {
            HDebug.Log("Effect Object is null!");
            return;
        }

        go = Instantiate(t) as GameObject;
        go.transform.parent = transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, 0);
        if (tick > 0)
        {
            FPSDisplay.SetTimeout(tick, delegate(){
                Stop();
            });
        }
    }

    public void Play()
    {
        Load();
    }

    public void Stop()
    {
        if (go != null)
            AssetPool.Instance.DestroyObjectAsset(go);
    }
}

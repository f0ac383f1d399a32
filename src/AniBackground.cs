/*
 * Holds the animated clan background and the city background renderer behind static calls that
 * forward to the single live instance, which Awake registers and OnDestroy clears. SetBackground
 * must run first. It instantiates the clan animation, finds the tagged secretary object and city
 * background renderer, and switches particles on or off by device memory. Show, ShowSecrectary and
 * ChangeSecretaryLayer then act on what it found.
 */
using UnityEngine;

public class AniBackground : MonoBehaviour {
	
	public Camera mCamera;
	
	public GameObject aniCamelotPrefab;
	public GameObject aniDruidPrefab;

	public GameObject goAniRoot;
	
	protected static AniBackground _instance = null;
	GameObject go_secrectary;
	Vector3 pos_secretary;
	Renderer bgRender = null;
	
	private int mClan;
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Needs an instance that has run Awake and has not been destroyed.
	/// </summary>
	public static void SetBackground(int clan)
	{
		HDebug.Log ("to set the animation of background, clan = " + clan + " \n");
		_instance._SetBackground(clan);
	}
	
	public static void Show(bool bTrue)
	{
		_instance.gameObject.SetActive(bTrue);
		
		_instance._showBg(bTrue);
	}
	
	public static void ShowSecrectary(bool bTrue)
	{
		_instance._showSecrectary(bTrue);
	}
	
	public static void ChangeSecretaryLayer(bool bTop)
	{
		_instance._ChangeSecretaryLayer(bTop);
	}
	
	void _ChangeSecretaryLayer(bool bTop)
	{
		Vector3 pos = go_secrectary.transform.localPosition;
		// bTop puts the secretary at z -1; otherwise the z saved when the background was set is
		// restored.
		go_secrectary.transform.localPosition = new Vector3(pos.x, pos.y, bTop ? -1 : pos_secretary.z);
	}
	void _showSecrectary(bool bTrue)
	{
		go_secrectary.SetActive(bTrue);
	}
	
	void _showBg(bool bTrue)
	{
		if(bgRender == null)
			return;
		
		if(bTrue)
		{
			// Hiding unloads the texture and destroys the material, so each show builds both again.
			Shader s = Shader.Find("Unlit/Transparent Colored");
			Destroy(bgRender.sharedMaterial);
			bgRender.sharedMaterial = new Material(s);
			bgRender.sharedMaterial.mainTexture = TextureManager.Instance.GetCityBgTexture();
		}
		
		if(!bTrue && bgRender.sharedMaterial != null)
		{
			if(bgRender.sharedMaterial.mainTexture != null)
			{
				Resources.UnloadAsset(bgRender.sharedMaterial.mainTexture);
				bgRender.sharedMaterial.mainTexture = null;
			}
			
			Destroy(bgRender.sharedMaterial);
			bgRender.sharedMaterial = null;
		}
	}
	
	void _SetBackground(int clan)
	{
		// Returns while the root already holds an animation, so only the first call builds one and
		// later clan values are ignored.
		if(goAniRoot.transform.childCount > 0)
			return;
		
		// Clan 1 selects Camelot; any other value selects Druid.
		mClan = (clan == 1 ? 1 : 2);
		//make sure there is only one animation background
		//create the animation background for the specific clan
		string prefabName = mClan == 1 ? "Prefabs/Camelot" : "Prefabs/Druid";
		GameObject aniPrefab = Resources.Load(prefabName, typeof(GameObject)) as GameObject;
		GameObject mAni = Instantiate(aniPrefab) as GameObject;
		mAni.transform.parent = goAniRoot.transform;
		mAni.transform.localPosition = Vector3.zero;
		mAni.transform.localScale = Vector3.one;
		
		go_secrectary = GameObject.FindGameObjectWithTag("secrectary_clan");
		pos_secretary = go_secrectary.transform.localPosition;
		
		GameObject goBg = GameObject.FindGameObjectWithTag("city_bg_clan");
		if(goBg != null)
		{
			bgRender = goBg.GetComponent<Renderer>();
		}
		
		DisableParticles();
	}
	
	void DisableParticles()
	{
		// systemMemorySize is in megabytes, so devices above 400 MB keep particles. The search
		// includes inactive children.
		bool bCanSupportParticle = SystemInfo.systemMemorySize > 400;
		HDebug.Log("########## to support particleSystem " + SystemInfo.systemMemorySize +"\n");
		ParticleSystem[] pArray = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		HDebug.Log("pArray.length = "+ pArray.Length +"\n");
		foreach(ParticleSystem p in pArray)
		{
			p.gameObject.SetActive(bCanSupportParticle);
		}
	}
}

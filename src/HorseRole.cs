/*
 * Builds and dresses a horse character: the static Create and Replace methods spawn the prefab
 * listed for a role key and attach this component. Awake then gathers the body materials, bone
 * transforms, a shadow and the attachment points, and restores each dress slot from
 * GameProgressData. PutonDress is the path every slot change takes: it undoes the current look
 * with RemoveDress, loads either the template for the given key or the role's default through
 * LoadDress, and writes the choice back to the save. Skin and tattoo slots retexture shared
 * materials, and the eye slot swaps a renderer material. Mane, coat, leg, head and tail slots
 * spawn pieces that are cached per slot and switched on again when reused.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HorseRole : MonoBehaviour
{
	/// <summary>
	/// Slot kinds. Values start at 1 and Count is a sentinel, so loops from HorseSkin up to Count
	/// visit the nine real slots, Bridle included.
	/// </summary>
	public enum E_DressUpType
	{
		HorseSkin = 1,
		Mane,
		HorseCoat,
		Tattoo,
		HorseEyes,
		Head,
		Leg,
		Horsetail,
		Bridle,
		Count,
	}

	protected string mRoleKey = "horse";

	[HideInInspector]
	public GameObject BonesRoot;
	[HideInInspector]
	public GameObject mSaddle;

	protected Dictionary<string, Material> mMakeup;
	/// <summary>
	/// Key of the dress now shown in each slot. It is an empty string until the slot is loaded.
	/// </summary>
	protected Dictionary<E_DressUpType, string> mCurrentDresses;
	/// <summary>
	/// Objects that slot pieces hang on. In the loading code shown, only Head and Horsetail pieces
	/// are parented to these.
	/// </summary>
	protected Dictionary<E_DressUpType, GameObject> mBindLocations;
	/// <summary>
	/// Material instances that the skin and tattoo slots retexture in place.
	/// </summary>
	protected Dictionary<E_DressUpType, List<Material>> mMaterials;
	protected Transform[] mBonesArray;
	protected GameObject mShadow;
	/// <summary>
	/// Id of the last voice clip played, or -1 when none is tracked.
	/// </summary>
	protected int mLastVoiceSoundID = -1;
	/// <summary>
	/// Caches effect anchor objects by name, so each anchor is searched for in the hierarchy only
	/// once.
	/// </summary>
	protected Dictionary<string, GameObject> mEffectPoints = new Dictionary<string, GameObject>();
	/// <summary>
	/// Every piece spawned for a slot. Pieces are kept after removal, so a later PutonDress with
	/// the same key switches the piece back on instead of instantiating it again.
	/// </summary>
	protected Dictionary<E_DressUpType, List<GameObject>> mDressUpDic;

	public string RoleKey { get { return mRoleKey; } }

	/// <summary>
	/// Spawns the prefab named by the role template under parent, names it after the key and adds
	/// T. Unity runs Awake inside AddComponent when the object is active, so setup and the dress
	/// restore happen before this returns.
	/// </summary>
	protected static T Create<T>(string key, GameObject parent) where T : HorseRole
	{
		GameObject obj = WJUtils.InstantiatePrefab(RoleTemplate.Tem(key).PrefabPathName, parent);
		obj.name = key;
		return obj.AddComponent<T>();
	}

	/// <summary>
	/// Puts a new role in place of go under the same parent, copying its local position, scale and
	/// rotation. Destroy removes go at the end of the frame.
	/// </summary>
	protected static T Replace<T>(string key, GameObject go) where T : HorseRole
	{
		HorseRole role = Create<T>(key, go.transform.parent.gameObject);

		role.transform.localPosition = go.transform.localPosition;
		role.transform.localScale = go.transform.localScale;
		role.transform.localRotation = go.transform.localRotation;

		Destroy(go);

		return (T)role;
	}

	public static HorseRole Create(string key, GameObject parent)
    {
		return Create<HorseRole>(key, parent);
	}

	public static HorseRole Replace(string key, GameObject go)
	{
		return Replace<HorseRole>(key, go);
	}

	public static HorseRole Create(GameObject parent)
	{
		return Create<HorseRole>("1001", parent);
	}

	public static HorseRole Replace(GameObject go)
	{
		return Replace<HorseRole>("1001", go);
	}

	void Awake()
	{
		SuperAwake();
	}

	void Start()
	{
		SuperStart();
	}

	void OnDestroy()
	{
		SuperDestroy();
	}

	/// <summary>
	/// The order matters. The slot dictionaries must exist, and materials, bones and bind locations
	/// must be gathered before InitDresses, because PutonDress reads all of them.
	/// </summary>
	protected virtual void SuperAwake()
	{
		mCurrentDresses = new Dictionary<E_DressUpType, string>();
		mDressUpDic = new Dictionary<E_DressUpType, List<GameObject>>();

		for(int i = (int)E_DressUpType.HorseSkin; i < (int)E_DressUpType.Count; ++i)
		{
			E_DressUpType type = (E_DressUpType)i;
			mDressUpDic.Add(type, new List<GameObject>());
			mCurrentDresses.Add(type, string.Empty);
		}
		InitMaterials();
		InitBones();
		InitShadow();
		InitBindLocations();

		InitDresses();
	}

	protected virtual void SuperStart()
	{
	}

	protected virtual void SuperDestroy()
	{
		StopLastVoiceSound();
	}

	/// <summary>
	/// Skin uses material index 1 and eyes use index 2 of the Horse renderer. The tattoo list holds
	/// the back material at index 0 and the front at index 1, which LoadDress relies on.
	/// </summary>
	void InitMaterials()
	{
		mMaterials = new Dictionary<E_DressUpType, List<Material>>();
		Material[] material = transform.Find("Horse").GetComponent<Renderer>().materials;
		mMaterials.Add(E_DressUpType.HorseSkin, new List<Material>());
		mMaterials[E_DressUpType.HorseSkin].Add(material[1]);

		mMaterials.Add(E_DressUpType.HorseEyes, new List<Material>());
		mMaterials[E_DressUpType.HorseEyes].Add(material[2]);

		mMaterials.Add(E_DressUpType.Tattoo, new List<Material>());
		mMaterials[E_DressUpType.Tattoo].Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "horsetattoo_back").GetComponent<SkinnedMeshRenderer>().materials[0]);
		mMaterials[E_DressUpType.Tattoo].Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "horsetattoo_front").GetComponent<SkinnedMeshRenderer>().materials[0]);
	}

	/// <summary>
	/// Restores each slot from the save. An empty saved key makes PutonDress fall back to the
	/// default dress.
	/// </summary>
	void InitDresses()
	{
		for(int i = (int)E_DressUpType.HorseSkin; i < (int)E_DressUpType.Count; ++i)
		{
			E_DressUpType type = (E_DressUpType)i;
			PutonDress(type, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, type.ToString()));
		}
	}

	void InitBindLocations()
	{
		mBindLocations = new Dictionary<E_DressUpType, GameObject>();
		GameObject go;
		go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Horse");
		mBindLocations.Add(E_DressUpType.HorseSkin, go);
		mBindLocations.Add(E_DressUpType.HorseEyes, go);
		mBindLocations.Add(E_DressUpType.Tattoo, go);

		mBindLocations.Add(E_DressUpType.Head, WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Horsehead"));
		mBindLocations.Add(E_DressUpType.Horsetail, WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Horsetail"));
	}

	/// <summary>
	/// The shadow starts fully transparent at alpha 0, and ShowShadow fades it in.
	/// </summary>
	void InitShadow()
	{
		mShadow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/shadow", gameObject);
		mShadow.transform.localScale = new Vector3(1.2f, 1.0f, 1.6f);
		mShadow.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0f);
	}

	/// <summary>
	/// Collects every transform under Bip001, the root included, so skinned dress pieces can be
	/// rebound to this horse's skeleton.
	/// </summary>
	void InitBones()
	{
		BonesRoot = transform.Find("Bip001").gameObject;
		mBonesArray = BonesRoot.GetComponentsInChildren<Transform>();
	}

	/// <summary>
	/// Clears the saved dress of every slot for the given role key. The pieces on this horse stay
	/// as they are.
	/// </summary>
	public void ClearDressSave(string _roleKey)
	{
		for(int i = (int)E_DressUpType.HorseSkin; i < (int)E_DressUpType.Count; ++i)
		{
			E_DressUpType type = (E_DressUpType)i;
			string str = ConversionDressUpToString(type);
			Singleton<GameProgressData>.Instance.ClearDress(_roleKey, str.ToString());
		}
	}

	/// <summary>
	/// Undoes the look of the current dress. Skin and tattoo materials get the clean texture, and
	/// spawned pieces whose name equals the current key are hidden. Eyes and bridle are left
	/// untouched.
	/// </summary>
	protected void RemoveDress(E_DressUpType dressType)
	{
		switch(dressType)
		{
		case E_DressUpType.HorseEyes:
			break;
		case E_DressUpType.HorseSkin:
		case E_DressUpType.Tattoo:
			for(int i = 0; i < mMaterials[dressType].Count; ++i)
			{
				mMaterials[dressType][i].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
			}
			break;
		case E_DressUpType.Mane:
		case E_DressUpType.HorseCoat:
		case E_DressUpType.Head:
		case E_DressUpType.Leg:
		case E_DressUpType.Horsetail:
			for(int i = 0; i < mDressUpDic[dressType].Count; ++i)
			{
				if (mDressUpDic[dressType][i].name == mCurrentDresses[dressType])
				{
					mDressUpDic[dressType][i].SetActive(false);
				}
			}
			break;
		case E_DressUpType.Bridle:

			break;
        default:
            break;
		}
    }
    protected void LoadDress(E_DressUpType dressType, string dressKey, string resName, string locatonAdjust)
	{
		switch(dressType)
		{
		case E_DressUpType.HorseSkin:
			// An empty resource name keeps the current texture.
			if (resName != string.Empty)
			{
				mMaterials[dressType][0].SetTexture("_MainTex", Resources.Load<Texture>(resName));
			}
			break;
		case E_DressUpType.HorseEyes:
			if (resName != string.Empty)
			{
				// Renderer.materials hands back an array, so the slot is replaced in that array
				// and the array is assigned back for the change to take effect.
				Material[] material = transform.Find("Horse").GetComponent<SkinnedMeshRenderer>().materials;
				material[2] = Resources.Load<Material>(resName);
				transform.Find("Horse").GetComponent<SkinnedMeshRenderer>().materials = material;
			}
			break;
		case E_DressUpType.Tattoo:
			if (resName != string.Empty)
			{
				// The second underscore-separated part picks the side. For a name like
				// "tattoo_back", the back material gets the texture and the front is cleared; any
				// other value shows the texture on the front and clears the back.
				string[] t = resName.Split('_');
				if (t[1] == "back")
				{
					mMaterials[dressType][0].mainTexture = Resources.Load<Texture>(resName);
					mMaterials[dressType][1].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
				}
				else
				{
					mMaterials[dressType][1].mainTexture = Resources.Load<Texture>(resName);
					mMaterials[dressType][0].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");

				}

			}
			break;
		case E_DressUpType.Mane:
		case E_DressUpType.Leg:
			if (resName != null)
			{
				bool isNew = true;
				// Looks for an already spawned piece with this key and switches it back on.
				for(int i = 0; i < mDressUpDic[dressType].Count; ++i)
				{
					if (mDressUpDic[dressType][i].name == dressKey)
					{
						mDressUpDic[dressType][i].SetActive(true);
						isNew = false;
					}
				}
                if(isNew)
                {
					// New pieces are rebound onto this horse's bones and parented to its root.
					// They are named after the key so later lookups match.
					GameObject go = WJUtils.InstantiatePrefab(resName);
					GameObject goSkeleton = WJUtils.Skin2Skeleton(go, mBonesArray).gameObject;
					goSkeleton.transform.parent = gameObject.transform;

					goSkeleton.name = dressKey;
					mDressUpDic[dressType].Add(goSkeleton);
				}

				mCurrentDresses[dressType] = dressKey;
			}
			break;
		case E_DressUpType.HorseCoat:
			if (resName != null)
			{
				bool isNew = true;
				for(int i = 0; i < mDressUpDic[dressType].Count; ++i)
				{
					if (mDressUpDic[dressType][i].name == dressKey)
					{
						mDressUpDic[dressType][i].SetActive(true);
						isNew = false;
					}
				}
				if(isNew)
                {
					// A coat is two prefabs, resName_a and resName_b. Both are named after the
					// key, so RemoveDress and reuse treat them together, and the _a piece is
					// exposed as mSaddle.
					GameObject go = WJUtils.InstantiatePrefab(resName + "_a");
					GameObject goSkeleton = WJUtils.Skin2Skeleton(go, mBonesArray).gameObject;
					goSkeleton.transform.parent = gameObject.transform;
					goSkeleton.name = dressKey;
					mSaddle = goSkeleton;
					mDressUpDic[dressType].Add(goSkeleton);

					go = WJUtils.InstantiatePrefab(resName + "_b");
					goSkeleton = WJUtils.Skin2Skeleton(go, mBonesArray).gameObject;
					goSkeleton.transform.parent = gameObject.transform;
					goSkeleton.name = dressKey;
					mDressUpDic[dressType].Add(goSkeleton);

				}
				mCurrentDresses[dressType] = dressKey;
			}
			break;
		case E_DressUpType.Head:
		case E_DressUpType.Horsetail:
			if (resName != null)
			{
				bool isNew = true;
				for(int i = 0; i < mDressUpDic[dressType].Count; ++i)
				{
					if (mDressUpDic[dressType][i].name == dressKey)
					{
						mDressUpDic[dressType][i].SetActive(true);
						isNew = false;
					}
				}
				if(isNew)
                {
					// Head and tail pieces are not rebound to the bones; they are parented to the
					// Horsehead or Horsetail object found at start.
					GameObject go = WJUtils.InstantiatePrefab(resName, mBindLocations[dressType]);
					go.name = dressKey;
					mDressUpDic[dressType].Add(go);
				}
				mCurrentDresses[dressType] = dressKey;
			}
			break;
		case E_DressUpType.Bridle:

			break;
		}
	}

	/// <summary>
	/// Looks up the template keyed role:slot, for example "horse:Mane", loads it and returns its
	/// dress key. Returns an empty string when there is no such template.
	/// </summary>
	protected string LoadDefaultDress(E_DressUpType dressType)
	{
		DefaultDressupTemplate tem = DefaultDressupTemplate.Tem(mRoleKey + ":" + dressType.ToString());
		if (tem != null)
		{
			LoadDress(dressType, tem.DressKey, tem.ResName, tem.LocationAdjust);
			return tem.DressKey;
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// EffectPoint and EffectName are comma lists paired by index. Points "a,b" with effects
	/// "fx1,fx2" play fx1 at a and fx2 at b.
	/// </summary>
	protected void LoadNewDress(E_DressUpType dressType, string dressKey, bool isParticles = false)
	{
		DressupTemplate tem = DressupTemplate.Tem(dressKey.ToString());
		if (tem != null)
		{
			LoadDress(dressType, dressKey, tem.ResName, tem.LocationAdjust);
			if (isParticles && tem.EffectName != string.Empty && tem.EffectPoint != string.Empty)
			{
				string[] names = tem.EffectPoint.Split(',');
				string[] effects = tem.EffectName.Split(',');
				for (int i = 0; i < effects.Length; ++i) 
				{
					if (!mEffectPoints.ContainsKey (names [i])) {
						mEffectPoints.Add (names [i], WJUtils.FindGameObjectByNameInAllChildren (gameObject, names [i]));
					}
					Common.ShowParticles(effects[i], mEffectPoints[names[i]]);
				}
			}
		}
	}

	/// <summary>
	/// When dressKey is empty, the current-slot record takes the default key, but the save stores
	/// dressKey as given. An emptied slot therefore stays on the default at the next restore.
	/// </summary>
	public virtual void PutonDress(E_DressUpType dressType, string dressKey, bool isParticles = false)
	{
		RemoveDress(dressType);
		if (dressKey == string.Empty)
		{
			string defaultKey = LoadDefaultDress(dressType);
			mCurrentDresses[dressType] = defaultKey;
		}
		else
		{
			LoadNewDress(dressType, dressKey, isParticles);
			mCurrentDresses[dressType] = dressKey;
		}
		Singleton<GameProgressData>.Instance.SetDress(RoleKey, dressType.ToString(), dressKey);
	}

	/// <summary>
	/// The slot name must match an enum member exactly, or Enum.Parse throws.
	/// </summary>
	public virtual void PutonDress(string dressTypeStr, string dressKey, bool isParticles = false)
	{
		PutonDress (ConversionDressUpToEnum (dressTypeStr), dressKey, isParticles);
	}

	/// <summary>
	/// Taking a dress off returns the slot to the role's default dress when one is defined.
	/// </summary>
	public virtual void TakeoffDress(E_DressUpType dressType)
	{
		PutonDress(dressType, string.Empty);
	}
	
	public virtual void TakeoffDress(string dressTypeStr)
	{
		PutonDress(dressTypeStr, string.Empty);
	}

	public string QueryDress(E_DressUpType dressType)
	{
		return mCurrentDresses[dressType];
	}

	public string QueryDress(string dressTypeStr)
	{
		E_DressUpType dressType = ConversionDressUpToEnum (dressTypeStr);
		return mCurrentDresses[dressType];
	}

	public static E_DressUpType ConversionDressUpToEnum(string dressTypeStr)
	{
		return (E_DressUpType)System.Enum.Parse(typeof(E_DressUpType), dressTypeStr);
	}

	public static string ConversionDressUpToString(E_DressUpType i)
	{
		return i.ToString();
	}

	/// <summary>
	/// Stops the tracked clip, if there is one, and clears the id so a second call does nothing.
	/// </summary>
	public void StopLastVoiceSound()
	{
		if (mLastVoiceSoundID != -1)
		{
			Common.StopSoundEffect(mLastVoiceSoundID);
		}
		mLastVoiceSoundID = -1;
	}

	/// <summary>
	/// Fades alpha to 0 and deactivates the shadow when the fade ends. DOKill first stops any
	/// running fade so two tweens never fight over the color.
	/// </summary>
	public void HideShadow(float duration = 0.3f)
	{
		mShadow.GetComponent<Renderer>().material.DOKill();
		mShadow.GetComponent<Renderer>().material.DOColor(new Color(1,1,1,0), duration).OnComplete(()=>{
			mShadow.SetActive(false);
		});
	}

	/// <summary>
	/// Reactivates the shadow before fading to alpha 0.2. Killing the tween also drops a pending
	/// hide's OnComplete, so a show during a hide is not undone.
	/// </summary>
	public void ShowShadow()
	{
		mShadow.SetActive(true);
		mShadow.GetComponent<Renderer>().material.DOKill();
		mShadow.GetComponent<Renderer>().material.DOColor(new Color(1,1,1,0.2f), 0.3f);
	}
}

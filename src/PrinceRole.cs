/*
 * Builds a dress-up character from a prefab, binds clothing meshes to its skeleton and swaps the
 * part, material or texture for each body slot. Create or Replace instantiates the prefab and adds
 * this component. Its Awake gathers the bones and the skin material, creates the shirt and neck
 * meshes, then puts on each slot's saved dress. PutonDress is the usual way to change a slot: it
 * removes the current part, loads a template or default dress, records the key in mCurrentDresses
 * and writes it to GameProgressData. The plist methods save the non-empty keys to a role.plist
 * file and load them back.
 */
using UnityEngine;
using DG.Tweening;
using System.IO;
using System.Collections.Generic;
using System;
using PlistCS;

public class PrinceRole : MonoBehaviour
{
	/// <summary>
	/// Slot values run from 1 to 7. Count is one past the last slot and bounds every loop over
	/// slots, so those loops visit exactly seven types, Hair_M through Skin_M.
	/// </summary>
	public enum E_DressUpType
	{
		Hair_M = 1,
		Shirt_M = 2,
		Chest_M = 3,
		Coat_M = 4,
		Pants_M = 5,
		Shoes_M = 6,
		Skin_M = 7,
		Count = 8
	}

	public GameObject BonesRoot;

	// Materials 材质系统
	protected GameObject mShirtMaterialObject;
	protected GameObject mChestMaterialObject;
	protected Material mSkinMaterial;
	/// <summary>
	/// Maps each of the seven slots to the dress key currently worn. SuperAwake fills it with empty
	/// strings, and PutonDress overwrites an entry whenever a slot changes. An empty value means
	/// the slot is empty or has no known key.
	/// </summary>
	protected Dictionary<E_DressUpType, string> mCurrentDresses = null;

	//衣服部分
	protected GameObject mHair;
	protected GameObject mCoat;
	protected GameObject mPants;
	protected GameObject mShoes;
	protected GameObject mShirt;
	protected GameObject mNeck;
	/// <summary>
	/// Materials whose mainTexture is swapped for Skin_M. Entries pair by index with the
	/// comma-separated names in a skin resource string.
	/// </summary>
	protected List<Material> mSkins;
	//绑定影子
	protected GameObject mShadow = null;

	//  动作播放
	protected Transform[] mBonesArray = null;
	/// <summary>
	/// Prefixes the DefaultDressupTemplate lookup, for example "1002:Hair_M", and keys the saved
	/// dresses in GameProgressData.
	/// </summary>
	protected string mRoleKey = "1002";

	//绑定  取值特效
	protected Dictionary<string, GameObject> mEffectPoints = new Dictionary<string, GameObject>();

	protected string mCurrentAniName = string.Empty;

	//最后一次声音id
	protected int mLastVoiceSoundID = -1;

	#region "策划建模"
	/// <summary>
	/// Instantiates the prefab named by the RoleTemplate for key under parent, renames it to key
	/// and adds T. Unity runs Awake while AddComponent executes on an active object, so the dresses
	/// are already put on when this returns.
	/// </summary>
	protected static T Create<T>(string key, GameObject parent) where T : PrinceRole
	{
		GameObject roleInit = WJUtils.InstantiatePrefab(RoleTemplate.Tem(key).PrefabPathName, parent);
		roleInit.name = key;
		T scpRole = roleInit.AddComponent<T>();
		return scpRole;
	}

	/// <summary>
	/// Swaps go for a new role: the new role is created under go's parent with go's local position,
	/// scale and rotation, and then go is destroyed.
	/// </summary>
	protected static T Replace<T>(string key, GameObject go) where T: PrinceRole
	{
		T scpRole = Create<T>(key, go.transform.parent.gameObject);
		scpRole.transform.localPosition = go.transform.localPosition;
		scpRole.transform.localScale = go.transform.localScale;
		scpRole.transform.localRotation = go.transform.localRotation;
		UnityEngine.Object.Destroy(go);

		return scpRole;
	}

	public static PrinceRole Create(string key, GameObject parent)
	{
		return PrinceRole.Create<PrinceRole>(key, parent);
	}

	public static PrinceRole Replace(string key, GameObject go)
	{
		return PrinceRole.Replace<PrinceRole>(key, go);
	}

	public static PrinceRole Create(GameObject parent)
	{
		return PrinceRole.Create<PrinceRole>("1002", parent);
	}

	public static PrinceRole Replace(GameObject go)
	{
		return PrinceRole.Replace<PrinceRole>("1002", go);
	}
	#endregion

	//映射属性
	public string RoleKey {
		get{
			return this.mRoleKey;
		}
	}

	//是否使用声音资源
	public bool NeedVoice {
		set;
		get;
	}

	private void Awake()
	{
		SuperAwake();
	}

	private void Start()
	{
		SuperStart();
	}

	private void OnDestroy()
	{
		SuperDestroy();
	}

	#region "基类用函数"
	protected virtual void SuperAwake()
	{
		this.NeedVoice = true;

		mCurrentDresses = new Dictionary<E_DressUpType, string>();
		// Adds the seven slot keys before InitDresses, so QueryDress finds an entry for every
		// slot.
		for (int index = (int)E_DressUpType.Hair_M; index < (int)E_DressUpType.Count; index++)
		{
			E_DressUpType type = (E_DressUpType)index;
			mCurrentDresses.Add(type, string.Empty);
		}

		// 添加骨骼组件
		this.InitBones();

		// 添加阴影组件
		this.InitShadow();
		
		// 初始化材质
		this.InitLocationMaterial();

		// Must come after InitBones and InitLocationMaterial, because loading dresses needs
		// mBonesArray for skinning and mSkins for skin textures.
		this.InitDresses();
	}

	protected virtual void SuperStart()
	{
	}

	protected virtual void SuperDestroy()
	{
		this.StopLastVoiceSound();
	}
	#endregion

	protected void InitLocationMaterial()
	{
		mSkins = new List<Material>();
		// Takes only the first material of the child named "prince", so mSkins holds one entry.
		mSkins.Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "prince").GetComponent<Renderer>().materials[0]);
	}

	protected void InitDresses()
	{
		// The shirt and neck meshes are created once here and never destroyed. Changing those
		// slots swaps their material and toggles them active.
		GameObject goShirt = WJUtils.InstantiatePrefab("Entities/Character/Prefab/Prince_shirt", gameObject);
		mShirt = WJUtils.Skin2Skeleton(goShirt, mBonesArray).gameObject;
		
		GameObject goNeck = WJUtils.InstantiatePrefab("Entities/Character/Prefab/Prince_neck", gameObject);
		mNeck = WJUtils.Skin2Skeleton(goNeck, mBonesArray).gameObject;
		
		for (int index = (int)E_DressUpType.Hair_M; index < (int)E_DressUpType.Count; index++)
		{
			E_DressUpType type = (E_DressUpType)index;
			// Puts on each slot's stored key without particles. An empty stored key falls back to
			// the role's default dress.
			PutonDress(type, Singleton<GameProgressData>.Instance.QueryDress( this.RoleKey, type.ToString()), false);
		}
	}

	protected void InitShadow()
	{
	}

	protected void InitBones()
	{
		// Collects every transform under the "Bip002" root, including the root itself, as the bone
		// list that clothing meshes are skinned to.
		BonesRoot = transform.Find("Bip002").gameObject;
		mBonesArray = BonesRoot.GetComponentsInChildren<Transform>();
	}

	/// <summary>
	/// Clears the dress save.
	/// </summary>
	/// <param name="_roleKey">Role key.</param>
	public void ClearDressSave(string _roleKey)
	{
		for (int index = (int)E_DressUpType.Hair_M; index < (int)E_DressUpType.Count; index++)
		{
			string dressStr = ConversionDressUpToString((E_DressUpType)index);
			Singleton<GameProgressData>.Instance.ClearDress(_roleKey, dressStr.ToString());
		}
	}

	/// <summary>
	/// Saves the role PLIST.
	/// </summary>
	/// <param name="destDirectory">Destination directory.</param>
	public void SaveRolePList(string destDirectory)
	{
		// Stores the RoleKey entry plus one entry per non-empty slot, keyed by the slot name, for
		// example "Hair_M".
		Dictionary<string, object> _rolePDict = new Dictionary<string, object>();
		_rolePDict.Add("RoleKey", RoleKey);
		
		for (int index = (int)E_DressUpType.Hair_M; index < (int)E_DressUpType.Count; index++)
		{
			E_DressUpType type = (E_DressUpType)index;
			string dressStr = ConversionDressUpToString(type);
			if(mCurrentDresses[type] != string.Empty)
			{
				_rolePDict.Add(dressStr, mCurrentDresses[type]);
			}
		}
		
		if (!Directory.Exists (destDirectory)) 
		{
			Directory.CreateDirectory(destDirectory);
		} 

		// Overwrites any role.plist already in the directory.
		Plist.writeXml(_rolePDict, (destDirectory+"/role.plist"));
	}

	public void DeleteRolePList(string destDirectory)
	{
		DirectoryInfo directory = new DirectoryInfo(destDirectory);
		// Recursive delete: removes the directory with role.plist and everything else inside it.
		// It throws if the directory does not exist.
		directory.Delete(true);
	}

	/// <summary>
	/// Loads the role PLIST.
	/// </summary>
	/// <param name="destDirectory">Destination directory.</param>
	public void LoadRolePList(string destDirectory)
	{
		Dictionary<string, object> _rolePDict = new Dictionary<string, object>();
		_rolePDict = (Dictionary<string, object>)Plist.readPlist(destDirectory+"/role.plist");
		
		foreach(KeyValuePair<string, object > pair in _rolePDict)
		{
			string _type = pair.Key;
			// The RoleKey entry is metadata. Every other key must parse as a slot name, or
			// ConversionDressUpToEnum throws.
			if(_type == "RoleKey")
				continue;
			
			E_DressUpType _newDressType = ConversionDressUpToEnum(_type);
			// Unlike PutonDress, this path leaves mCurrentDresses and GameProgressData unchanged
			// and applies no default dress.
			this.RemoveDress(_newDressType);
			this.LoadNewDress(_newDressType, pair.Value.ToString(),false);
		}
	}

	#region 切换部位物体
	/// <summary>
	/// 根据不同部位名称摧毁物体。
	/// </summary>
	/// <param name="dressType">Dress type.</param>
	protected void RemoveDress(E_DressUpType dressType)
	{
		switch(dressType)
		{
		case E_DressUpType.Hair_M:
			// Unity's bool conversion is false for both null and already destroyed objects.
			// Destroy takes effect at the end of the frame.
			if (mHair)
				Destroy (mHair);
			break;
		case E_DressUpType.Coat_M:
			if(mCoat)
				Destroy(mCoat);
			break;
		case E_DressUpType.Pants_M:
			if(mPants)
				Destroy(mPants);
			break;
		case E_DressUpType.Shoes_M:
			if(mShoes)
				Destroy(mShoes);
			break;
		case E_DressUpType.Shirt_M:
			mShirt.SetActive(false);
			break;
		case E_DressUpType.Chest_M:
			mNeck.SetActive(false);
			break;
		case E_DressUpType.Skin_M:
			for(var index = 0; index < mSkins.Count ; index++)
			{
				// Resets every skin material to the "clean" texture rather than removing it.
				mSkins[index].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
			}
			break;
		}

	}

	

	/// <summary>
	/// 根据不同的部位创建物体
	/// </summary>
	/// <param name="dressType">Dress type.</param>
	/// <param name="dressKey">Dress key.</param>
	/// <param name="resName">Res name.</param>
	/// <param name="locationAdjust">Location adjust.</param>
	protected void LoadDress(E_DressUpType dressType, string dressKey, string resName, string locationAdjust)
	{
		// An empty resName leaves the slot as RemoveDress left it. dressKey and locationAdjust are
		// not used by any case.
		switch(dressType)
		{
		case E_DressUpType.Hair_M:
			if(resName != string.Empty)
			{
				GameObject gamePrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/"+resName, gameObject);
				// Each new part is instantiated as a child and rebound to the role's bones so it
				// follows the role's animation.
				mHair = WJUtils.Skin2Skeleton(gamePrefab, mBonesArray).gameObject;
			}
			break;
		case E_DressUpType.Coat_M:
			if(resName != string.Empty)
			{
				GameObject gamePrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/"+resName, gameObject);
				mCoat = WJUtils.Skin2Skeleton(gamePrefab, mBonesArray).gameObject;
			}
			break;
		case E_DressUpType.Pants_M:
			if(resName != string.Empty)
			{
				GameObject gamePrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/"+resName, gameObject);
				mPants = WJUtils.Skin2Skeleton(gamePrefab, mBonesArray).gameObject;
			}
			break;
		case E_DressUpType.Shoes_M:
			if(resName != string.Empty)
			{
				GameObject gamePrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/"+resName, gameObject);
				mShoes = WJUtils.Skin2Skeleton(gamePrefab, mBonesArray).gameObject;
			}
			break;
		case E_DressUpType.Shirt_M:
			if(resName != string.Empty)
			{
				Renderer rend = mShirt.GetComponent<Renderer>();
				Material mat = rend.material;
				mat = UnityEngine.Resources.Load<Material>("Entities/Character/Materials/"+resName);
				rend.material = mat;
				mShirt.SetActive(true);
			}
			break;
		case E_DressUpType.Chest_M:
			if(resName != string.Empty)
			{
				Renderer rend = mNeck.GetComponent<Renderer>();
				Material mat = rend.material;
				mat = UnityEngine.Resources.Load<Material>("Entities/Character/Materials/"+resName);
				rend.material = mat;
				mNeck.SetActive(true);
			}
			break;
		case E_DressUpType.Skin_M:
			if(resName != string.Empty)
			{
				// Names pair with mSkins by position, so "a" sets only mSkins[0] and "a,b" also
				// addresses mSkins[1].
				string[] resNames = (resName).Split(new char[]{','});
				for(var index = 0; index < resNames.Length; index++)
				{
					mSkins[index].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/"+resNames[index]);
				}
			}
			break;
		}
	}

	protected string LoadDefaultDress(E_DressUpType dressType)
	{
		// Looks up the role's default for the slot, for example "1002:Shoes_M". It returns the
		// default's dress key so the caller can record it, or an empty string when no default
		// exists.
		DefaultDressupTemplate temDefault = DefaultDressupTemplate.Tem(this.mRoleKey + ":" + dressType.ToString());
		if(temDefault != null)
		{
			this.LoadDress(dressType, temDefault.DressKey, temDefault.ResName, temDefault.LocationAdjust);
			return temDefault.DressKey;
		}

		return string.Empty;
	}

	/// <summary>
	/// Loads the new dress.
	/// </summary>
	/// <param name="dressType">Dress type.</param>
	/// <param name="dressKey">Dress key.</param>
	/// <param name="isParticles">If set to <c>true</c> is play particle.</param>
	protected void LoadNewDress(E_DressUpType dressType, string dressKey, bool isParticles = false)
	{
		DressupTemplate temNewDress = DressupTemplate.Tem(dressKey.ToString());

		if(temNewDress != null)
		{

			this.LoadDress(dressType, dressKey, temNewDress.ResName, temNewDress.LocationAdjust);

			// Particles play only when requested and when the template names both effects and
			// anchor points.
			if(isParticles && temNewDress.EffectName != string.Empty && temNewDress.EffectPoint != string.Empty)
			{
				// Effect names and anchor names pair by position: "spark,glow" with "hand,head"
				// plays spark at hand and glow at head.
				string[] effectPoints = temNewDress.EffectPoint.Split(new char[]{','});
				string[] effectNames =temNewDress.EffectName.Split(new char[]{','});
				
				for( var index = 0; index < effectNames.Length; index++)
				{
					if(!mEffectPoints.ContainsKey(effectPoints[index]))
					{
						mEffectPoints.Add(effectPoints[index], WJUtils.FindGameObjectByNameInAllChildren(gameObject, effectPoints[index]));
					}
					Common.ShowParticles(effectNames[index], mEffectPoints[effectPoints[index]], true, true);
				}
			}
		}
	}
	#endregion

	public virtual void PutonDress(E_DressUpType dressType, string dressKey, bool isParticles = false)
	{
		//1.移除当前小人身上佩戴的装备。
		this.RemoveDress(dressType);

		//2.判断dressKey是否为空。
		if(dressKey == string.Empty)
		{
			// Taking a slot off records the default's key, or an empty string, in mCurrentDresses,
			// while the empty dressKey is what gets saved below. On the next Awake, the default is
			// therefore loaded again.
			string loadDressKey = this.LoadDefaultDress(dressType);
			mCurrentDresses[dressType] = loadDressKey;
		}
		else
		{
			this.LoadNewDress(dressType, dressKey, isParticles);
			mCurrentDresses[dressType] = dressKey;
		}

		//3. 存储数据库中
		Singleton<GameProgressData>.Instance.SetDress(this.RoleKey, dressType.ToString(), dressKey);
	}

	public virtual void PutonDress(string dressTypeStr, string dressKey, bool isParticles = false)
	{
		// The string must be an enum name such as "Coat_M". Enum.Parse also accepts a numeric
		// string such as "4", and throws on anything else.
		this.PutonDress(ConversionDressUpToEnum(dressTypeStr), dressKey, isParticles);
	}

	/// <summary>
	/// Taking a slot off means putting on its default dress, not leaving the slot empty.
	/// </summary>
	public virtual void TakeoffDress(E_DressUpType dressType)
	{
		this.PutonDress(dressType, string.Empty);
	}

	public virtual void TakeoffDress(string dressTypeStr)
	{
		this.PutonDress(dressTypeStr, string.Empty);
	}

	//查询
	public string QueryDress(E_DressUpType dressType)
	{
		// Throws for Count, because only the seven real slots are keys.
		return mCurrentDresses[dressType];
	}

	//查询
	public string QueryDress(string dressTypeStr)
	{
		E_DressUpType dressType = ConversionDressUpToEnum(dressTypeStr);
		return mCurrentDresses[dressType];
	}

	public void HideShadow(float duration = 0.3f)
	{
		// Kills any tween already running on the shadow material before fading its alpha to 0 over
		// duration. The shadow is deactivated once the fade completes.
		mShadow.GetComponent<Renderer>().material.DOKill();
		mShadow.GetComponent<Renderer>().material.DOColor(new Color(1.0f, 1.0f, 1.0f, 0.0f),duration).OnComplete(
			delegate
			{
			  mShadow.SetActive(false);
			}
		);
	}

	public void ShowShadow()
	{
	}
	
	public void StopLastVoiceSound()
	{
		if(this.mLastVoiceSoundID != -1)
		{
			Common.StopSoundEffect(this.mLastVoiceSoundID);
		}
		// Resets to -1 even when nothing was playing, so a second call does nothing.
		this.mLastVoiceSoundID = -1;
	}

	public static E_DressUpType ConversionDressUpToEnum(string type)
	{
		return (E_DressUpType)Enum.Parse(typeof(E_DressUpType), type);
	}

	public static string ConversionDressUpToString(E_DressUpType type)
	{
		// Produces the same names that PutonDress uses as GameProgressData keys and that
		// SaveRolePList writes, so saved keys parse back through ConversionDressUpToEnum.
		return type.ToString();
	}
}

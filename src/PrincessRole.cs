/*
 * Builds a princess character from a template prefab, drives its outfit, accessories and makeup,
 * and restores the saved look in Awake. Changes flow through PutonDress: RemoveDress clears one
 * slot, LoadDefaultDress or LoadNewDress feed LoadDress, mCurrentDresses records the key, and
 * GameProgressData persists it. RemoveDress(int) and LoadOtherDress keep the one-piece Dress set
 * and the shirt/coat/pants/shoes set apart, and many slots share the princess_01 mesh and its
 * material indexes. SavePaint bakes painted makeup into textures, SaveMakeUp writes them, and the
 * plist methods export or import the whole look.
 */
using defined.RoleManage;
using TORVILOR;
using PlistCS;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;

/// <summary>
/// 公主角色
/// 麻了：一个类写完了3个类的功能
/// </summary>
public class PrincessRole : MonoBehaviour {
    #region 静态方法
    /// <summary>
    /// Instantiates the prefab named by the role template for key under parent, renames it to key
    /// and attaches T. If the object is active, Unity runs Awake inside AddComponent, so the saved
    /// outfit is already loaded when this returns. The key only picks the prefab and the object
    /// name; RoleKey still comes from mRoleKey.
    /// </summary>
    protected static T Create<T>(string key, GameObject parent) where T : PrincessRole {
        GameObject roleGO = WJUtils.InstantiatePrefab(RoleTemplate.Tem(key).PrefabPathName, parent);
        roleGO.name = key;
        T role = roleGO.AddComponent<T>();
        return role;
    }
    /// <summary>
    /// Swaps go for a new role under go's parent and copies its local position, scale and rotation.
    /// Destroy is deferred to the end of the frame, so the old and new objects coexist until then.
    /// </summary>
    protected static T Replace<T>(string key, GameObject go) where T : PrincessRole {
        T role = Create<T>(key, go.transform.parent.gameObject);
        role.transform.localPosition = go.transform.localPosition;
        role.transform.localScale = go.transform.localScale;
        role.transform.localRotation = go.transform.localRotation;
        Destroy(go);
        return role;
    }

    public static PrincessRole Create(string key, GameObject parent, bool isHignQualityModel = true) {
        return Create<PrincessRole>(key, parent);
    }
    public static PrincessRole Replace(string key, GameObject go, bool isHignQualityModel = true) {
        return Replace<PrincessRole>(key, go);
    }

    /// <summary>
    /// Overloads without a key use "1001", the same value mRoleKey starts with.
    /// </summary>
    public static PrincessRole Create(GameObject parent, bool isHignQualityModel = true) {
        return Create<PrincessRole>("1001", parent);
    }
    public static PrincessRole Replace(GameObject go, bool isHignQualityModel = true) {
        return Replace<PrincessRole>("1001", go);
    }
    #endregion 静态方法

    /// <summary>
    /// InitBones sets this to the direct child named Bip001. Its transforms form mBonesArray, which
    /// every skinned garment is bound to.
    /// </summary>
    public GameObject BonesRoot;//骨头

    //换装部位：索引--部位（不是物件）。人物每个装饰位置的GameObject存储起来
    protected Dictionary<E_DressUpType, List<GameObject>> mBindLocations;
    //不参与换装，只需要替换材质贴图的物体，索引--部位，aka：各种配饰(换装时会用到mBindLocations中记录的物体)
    protected Dictionary<E_DressUpType, GameObject> mLocationMaterialsObject;

    /// <summary>
    /// Holds bracelet_L and bracelet_R. Both are shown, hidden and given the same material
    /// together.
    /// </summary>
    protected List<GameObject> mBracelets;//这个装饰需要combine的，所以不能统一
    //可换装（顺着骨架，覆盖主体）的物件
    protected GameObject mClothObj;
    /// <summary>
    /// Each of these holds the single instance spawned for its slot, and RemoveDress destroys it.
    /// LoadDress and LoadOtherDress test them against null to decide what to spawn; Unity's null
    /// check also matches destroyed objects.
    /// </summary>
    protected GameObject mNecklaceObj;
    protected GameObject mBoots;
    protected GameObject mHat;
    protected GameObject mCrown;
    protected GameObject mCoat;
    protected GameObject mPants;

    //不可换装的物体
    //皮肤
    protected List<Material> mSkins;
    //脸上的颜料
    protected Material mFacePaint;
    //衬衫
    protected SkinnedMeshRenderer mShirt;

    //当前妆发（index：（int）枚举E_DressUpType的值，为了与化妆品共用（化妆品枚举的值比某些饰品枚举值大，所以不能共用）;value：穿戴的装饰的唯一key）
    // 穿戴 value = 装饰key
    // 卸载 value = string.Empty
    protected Dictionary<E_DressUpType, string> mCurrentDresses;

    // 化妆
    protected Dictionary<E_DressUpType, List<MakeUpElement>> mMakeUpElements;

    // 最基础的鞋材质（每次重置胖瘦时用）
    protected Material ShoesMaterial;

    //化妆资源存储（化妆整体效果：1+9个Texture(Texture可替换)。1个眼的化妆（Material可替换），多个面的化妆（Material不可替换）
    protected Dictionary<string, Material> mMakeup;

    /// <summary>
    /// Blob shadow created by InitShadow. A Dress template's LocationAdjust rescales it, and
    /// DOTween fades its alpha between 0 and 0.2.
    /// </summary>
    protected GameObject mShadow;
    //头发的SpringSkeleton组件，用来treat【据说有个bug：头发倒下时会有延迟】
    protected SpringSkeleton mHairSpringSkeleton;
    // 全部骨架
    protected Transform[] mBonesArray;
    #region 换装和卸载
    /*================================换装卸饰品=====================
     * PS：同一个部位的饰品可以叠加穿戴，穿不同位置的饰品可以叠加穿戴
     *     现在换妆前会自动卸载之前的，所以用不到叠加了
     */
    protected virtual void SaveDressedDressState(bool dressed) { // 是否穿了裙子
        // Persists whether the one-piece Dress set (true) or the casual set (false) is worn.
        // RemoveDress(int) writes it, and InitDresses reads it before restoring slots.
        Singleton<GameProgressData>.Instance.SetDressedDress(dressed);
    }
    /// <summary>
    /// Called with true when a hat-type crown is put on and with false after hair loads.
    /// InitDresses uses the stored value to decide whether Crown or Hair is restored last.
    /// </summary>
    protected virtual void SaveIsHairState(bool isHair) { // 是否戴了头发（true-hat / false-hair）
        Singleton<GameProgressData>.Instance.SetDressedHat(isHair);
    }
    /// <summary>
    /// Invoke and CancelInvoke target this method by name, so the string "ChangeHair" in LoadDress
    /// must match it. It turns the hair spring back on 0.8 s after a new hair or crown disabled it.
    /// </summary>
    protected void ChangeHair() {
        mHairSpringSkeleton.SetEnable(true);
    }

    /// <summary>
    /// Looks up the role's default for a slot with the key mRoleKey:TypeName, for example
    /// "1001:Hair", loads it and returns its DressKey. With no template, nothing is loaded and an
    /// empty key is returned.
    /// </summary>
    protected string LoadDefaultDress(E_DressUpType dressType) {
        DefaultDressupTemplate template = DefaultDressupTemplate.Tem(mRoleKey + ":" + dressType.ToString());
        if (template != null) {
            LoadDress(dressType, template.DressKey, template.ResName, template.LocationAdjust);
            return template.DressKey;
        }
        return string.Empty;
    }
    /// <summary>
    /// Loads the dress described by the DressupTemplate for dressKey, and does nothing if there is
    /// none. With isParticles, EffectName and EffectPoint are parallel comma lists: the i-th effect
    /// plays at the child named by the i-th point, so EffectPoint needs at least as many entries as
    /// EffectName. Point objects are searched for once and cached in mEffectPoints by name.
    /// </summary>
    protected void LoadNewDress(E_DressUpType dressType, string dressKey, bool isParticles = false) {
        DressupTemplate template = DressupTemplate.Tem(dressKey);
        if (template != null) {
            LoadDress(dressType, dressKey, template.ResName, template.LocationAdjust);
            if (isParticles && template.EffectName != string.Empty && template.EffectPoint != string.Empty) {// 引用逗号分割数组的
                string[] EffectPoint = template.EffectPoint.Split(',');
                string[] EffectName = template.EffectName.Split(',');
                for (int i = 0; i < EffectName.Length; i++) {
                    if (!mEffectPoints.ContainsKey(EffectPoint[i])) {
                        mEffectPoints.Add(EffectPoint[i], WJUtils.FindGameObjectByNameInAllChildren(gameObject, EffectPoint[i]));
                    }
                    Common.ShowParticles(EffectName[i], mEffectPoints[EffectPoint[i]], true, true);
                }
            }
        }
    }
    /// <summary>
    /// Main way to change a slot; the old item is always removed first. An empty key loads the role
    /// default and records that default's key. GameProgressData stores the key as passed, so a slot
    /// left on its default is saved as empty and resolved again on the next load.
    /// </summary>
    public virtual void PutonDress(E_DressUpType dressType, string dressKey, bool isParticles = false) {
        RemoveDress(dressType);
        if (dressKey == string.Empty) {
            string defaultDressKey = LoadDefaultDress(dressType);
            mCurrentDresses[dressType] = defaultDressKey;
        }
        else {
            LoadNewDress(dressType, dressKey, isParticles);
            mCurrentDresses[dressType] = dressKey;
        }
        Singleton<GameProgressData>.Instance.SetDress(RoleKey, dressType.ToString(), dressKey);
    }
    /// <summary>
    /// Parses the slot name with Enum.Parse, so the string must match an E_DressUpType member
    /// exactly.
    /// </summary>
    public virtual void PutonDress(string dressTypeStr, string dressKey, bool isParticles = false) {
        PutonDress(ConversionDressUpToEnum(dressTypeStr), dressKey, isParticles);
    }
    /// <summary>
    /// Taking off means going back to the slot's default, not to nothing, when a default template
    /// exists.
    /// </summary>
    public virtual void TakeoffDress(E_DressUpType dressType) {
        PutonDress(dressType, string.Empty);
    }
    /// <summary>
    /// Only this string overload puts the current hair back after removing a crown, because loading
    /// a hat-type crown removed the hair. The enum overload does not.
    /// </summary>
    public virtual void TakeoffDress(string dressTypeStr) {
        PutonDress(dressTypeStr, string.Empty);
        if (dressTypeStr == "Crown") {
            PutonDress(E_DressUpType.Hair, QueryDress(E_DressUpType.Hair));
        }
    }
    /// <summary>
    /// 卸载装扮
    /// </summary>
    /// <param name="dressType">装扮类型</param>
    protected void RemoveDress(E_DressUpType dressType) {
        //设置是否渲染可节约性能，因为后面会激活没启用的
        //删除物体会导致索引改变，所以需要倒序删除
        switch (dressType) {
            // Destruction is immediate, so mClothObj already reads as null for the rest of the
            // same call, which the Shoes branch of LoadDress checks.
            case E_DressUpType.Dress:
                if (mClothObj) {
                    //Destroy有延迟，比main后执行，导致死循环，所以改为立即销毁
                    //如果销毁之前重新创建，会导致bones索引变化，造成无法换装
                    DestroyImmediate(mClothObj);
                }
                break;
            case E_DressUpType.Necklace:
                if (mNecklaceObj) {
                    Destroy(mNecklaceObj);
                }
                break;
            // Resets both skin materials to the clean texture; LoadDress then lays the new skin
            // textures over them.
            case E_DressUpType.Skin:
                for (int i = 0; i < mSkins.Count; i++) {
                    mSkins[i].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
                }
                break;
            case E_DressUpType.Facepaint:
                mFacePaint.mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
                break;
            case E_DressUpType.Bracelets:
                for (int i = 0; i < mBracelets.Count; i++) {
                    mBracelets[i].SetActive(false);
                }
                break;
            // InitLocationMaterialDic maps Brow, Eyes and Eyelash to the princess_01 body mesh, so
            // this hides the whole mesh until the matching LoadDress branch reactivates it. An
            // empty resource name leaves it hidden.
            case E_DressUpType.Earring:
            case E_DressUpType.Brow:
            case E_DressUpType.Eyes:
            case E_DressUpType.Eyelash:
                mLocationMaterialsObject[dressType].SetActive(false);
                break;
            // Glove also maps to princess_01, so the same applies here.
            case E_DressUpType.Glove:
                mLocationMaterialsObject[dressType].SetActive(false);
                break;
            // Hides the princess_leg mesh, puts the shoes_null material into slot 0 and destroys
            // any separate boot object. Renderer.materials returns a copy of the array, which is
            // why it is edited and then assigned back.
            case E_DressUpType.Shoes:
                mLocationMaterialsObject[dressType].SetActive(false);
                Renderer shoes = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                Material[] materials = shoes.materials;
                materials[0] = Resources.Load<Material>("Entities/Character/Materials/shoes_null");
                shoes.materials = materials;
                if (mBoots) {
                    Destroy(mBoots);
                }
                break;
            // Crown instances live one level below the hair-code node under location_crown (see
            // LoadDress). So the first grandchild is destroyed under every child that has
            // children. A hat is a separate skinned object.
            case E_DressUpType.Crown:
                List<GameObject> bindLocation = mBindLocations[dressType];
                for (int i = 0; i < bindLocation.Count; i++) {
                    Transform dress = bindLocation[i].transform;
                    for (int j = 0; j < dress.childCount; j++) {//顶部装饰的左顶部还有个紧挨着的节点，需要清理掉
                        if (dress.GetChild(j).childCount != 0) {
                            GameObject child = dress.GetChild(j).GetChild(0).gameObject;
                            Destroy(child);
                        }
                    }
                }
                if (mHat) {
                    Destroy(mHat);
                }
                break;
            // A crown sits on a node chosen by the current hair, so it is cleared along with the
            // hair. The hair child is destroyed immediately; when new hair is then instantiated
            // under location_hair in the same call, the next removal's GetChild(0) finds the new
            // one.
            case E_DressUpType.Hair:
                RemoveDress(E_DressUpType.Crown);
                List<GameObject> bindLocation2 = mBindLocations[dressType];
                for (int i = 0; i < bindLocation2.Count; i++) {
                    GameObject dress = bindLocation2[i];
                    if (dress.transform.childCount > 0) {//头饰之前没卸载的需要删除
                        GameObject child = dress.transform.GetChild(0).gameObject;
                        DestroyImmediate(child);
                    }
                }
                break;
            // Slot 0 of the always-present shirt mesh goes to the empty shirt material; the shirt
            // object itself is never destroyed.
            case E_DressUpType.PrincessShirt:
                Material[] shirt = mShirt.materials;
                shirt[0] = Resources.Load<Material>("Entities/Character/Materials/shirt_m_null");
                mShirt.materials = shirt;
                break;
            case E_DressUpType.PrincessCoat:
                if (mCoat) {
                    Destroy(mCoat);
                }
                break;
            case E_DressUpType.PrincessPants:
                if (mPants) {
                    Destroy(mPants);
                }
                break;
            // mMakeup holds 11 entries keyed by MakeupFace names, so i from 0 to 10 maps to those
            // keys (for example, i = 3 gives "eyelineL"). All of them get the clean texture.
            case E_DressUpType.Makeup:
                for (int i = 0; i < mMakeup.Count; i++) {
                    mMakeup[ConversionMakeupFaceToString((MakeupFace)i)].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 穿戴装扮（不推荐调用。换装用使用 PutonDress 或者 TakeoffDress）
    /// </summary>
    /// <param name="dressType">装扮类型</param>
    /// <param name="dressKey">装扮唯一标识key</param>
    /// <param name="resName">绑定装扮资源的key</param>
    /// <param name="locationAdjust">Shadow调整位置</param>
    protected void LoadDress(E_DressUpType dressType, string dressKey, string resName, string locationAdjust) {//材质物体不需要切换，所以单独处理
        // Creates or re-materials the item for one slot. It neither removes the old item nor
        // updates mCurrentDresses, which is why PutonDress wraps it. Most branches do nothing when
        // resName, or dressKey for garments, is empty.
        switch (dressType) {
            // Putting on the Dress first strips the casual set via RemoveDress(2). resName is a
            // comma list of at least five entries: cloth prefab, necklace prefab, glove material,
            // bracelet material and shoes. For example, "d,n,g,b,s" loads d as the dress and
            // passes n, g, b and s to the four accessory branches.
            case E_DressUpType.Dress:
                if (dressKey != string.Empty) {
                    RemoveDress(2);

                    string[] resNames = resName.Split(',');
                    GameObject clothObj = WJUtils.InstantiatePrefab("Entities/Character/Prefab/" + resNames[0], gameObject);
                    mClothObj = WJUtils.Skin2Skeleton(clothObj, mBonesArray).gameObject;

                    // LocationAdjust is parsed as a Vector3 and used as the shadow's scale. The
                    // accessory calls below pass "0,0,0", which their branches ignore.
                    if (locationAdjust != string.Empty) {
                        mShadow.transform.localScale = WJUtils.ParseVector3String(locationAdjust);
                    }

                    //裙子自带项链、手套、手镯和鞋子，所以需要使用外部项链换裙子时，先卸载项链
                    RemoveDress(E_DressUpType.Necklace);
                    //穿裙子自带项链、手套、手镯、鞋子
                    LoadDress(E_DressUpType.Necklace, resNames[1], resNames[1], "0,0,0");
                    // These bundled accessories go through LoadDress directly, so mCurrentDresses
                    // keeps the Glove, Bracelets and Shoes keys from earlier PutonDress calls.
                    LoadDress(E_DressUpType.Glove, resNames[2], resNames[2], "0,0,0");
                    LoadDress(E_DressUpType.Bracelets, resNames[3], resNames[3], "0,0,0");
                    LoadDress(E_DressUpType.Shoes, resNames[4], resNames[4], "0,0,0");
                }
                break;
            // Skins the necklace prefab onto the shared bones. Callers must have removed the
            // previous necklace, as the Dress branch does just before.
            case E_DressUpType.Necklace:
                if (dressKey != string.Empty) {
                    GameObject necklacePrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/" + resName, gameObject);
                    mNecklaceObj = WJUtils.Skin2Skeleton(necklacePrefab, mBonesArray).gameObject;
                }
                break;
            // resName lists texture paths separated by commas, and entry i goes to mSkins[i].
            // mSkins holds two materials, so more than two entries throw. Worn pants take the
            // first texture on their material 1, and any exception there is swallowed.
            case E_DressUpType.Skin:
                if (resName != string.Empty) {
                    string[] skinTextures = resName.Split(',');
                    for (int i = 0; i < skinTextures.Length; i++) {
                        mSkins[i].mainTexture = Resources.Load<Texture>(skinTextures[i]);
                    }
                    if (mPants) {
                        try {
                            Renderer pants = mPants.GetComponent<Renderer>();
                            pants.materials[1].mainTexture = Resources.Load<Texture>(skinTextures[0]);
                        }
                        catch { }
                    }
                }
                break;
            case E_DressUpType.Eyeline:
            case E_DressUpType.Eyeshadow:
            case E_DressUpType.Blusher:
            case E_DressUpType.Lipstick:
            case E_DressUpType.Lipgloss:
                //抛出由子类处理
                break;
            // Indexes into princess_01's material array follow the mesh: 0 and 1 skin, 2 eyes, 3
            // brow, 4 eyelash, 5 facepaint, 6 glove. Brow, Eyes and Eyelash take resName as a full
            // resource path, while Glove and Bracelets prefix it with
            // Entities/Character/Materials/.
            case E_DressUpType.Brow:
                if (resName != string.Empty) {
                    Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                    Material[] materials = renderer.materials;
                    materials[3] = Resources.Load<Material>(resName);
                    renderer.materials = materials;
                    mLocationMaterialsObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpType.Eyes:
                if (resName != string.Empty) {
                    Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                    Material[] materials = renderer.materials;
                    materials[2] = Resources.Load<Material>(resName);
                    renderer.materials = materials;
                    mLocationMaterialsObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpType.Eyelash:
                if (resName != string.Empty) {
                    Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                    Material[] materials = renderer.materials;
                    materials[4] = Resources.Load<Material>(resName);
                    renderer.materials = materials;
                    mLocationMaterialsObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpType.Glove:
                if (resName != string.Empty) {
                    Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                    Material[] materials = renderer.materials;
                    materials[6] = Resources.Load<Material>("Entities/Character/Materials/" + resName);
                    renderer.materials = materials;
                    mLocationMaterialsObject[dressType].SetActive(true);
                }
                break;
            // A resource name containing "princess" is a separate skinned boot; the leg mesh then
            // stays visible only while a Dress cloth exists. Any other name is a material for slot
            // 0 of the leg mesh and is kept in ShoesMaterial.
            case E_DressUpType.Shoes://部分鞋子穿戴会有卸载动画(现在脱鞋时会卸载)
                if (resName != string.Empty) {
                    if (resName.Contains("princess")) {//独立鞋子资源名以princess开头
                        GameObject bootsPrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/" + resName, gameObject);
                        mBoots = WJUtils.Skin2Skeleton(bootsPrefab, mBonesArray).gameObject;
                        mLocationMaterialsObject[dressType].SetActive(mClothObj != null);
                    }
                    else {
                        Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                        Material[] materials = renderer.materials;
                        ShoesMaterial = materials[0] = Resources.Load<Material>("Entities/Character/Materials/" + resName);
                        renderer.materials = materials;
                        mLocationMaterialsObject[dressType].SetActive(true);
                    }
                }
                break;
            // Earring has a single material, which is replaced outright with the loaded one.
            case E_DressUpType.Earring:
                if (resName != string.Empty) {
                    Renderer renderer = mLocationMaterialsObject[dressType].GetComponent<Renderer>();
                    Material material = renderer.material;
                    material = Resources.Load<Material>(resName);
                    renderer.material = material;
                    mLocationMaterialsObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpType.Bracelets:
                if (resName != string.Empty) {
                    for (int i = 0; i < mBracelets.Count; i++) {
                        mBracelets[i].SetActive(true);
                        mBracelets[i].GetComponent<Renderer>().material = Resources.Load<Material>("Entities/Character/Materials/" + resName);
                    }
                }
                break;
            case E_DressUpType.Facepaint:
                if (resName != string.Empty) {//脸上BLINK特效
                    mFacePaint.mainTexture = Resources.Load<Texture>(resName);
                }
                break;
            // A dressKey containing "hat" marks a hat: hair is removed, the hat is skinned to the
            // bones and the hat flag is saved. Other crowns are placed on a hair-specific node, so
            // the hair is rebuilt first.
            case E_DressUpType.Crown:
                if (resName != string.Empty) {
                    if (dressKey.Contains("hat")) {//头部挂饰等有与发型冲突的卸载头发
                        RemoveDress(E_DressUpType.Hair);
                        GameObject hatGo = WJUtils.InstantiatePrefab(resName, gameObject);
                        mHat = WJUtils.Skin2Skeleton(hatGo, mBonesArray).gameObject;
                        SaveIsHairState(true);
                    }
                    else {
                        RemoveDress(E_DressUpType.Hair);//此类首饰会挡住头发，所以先删除头发
                        //有些头饰会盖住某些发型，需要重新绑定头饰的位置
                        string hairKey = QueryDress(E_DressUpType.Hair);
                        DressupTemplate hair = DressupTemplate.Tem(hairKey);
                        GameObject hairObj = mBindLocations[E_DressUpType.Hair][0];
                        hairObj = WJUtils.InstantiatePrefab(hair.ResName, hairObj);
                        //头发的头饰（发卡）也需要spring，头饰需要美术处理挂载点
                        CancelInvoke("ChangeHair");
                        SpringSkeleton springSkeleton = hairObj.GetComponent<SpringSkeleton>();
                        if (springSkeleton != null) {
                            mHairSpringSkeleton = springSkeleton;
                            mHairSpringSkeleton.SetEnable(false);
                            Invoke("ChangeHair", 0.8f);
                        }
                        // hairCode is the hair key from its last underscore on; for example,
                        // "hair_03" gives "_03". The crown is instantiated under the child of
                        // location_crown with that name, so every hair needs a matching node. A
                        // key without '_' makes LastIndexOf return -1 and Substring throw.
                        string hairCode = hairKey.Substring(hairKey.LastIndexOf('_'));
                        List<GameObject> bindLocation = mBindLocations[dressType];
                        for (int i = 0; i < bindLocation.Count; i++) {
                            GameObject dress = bindLocation[i];
                            dress = WJUtils.FindGameObjectByName(dress, hairCode);
                            mCrown = WJUtils.InstantiatePrefab(resName, dress);
                        }
                    }
                }
                break;
            // Each hair bind location gets a fresh hair instance, with the same spring delay
            // handling as for crowns, and the hat flag is saved as false.
            case E_DressUpType.Hair:
                if (resName != string.Empty) {
                    List<GameObject> bindLocation = mBindLocations[dressType];
                    for (int i = 0; i < bindLocation.Count; i++) {
                        GameObject dress = bindLocation[i];
                        dress = WJUtils.InstantiatePrefab(resName, dress);
                        //和 Crown 的逻辑有重合
                        CancelInvoke("ChangeHair");
                        SpringSkeleton springSkeleton = dress.GetComponent<SpringSkeleton>();
                        if (springSkeleton != null) {
                            mHairSpringSkeleton = springSkeleton;
                            mHairSpringSkeleton.SetEnable(false);
                            Invoke("ChangeHair", 0.8f);
                        }
                    }
                    SaveIsHairState(false);
                    // RemoveDress(Hair) also cleared the crown, so a recorded non-hat crown is put
                    // back. It goes on the node named by the new hair's code, taken from dressKey
                    // the same way as in the Crown branch.
                    string crown = QueryDress(E_DressUpType.Crown);
                    if (crown != string.Empty && !crown.Contains("hat")) {
                        string hairCode = dressKey.Substring(dressKey.LastIndexOf('_'));
                        List<GameObject> bindLocation2 = mBindLocations[E_DressUpType.Crown];
                        for (int i = 0; i < bindLocation2.Count; i++) {
                            GameObject dress = bindLocation2[i];
                            dress = WJUtils.FindGameObjectByName(dress, hairCode);
                            DressupTemplate template = DressupTemplate.Tem(crown);
                            mCrown = WJUtils.InstantiatePrefab(template.ResName, dress);
                        }
                    }
                }
                break;
            // Any casual piece first strips the Dress set through RemoveDress(1). LoadOtherDress
            // then fills the other casual parts so the outfit is complete.
            case E_DressUpType.PrincessShirt:
                if (dressKey != string.Empty) {
                    RemoveDress(1);//换其他衣服时需要卸载裙子 上身，下身的服饰重叠后会至其他服饰无法显示
                    Material[] shirt = mShirt.materials;
                    shirt[0] = Resources.Load<Material>(resName);
                    mShirt.materials = shirt;
                    LoadOtherDress(E_DressUpType.PrincessShirt);
                }
                break;
            case E_DressUpType.PrincessCoat:
                if (dressKey != string.Empty) {
                    RemoveDress(1);
                    GameObject coat = WJUtils.InstantiatePrefab(resName, gameObject);
                    mCoat = WJUtils.Skin2Skeleton(coat, mBonesArray).gameObject;
                    LoadOtherDress(E_DressUpType.PrincessCoat);
                }
                break;
            // Pants hide the leg mesh and take the current skin's first texture on their material
            // 1, the same link the Skin branch keeps from the other side. Errors there are
            // swallowed.
            case E_DressUpType.PrincessPants:
                if (dressKey != string.Empty) {
                    RemoveDress(1);
                    GameObject pants = WJUtils.InstantiatePrefab(resName, gameObject);
                    mPants = WJUtils.Skin2Skeleton(pants, mBonesArray).gameObject;
                    LoadOtherDress(E_DressUpType.PrincessPants);
                    mLocationMaterialsObject[E_DressUpType.Shoes].SetActive(false);
                    if (mPants) {//设置裤子颜色
                        string skinKey = QueryDress(E_DressUpType.Skin);
                        DressupTemplate skin = DressupTemplate.Tem(skinKey);
                        if (skin != null) {
                            try {
                                Renderer pants_mr = mPants.GetComponent<Renderer>();
                                pants_mr.materials[1].mainTexture = Resources.Load<Texture>(skin.ResName.Split(',')[0]);
                            }
                            catch { }
                        }
                    }
                }
                break;
            // resName is a comma list indexed by MakeupFace. Index 1 (eyes) names a material
            // placed in slot 2 of the eyes mesh; every other index names a texture for the mMakeup
            // entry of that name. For "a,b,c", a goes to brow, b is the eyes material and c goes
            // to eyelash; at most 11 entries fit.
            case E_DressUpType.Makeup:
                if (resName != string.Empty) {
                    string[] resNames = resName.Split(',');
                    for (int i = 0; i < resNames.Length; i++) {
                        if (i == 1) {
                            string path = "Entities/Character/Materials/";
                            Renderer renderer = mLocationMaterialsObject[E_DressUpType.Eyes].GetComponent<Renderer>();
                            Material[] materials = renderer.materials;
                            materials[2] = Resources.Load<Material>(path + resNames[i]);
                            renderer.materials = materials;
                        }
                        else {
                            string path = "Entities/Character/Texture/";
                            mMakeup[ConversionMakeupFaceToString((MakeupFace)i)].mainTexture = Resources.Load<Texture>(path + resNames[i]);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Type 1 strips the Dress set: dress, necklace and bracelets go, and the glove falls back to
    /// its default via PutonDress. Unless the recorded shoes are a princess boot, the leg shoes are
    /// replaced by the princess_shoe_01 boot. Type 2 strips shirt material, coat, pants and shoes.
    /// Each type saves which set is now worn; other values do nothing.
    /// </summary>
    protected void RemoveDress(int type)// 卸载一套（type : 1-普通装扮 / 2-礼服）
    {
        if (type == 1) {
            SaveDressedDressState(false);
            RemoveDress(E_DressUpType.Dress);
            RemoveDress(E_DressUpType.Necklace);
            RemoveDress(E_DressUpType.Bracelets);
            PutonDress(E_DressUpType.Glove, string.Empty);

            if (!QueryDress(E_DressUpType.Shoes).Contains("princess")) {
                RemoveDress(E_DressUpType.Shoes);
                GameObject originalShoes = WJUtils.InstantiatePrefab("Entities/Character/Prefab/princess_shoe_01", gameObject);
                mBoots = WJUtils.Skin2Skeleton(originalShoes, mBonesArray).gameObject;
            }
        }
        else if (type == 2) {
            SaveDressedDressState(true);
            RemoveDress(E_DressUpType.PrincessCoat);
            RemoveDress(E_DressUpType.PrincessPants);
            RemoveDress(E_DressUpType.PrincessShirt);
            RemoveDress(E_DressUpType.Shoes);
        }
    }

    /// <summary>
    /// 加载当前选择装扮以外的装扮 
    /// </summary>
    /// <param name="type">当前加载的装扮</param>
    protected void LoadOtherDress(E_DressUpType type) {
        // Fills every casual slot except the one being loaded. Missing pants come from the
        // recorded key or princess_pants_01 and hide the leg mesh, and a coat appears only if one
        // is recorded. The shirt material is always reapplied (shirt_m_01 by default), and missing
        // boots come from the recorded key or princess_shoe_01. For example, putting on a coat
        // with nothing else recorded yields default pants, shirt and boots.
        if (mPants == null && type != E_DressUpType.PrincessPants) {
            string pantsKey = QueryDress(E_DressUpType.PrincessPants);
            if (pantsKey == string.Empty) {
                GameObject originalPants = WJUtils.InstantiatePrefab("Entities/Character/Prefab/princess_pants_01", gameObject);
                mPants = WJUtils.Skin2Skeleton(originalPants, mBonesArray).gameObject;
            }
            else {
                DressupTemplate template = DressupTemplate.Tem(pantsKey);
                GameObject pantsPrefab = WJUtils.InstantiatePrefab(template.ResName, gameObject);
                mPants = WJUtils.Skin2Skeleton(pantsPrefab, mBonesArray).gameObject;
            }
            mLocationMaterialsObject[E_DressUpType.Shoes].SetActive(false);
        }
        if (mCoat == null && type != E_DressUpType.PrincessCoat) {
            string coatKey = QueryDress(E_DressUpType.PrincessCoat);
            if (coatKey != string.Empty) {
                DressupTemplate template = DressupTemplate.Tem(coatKey);
                GameObject coatPrefab = WJUtils.InstantiatePrefab(template.ResName, gameObject);
                mCoat = WJUtils.Skin2Skeleton(coatPrefab, mBonesArray).gameObject;
            }
        }
        if (type != E_DressUpType.PrincessShirt) {
            string shirtKey = QueryDress(E_DressUpType.PrincessShirt);
            if (shirtKey == string.Empty) {
                Material[] shirt = mShirt.materials;
                shirt[0] = Resources.Load<Material>("Entities/Character/Materials/shirt_m_01");
                mShirt.materials = shirt;
            }
            else {
                DressupTemplate template = DressupTemplate.Tem(shirtKey);
                Material[] shirt = mShirt.materials;
                shirt[0] = Resources.Load<Material>(template.ResName);
                mShirt.materials = shirt;
            }
        }
        if (mBoots == null && type != E_DressUpType.Shoes) {
            string shoesKey = QueryDress(E_DressUpType.Shoes);
            if (shoesKey == string.Empty) {
                GameObject originalShoes = WJUtils.InstantiatePrefab("Entities/Character/Prefab/princess_shoe_01", gameObject);
                mBoots = WJUtils.Skin2Skeleton(originalShoes, mBonesArray).gameObject;
            }
            else {
                DressupTemplate template = DressupTemplate.Tem(shoesKey);
                GameObject shoesPrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/" + template.ResName, gameObject);
                mBoots = WJUtils.Skin2Skeleton(shoesPrefab, mBonesArray).gameObject;
            }
        }
    }
    /// <summary>
    /// 查询当前装扮
    /// </summary>
    /// <param name="dressType">装扮类型</param>
    /// <returns>装扮唯一标识key</returns>
    public string QueryDress(E_DressUpType dressType) {
        // From SuperAwake on, every member from Brow to Makeup is a key, with string.Empty meaning
        // nothing recorded. Any other value throws KeyNotFoundException.
        return mCurrentDresses[dressType];
    }
    public string QueryDress(string dressTypeStr) {
        E_DressUpType dressType = ConversionDressUpToEnum(dressTypeStr);
        return mCurrentDresses[dressType];
    }

    /// <summary>
    /// 刷妆操作
    /// </summary>
    /// <param name="collisionPos">笔尖碰撞点</param>
    /// <param name="dressTypeStr">装扮类型</param>
    /// <param name="dressKey">笔刷key</param>
    /// <returns></returns>
    public bool PaintBrush(Vector3 collisionPos, string dressTypeStr, string dressKey) {
        // As written, the result is always false; the switch changes nothing for the five brush
        // types. An unknown type string throws from Enum.Parse.
        bool isMax = false;
        E_DressUpType dressType = ConversionDressUpToEnum(dressTypeStr);
        switch (dressType) {
            case E_DressUpType.Eyeline:
            case E_DressUpType.Eyeshadow:
            case E_DressUpType.Blusher:
            case E_DressUpType.Lipstick:
            case E_DressUpType.Lipgloss:
                //抛出由子类处理
                break;
        }
        return isMax;
    }
    /// <summary>
    /// 保存刷妆
    /// </summary>
    /// <param name="dressTypeStr">装扮类型</param>
    public void SavePaint(string dressTypeStr) {
        // Bakes each painted element of the slot. Its _MainTex, _TargetTex and _DrawTex are drawn
        // through the CanvasCleanEffectSave shader into a temporary ARGB32 render texture of the
        // source size, then read back into the element's saveTexture. Lipstick and Lipgloss share
        // one element, so saving either marks the same one.
        E_DressUpType dressType = ConversionDressUpToEnum(dressTypeStr);
        List<MakeUpElement> makeups = mMakeUpElements[dressType];
        Material instMaterial = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));
        for (int i = 0; i < makeups.Count; i++) {
            GameObject target = makeups[i].target;
            instMaterial.SetTexture("_MainTex", target.GetComponent<Renderer>().material.GetTexture("_MainTex"));
            instMaterial.SetTexture("_TargetTex", target.GetComponent<Renderer>().material.GetTexture("_TargetTex"));
            instMaterial.SetTexture("_DrawTex", target.GetComponent<Renderer>().material.GetTexture("_DrawTex"));
            instMaterial.SetFloat("_BeginDraw", 1);
            Texture src = target.GetComponent<Renderer>().material.GetTexture("_MainTex");
            // The previously active render texture is kept and restored afterwards, so later
            // rendering does not stay pointed at the temporary target.
            RenderTexture prev = RenderTexture.active;
            RenderTexture blitter = new RenderTexture(src.width, src.height, 0, RenderTextureFormat.ARGB32);
            blitter.Create();
            RenderTexture.active = blitter;
            GL.PushMatrix();
            // LoadPixelMatrix(0, w, h, 0) puts the origin at the top left in pixels, so Rect(0, 0,
            // w, h) covers the whole target. ReadPixels then needs saveTexture to be at least as
            // large as the source.
            GL.LoadPixelMatrix(0, blitter.width, blitter.height, 0);
            Graphics.DrawTexture(new Rect(0, 0, src.width, src.height), src, instMaterial);
            GL.PopMatrix();
            Texture2D m_newTex = makeups[i].saveTexture;
            m_newTex.ReadPixels(new Rect(0, 0, blitter.width, blitter.height), 0, 0);
            m_newTex.Apply();
            RenderTexture.active = prev;
            blitter.Release();
            Destroy(blitter);
            // SaveMakeUp checks isSaved before writing the texture to disk.
            makeups[i].isSaved = true;
        }
        // One material serves all elements and is destroyed once after the loop.
        Destroy(instMaterial);
    }
    /// <summary>
    /// 保存妆
    /// </summary>
    public void SaveMakeUp() {
        // Writes each baked texture under its target object's name, such as eyeline_R.
        // SaveRolePList later looks for persistentDataPath/<name>.png, and ClearDressSave removes
        // the same seven names. The shared lipstick element is visited once for each of its two
        // slots.
        foreach (KeyValuePair<E_DressUpType, List<MakeUpElement>> pair in mMakeUpElements) {
            for (int i = 0; i < pair.Value.Count; i++) {
                if (pair.Value[i].isSaved) {
                    GameUtils.SaveTextureToPersistent(pair.Value[i].saveTexture, pair.Value[i].target.name);
                }
            }
        }
    }
    #endregion 换装和卸载

    #region 影子
    /// <summary>
    /// The shadow starts white with alpha 0, so it stays invisible until ShowShadow fades it to
    /// 0.2.
    /// </summary>
    protected void InitShadow() {
        mShadow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/shadow", gameObject);
        mShadow.transform.localScale = new Vector3(1.2f, 1.0f, 1.6f);
        mShadow.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }
    /// <summary>
    /// DOKill first stops any running fade on the material, so a pending show or hide cannot finish
    /// over this one. The object is deactivated only after the fade reaches alpha 0.
    /// </summary>
    public void HideShadow(float duration = 0.3f) {
        mShadow.GetComponent<Renderer>().material.DOKill();
        mShadow.GetComponent<Renderer>().material.DOColor(new Color(1.0f, 1.0f, 1.0f, 0.0f), duration).OnComplete(() => { mShadow.SetActive(false); });
    }
    /// <summary>
    /// The shadow is activated before fading so the tween is visible. Killing tweens also drops a
    /// pending hide completion that would otherwise deactivate it.
    /// </summary>
    public void ShowShadow() {
        mShadow.SetActive(true);
        mShadow.GetComponent<Renderer>().material.DOKill();
        mShadow.GetComponent<Renderer>().material.DOColor(new Color(1.0f, 1.0f, 1.0f, 0.2f), 0.3f);
    }
    #endregion 影子

    #region 檐妆
    /// <summary>
    /// Keys match MakeupFace names so the Makeup branches can look them up through
    /// ConversionMakeupFaceToString. Brow, eyes, eyelash and facepaint are princess_01 materials 3,
    /// 2, 4 and 5; the rest are the single materials of separate meshes.
    /// </summary>
    private void InitMakeupFace() {//和 角色妆的基础材质初始化 重复代码有点多
        mMakeup = new Dictionary<string, Material>();
        GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess_01");
        mMakeup.Add("brow", go.GetComponent<Renderer>().materials[3]);
        mMakeup.Add("eyes", go.GetComponent<Renderer>().materials[2]);
        mMakeup.Add("eyelash", go.GetComponent<Renderer>().materials[4]);
        mMakeup.Add("eyelineL", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_L").GetComponent<Renderer>().material);
        mMakeup.Add("eyelineR", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_R").GetComponent<Renderer>().material);
        mMakeup.Add("eyeshadowL", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_L").GetComponent<Renderer>().material);
        mMakeup.Add("eyeshadowR", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_R").GetComponent<Renderer>().material);
        mMakeup.Add("blusherL", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_L").GetComponent<Renderer>().material);
        mMakeup.Add("blusherR", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_R").GetComponent<Renderer>().material);
        mMakeup.Add("lipstick", WJUtils.FindGameObjectByNameInAllChildren(gameObject, "lipstick").GetComponent<Renderer>().material);
        mMakeup.Add("facepaint", go.GetComponent<Renderer>().materials[5]);
    }
    #endregion 檐妆

    #region 角色静态常量和变量
    /// <summary>
    /// Prefix for DefaultDressupTemplate keys and the role id used for every GameProgressData read
    /// and write.
    /// </summary>
    protected string mRoleKey = "1001";
    public string RoleKey {
        get {
            return mRoleKey;
        }
    }
    // 何时播放语音的开关（如果想在类外面修改这个值 那么需要改成类似基类的调用方式： IsPlayVoice 是个属性,isPlayVoice是里面的成员）
    public bool NeedVoice { get; set; }

    /// <summary>
    /// Cache of effect spawn points by name, filled on first use in LoadNewDress.
    /// </summary>
    protected Dictionary<string, GameObject> mEffectPoints = new Dictionary<string, GameObject>();

    /// <summary>
    /// -1 means no voice is tracked; StopLastVoiceSound stops the tracked one and resets the id.
    /// </summary>
    protected int mLastVoiceSoundID = -1;//最后一个语音的音效的ID
    #endregion 角色静态常量和变量

    #region 基础生命周期和初始化
    /// <summary>
    /// These Unity messages only forward to the virtual Super methods, so subclasses extend
    /// start-up and teardown by overriding those.
    /// </summary>
    void Awake() {
        SuperAwake();
    }
    void Start() {
        SuperStart();
    }
    void OnDestroy() {
        SuperDestroy();
    }
    #region Alternative
    /// <summary>
    /// Every slot from 1 to Count-1 starts as empty before anything reads mCurrentDresses. The Init
    /// calls then run in dependency order: bones before anything is skinned, the shadow before a
    /// Dress rescales it, and bind points and material maps before InitDresses puts clothes on.
    /// </summary>
    protected virtual void SuperAwake() {
        NeedVoice = true;

        mCurrentDresses = new Dictionary<E_DressUpType, string>();
        for (int i = 1; i < (int)E_DressUpType.Count; i++) {
            E_DressUpType dressType = (E_DressUpType)i;
            mCurrentDresses.Add(dressType, string.Empty);
        }

        InitMakeUp();
        InitMakeupFace();
        InitBones();
        InitShadow();
        InitBindLocations();
        InitLocationMaterialDic();
        InitDresses();
    }
    protected virtual void SuperStart() { }
    protected virtual void SuperDestroy() {
        StopLastVoiceSound();//防止在剧情中手动穿脱需要播放语音的衣服时，语音漏播
    }
    #endregion Alternative

    /// <summary>
    /// Only Crown and Hair have bind locations, each a one-element list; looking up any other slot
    /// in mBindLocations throws.
    /// </summary>
    protected void InitBindLocations() {// 将index和GameObject存储起来
        mBindLocations = new Dictionary<E_DressUpType, List<GameObject>>();

        List<GameObject> bindCrown = new List<GameObject>();
        bindCrown.Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_crown"));
        mBindLocations.Add(E_DressUpType.Crown, bindCrown);

        List<GameObject> bindHair = new List<GameObject>();
        bindHair.Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair"));
        mBindLocations.Add(E_DressUpType.Hair, bindHair);
    }
    /// <summary>
    /// Glove, Eyes, Brow, Eyelash and Facepaint all point at the princess_01 body mesh, so hiding
    /// one hides them all. Shoes uses princess_leg and Earring its own mesh. Skin uses materials 0
    /// and 1 of the same renderer, and face paint material 5.
    /// </summary>
    protected void InitLocationMaterialDic() {
        mLocationMaterialsObject = new Dictionary<E_DressUpType, GameObject>();
        GameObject princess_01 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess_01");
        mLocationMaterialsObject.Add(E_DressUpType.Eyes, princess_01);
        mLocationMaterialsObject.Add(E_DressUpType.Brow, princess_01);
        mLocationMaterialsObject.Add(E_DressUpType.Eyelash, princess_01);
        mLocationMaterialsObject.Add(E_DressUpType.Facepaint, princess_01);
        mLocationMaterialsObject.Add(E_DressUpType.Glove, princess_01);
        mLocationMaterialsObject.Add(E_DressUpType.Shoes, WJUtils.FindGameObjectByNameInAllChildren(gameObject, "princess_leg"));
        mLocationMaterialsObject.Add(E_DressUpType.Earring, WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eraringMesh"));
        mBracelets = new List<GameObject>();
        mBracelets.Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bracelet_L"));
        mBracelets.Add(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bracelet_R"));

        mFacePaint = princess_01.GetComponent<Renderer>().materials[5];
        mSkins = new List<Material>();
        mSkins.Add(princess_01.GetComponent<Renderer>().materials[0]);
        mSkins.Add(princess_01.GetComponent<Renderer>().materials[1]);
    }
    /// <summary>
    /// The shirt must exist before any PutonDress, since LoadOtherDress edits mShirt. Both flags
    /// are read before the loop because loading slots overwrites them: RemoveDress(1) and
    /// RemoveDress(2) save the dress flag, and hair loading saves the hat flag as false.
    /// </summary>
    protected void InitDresses() {
        GameObject shirtPrefab = WJUtils.InstantiatePrefab("Entities/Character/Prefab/Princess_shirt", gameObject);
        mShirt = WJUtils.Skin2Skeleton(shirtPrefab, mBonesArray);

        bool isDressedDress = Singleton<GameProgressData>.Instance.IsDressedDress();
        bool isHat = Singleton<GameProgressData>.Instance.IsDressedHat();
        // Restores every slot in enum order, and an empty saved key gives the default. Pants (20)
        // load after Dress (14) and strip it, so the chosen set is applied again below.
        for (int i = 1; i < (int)E_DressUpType.Count; i++) {
            E_DressUpType dressType = (E_DressUpType)i;
            PutonDress(dressType, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, dressType.ToString()));
        }
        // Re-applying the worn set last makes it win over whatever the loop left, since each set's
        // loader strips the other.
        if (isDressedDress) {// 穿裙子 / 未穿裙子 的语句不要弄反
            PutonDress(E_DressUpType.Dress, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpType.Dress.ToString()));
        }
        else {
            PutonDress(E_DressUpType.PrincessPants, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpType.PrincessPants.ToString()));
        }
        // A hat must likewise come after the hair, because hair loading resets the hat flag and
        // clears the crown.
        if (isHat) {
            PutonDress(E_DressUpType.Crown, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpType.Crown.ToString()));
        }
        else {
            PutonDress(E_DressUpType.Hair, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpType.Hair.ToString()));
        }
        // On first run the coat is added once and the flag cleared, so later starts keep whatever
        // was chosen.
        if (Singleton<GameProgressData>.Instance.IsFirstRun()) {
            Singleton<GameProgressData>.Instance.SetIsFirstRun(false);
            PutonDress(E_DressUpType.PrincessCoat, "Princess_coat_01");
        }
    }
    /// <summary>
    /// Each painted slot lists its canvas elements right, then left. Lipgloss reuses the lipstick
    /// element, so both slots paint and save the same object. Every target gets its XMCanvas
    /// default material before use.
    /// </summary>
    protected void InitMakeUp() {
        mMakeUpElements = new Dictionary<E_DressUpType, List<MakeUpElement>>();
        //控制 canvas材质效果
        List<MakeUpElement> eyeline = new List<MakeUpElement>();
        eyeline.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_R")));
        eyeline.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeline_L")));
        mMakeUpElements.Add(E_DressUpType.Eyeline, eyeline);

        List<MakeUpElement> eyeshadow = new List<MakeUpElement>();
        eyeshadow.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_R")));
        eyeshadow.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "eyeshadow_L")));
        mMakeUpElements.Add(E_DressUpType.Eyeshadow, eyeshadow);

        List<MakeUpElement> blusher = new List<MakeUpElement>();
        blusher.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_R")));
        blusher.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "blusher_L")));
        mMakeUpElements.Add(E_DressUpType.Blusher, blusher);

        List<MakeUpElement> lipstick = new List<MakeUpElement>();
        MakeUpElement lipstickElement = new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "lipstick"));
        lipstick.Add(lipstickElement);
        mMakeUpElements.Add(E_DressUpType.Lipstick, lipstick);

        List<MakeUpElement> lioss = new List<MakeUpElement>();
        lioss.Add(lipstickElement);
        mMakeUpElements.Add(E_DressUpType.Lipgloss, lioss);
        // =============================
        for (int i = 1; i < (int)E_DressUpType.Count; i++) {
            E_DressUpType dressType = (E_DressUpType)i;
            if (dressType == E_DressUpType.Eyeline || dressType == E_DressUpType.Eyeshadow || dressType == E_DressUpType.Blusher || dressType == E_DressUpType.Lipstick || dressType == E_DressUpType.Lipgloss) {
                List<MakeUpElement> list = mMakeUpElements[dressType];
                for (int n = 0; n < list.Count; n++) {
                    GameObject makeup = list[n].target;
                    makeup.GetComponent<XMCanvas>().SetDefaultCanvasMaterial();
                }
            }
        }
    }
    /// <summary>
    /// GetComponentsInChildren includes Bip001 itself, so the array holds the root and every bone
    /// under it; Skin2Skeleton binds new garments to this array.
    /// </summary>
    protected void InitBones() {
        BonesRoot = transform.Find("Bip001").gameObject;
        mBonesArray = BonesRoot.GetComponentsInChildren<Transform>();
    }
    #endregion 基础生命周期和初始化

    #region 保存配置
    /// <summary>
    /// 清除穿戴的装扮（数据清理，包含所有人，此处未用）
    /// </summary>
    public void ClearDressSave(string _roleKey) {
        // Clears every slot in progress data for the given role, not for this instance. It also
        // deletes the seven painted textures, whose file names carry no role.
        for (int i = 1; i < (int)E_DressUpType.Count; i++) {
            string dressType = ConversionDressUpToString((E_DressUpType)i);
            Singleton<GameProgressData>.Instance.ClearDress(_roleKey, dressType);
        }
        GameUtils.RemoveTextureToPersistent("eyeline_R");
        GameUtils.RemoveTextureToPersistent("eyeline_L");
        GameUtils.RemoveTextureToPersistent("eyeshadow_R");
        GameUtils.RemoveTextureToPersistent("eyeshadow_L");
        GameUtils.RemoveTextureToPersistent("blusher_R");
        GameUtils.RemoveTextureToPersistent("blusher_L");
        GameUtils.RemoveTextureToPersistent("lipstick");
    }

    /// <summary>
    /// 生成plist
    /// </summary>
    /// <param name="destDirectory"></param>
    public void SaveRolePList(string destDirectory) {
        // The plist holds RoleKey plus one entry per slot. Painted slots list the names of
        // textures copied from persistentDataPath into destDirectory; other slots store their
        // recorded key. Empty keys and painted slots with no saved file are left out, giving for
        // example {RoleKey: 1001, Hair: hair_02, Eyeline: [eyeline_R, eyeline_L]}.
        Dictionary<string, object> rolePlist = new Dictionary<string, object>();
        rolePlist.Add("RoleKey", RoleKey);
        for (int i = 1; i < (int)E_DressUpType.Count; i++) {
            E_DressUpType dressType = (E_DressUpType)i;
            string dressTypeStr = ConversionDressUpToString(dressType);
            if (dressType == E_DressUpType.Eyeline || dressType == E_DressUpType.Eyeshadow || dressType == E_DressUpType.Blusher || dressType == E_DressUpType.Lipstick || dressType == E_DressUpType.Lipgloss) {//存储成图片
                List<object> valueList = new List<object>();
                List<MakeUpElement> makeups = mMakeUpElements[dressType];
                for (int j = 0; j < makeups.Count; j++) {
                    GameObject makeup = makeups[j].target;
                    string sourcePath = Application.persistentDataPath + "/" + makeup.name + ".png";
                    string destPath = destDirectory + "/" + makeup.name + ".png";
                    if (File.Exists(sourcePath)) {
                        if (!Directory.Exists(destDirectory)) {
                            Directory.CreateDirectory(destDirectory);
                        }
                        File.Copy(sourcePath, destPath, true);
                        valueList.Add(makeup.name);
                    }
                }
                if (valueList.Count > 0) {
                    rolePlist.Add(dressTypeStr, valueList);
                }
            }
            else {
                if (mCurrentDresses[dressType] != string.Empty) {
                    rolePlist.Add(dressTypeStr, mCurrentDresses[dressType]);
                }
            }
        }
        if (!Directory.Exists(destDirectory)) {
            Directory.CreateDirectory(destDirectory);
        }
        Plist.writeXml(rolePlist, destDirectory + "/role.plist");
    }

    /// <summary>
    /// 删除plist
    /// </summary>
    /// <param name="destDirectory"></param>
    public void DeleteRolePList(string destDirectory) {
        // Deletes destDirectory recursively, including the copied textures; DirectoryInfo.Delete
        // throws if the directory does not exist.
        DirectoryInfo outputDir = new DirectoryInfo(destDirectory);
        outputDir.Delete(true);
    }

    /// <summary>
    /// 读取plist
    /// </summary>
    /// <param name="destDirectory"></param>
    public void LoadRolePList(string destDirectory) {
        // Entry names must match E_DressUpType members; RoleKey is skipped. Painted slots take
        // their saved png as _MainTex when present and then call Clear on the canvas. Other slots
        // go through RemoveDress and LoadNewDress directly, so mCurrentDresses and saved progress
        // keep their old values.
        Dictionary<string, object> rolePlist = new Dictionary<string, object>();
        rolePlist = Plist.readPlist(destDirectory + "/role.plist") as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> pair in rolePlist) {
            string dressTypeStr = pair.Key;
            if (dressTypeStr == "RoleKey") {
                continue;
            }
            E_DressUpType dressType = ConversionDressUpToEnum(dressTypeStr);
            if (dressType == E_DressUpType.Eyeline || dressType == E_DressUpType.Eyeshadow || dressType == E_DressUpType.Blusher || dressType == E_DressUpType.Lipstick || dressType == E_DressUpType.Lipgloss) {
                List<object> valueList = pair.Value as List<object>;
                for (int j = 0; j < valueList.Count; j++) {
                    string makeupName = valueList[j] as string;
                    GameObject makeupObj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, makeupName);
                    XMCanvas makeup = makeupObj.GetComponent<XMCanvas>();
                    if (File.Exists(destDirectory + "/" + makeupName + ".png")) {
                        Texture2D texture = GameUtils.GetTexture(destDirectory + "/" + makeupName + ".png");
                        makeup.GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
                    }
                    makeup.Clear();
                }
            }
            else {
                RemoveDress(dressType);
                LoadNewDress(dressType, pair.Value.ToString());
            }
        }
    }
    #endregion 保存配置

    #region 枚举转换
    /// <summary>
    /// Values run from 1 to 22 without gaps and Count stays last. Every loop over slots casts
    /// 1..Count-1, and that order decides what InitDresses loads last.
    /// </summary>
    public enum E_DressUpType {
        // 妆容
        Brow = 1,
        Eyes = 2,
        Eyelash = 3,

        Eyeline = 4,
        Eyeshadow = 5,
        Blusher = 6,
        Lipstick = 7,
        Lipgloss = 8,

        Facepaint = 9,

        // 素材
        Hair = 10,
        Earring = 11,
        Crown = 12,
        Necklace = 13,
        
        // 连体服
        Dress = 14,
        
        
        // 用美术统一的件服
        // 1.裙子-独立鞋子素材分开时：手镯*2、手套、鞋子
        // 2.裙子-独立鞋子素材在裙子里时：手镯*2、裙子
        Glove = 15,
        Bracelets = 16,
        Shoes = 17,
        
        // 白衬衣 + 彩色外套
        PrincessShirt = 18,
        PrincessCoat = 19,
        PrincessPants = 20,

        //基础装 角色绑好的皮肤
        Skin = 21,

        //整体妆，角色绑好的贴图
        Makeup = 22,

        Count = 23,
    }
    // 这个枚举是Resources/Item/Makeup..txt中ResourceName的对应值
    public enum MakeupFace {
        // 脸面部装，绑在人身上
        brow = 0,
        /// <summary>
        /// Values 0 to 10 are both the position in a Makeup resource list and, by name, the keys of
        /// mMakeup; index 1 is the one treated as a material.
        /// </summary>
        eyes = 1,
        eyelash = 2,
        eyelineL = 3,
        eyelineR = 4,
        eyeshadowL = 5,
        eyeshadowR = 6,
        blusherL = 7,
        blusherR = 8,
        lipstick = 9,
        facepaint = 10,
    }
    /// <summary>
    /// Enum.Parse here is case-sensitive and throws ArgumentException for names that are not
    /// members.
    /// </summary>
    public static E_DressUpType ConversionDressUpToEnum(string type) {
        return (E_DressUpType)System.Enum.Parse(typeof(E_DressUpType), type);
    }
    public static string ConversionDressUpToString(E_DressUpType type) {
        return type.ToString();
    }
    public static string ConversionMakeupFaceToString(MakeupFace type) {
        return type.ToString();
    }
    #endregion 枚举转换

    #region 语音播放
    /// <summary>
    /// With nothing tracked, calling it only resets the id to -1.
    /// </summary>
    public void StopLastVoiceSound() {
        if (mLastVoiceSoundID != -1) {
            Common.StopSoundEffect(mLastVoiceSoundID);
        }
        mLastVoiceSoundID = -1;
    }
    #endregion 语音播放

}

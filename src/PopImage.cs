/*
 * Cycles three images through two animated sprites, "Left" and "Right", for a store type.
 * InitImage picks a name prefix from the store type, shows image 01 on the left and 02 on the
 * right, then starts the left side after 0.5 s and the right after 2.4665 s. Each side then
 * changes image every 3.933 s after a 3.8 s delay. Both sides share mIndex, which starts at 2, so
 * changes alternate through the array.
 */
using UnityEngine;

public class PopImage : MonoBehaviour
{
    protected Transform mLeftImage;
    protected Transform mRightImage;
    protected Store.StoreType mStoreType;
    protected string[] mImageArray;
    protected string mSence = string.Empty;
    protected int mIndex = 2;

    void Awake()
    {
        mLeftImage = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Left").transform;
        mRightImage = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Right").transform;
        // A near-zero alpha keeps both sprites practically invisible until their StartPlay call
        // sets alpha to 1.
        mLeftImage.GetComponent<UISprite>().alpha = 0.01f;
        mRightImage.GetComponent<UISprite>().alpha = 0.01f;
    }

    public void InitImage(Store.StoreType storeType)
    {
        mStoreType = storeType;
        this.Init();
    }

    protected void ChangeImage(string imageName, bool Left)
    {
        if (Left)
        {
            mLeftImage.GetComponent<UISprite>().spriteName = imageName;
        }
        else
        {
            mRightImage.GetComponent<UISprite>().spriteName = imageName;
        }
    }

    protected void Init()
    {
        mImageArray = new string[3];
        
        // Store types not listed leave mSence empty, so the names become "01", "02" and "03".
        if (mStoreType == Store.StoreType.Spa)
        {
            mSence = "P003_";
        }
        else if (mStoreType == Store.StoreType.TakePhotos)
        {
            mSence = "P005_";
        }
        else if (mStoreType == Store.StoreType.CleanHouse)
        {
            mSence = "P008_";
        }
       
        mImageArray[0] = mSence + "01";
        mImageArray[1] = mSence + "02";
        mImageArray[2] = mSence + "03";
        ChangeImage(mImageArray[0], true);
        ChangeImage(mImageArray[1], false);

        Invoke("StartPlayLeft", 0.5f);
        Invoke("StartPlayRight", 2.4665f);
    }

    protected void StartPlayLeft()
    {
        mLeftImage.GetComponent<UISprite>().alpha = 1f;
        mLeftImage.gameObject.GetComponent<Animator>().SetBool("Start", true);
        InvokeRepeating("ChangeLeft", 3.8f, 3.933f);
    }

    protected void StartPlayRight()
    {
        mRightImage.GetComponent<UISprite>().alpha = 1f;
        mRightImage.gameObject.GetComponent<Animator>().SetBool("Start", true);
        InvokeRepeating("ChangeRight", 3.8f, 3.933f);
    }

    /// <summary>
    /// Traced: left changes at 4.3 s to [2] "03" (index becomes 0), right at 6.2665 s to [0] "01"
    /// (index 1), and left at 8.233 s to [1] "02" (index 2).
    /// </summary>
    protected void ChangeLeft()
    {
        this.ChangeImage(mImageArray[mIndex], true);
        mIndex = (mIndex + 1) % 3;
    }

    protected void ChangeRight()
    {
        this.ChangeImage(mImageArray[mIndex], false);
        mIndex = (mIndex + 1) % 3;
    }
}

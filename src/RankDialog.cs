/*
 * Shows the total rankings popup and animates the player's row from the slot earned by
 * mOriginPoints to the slot earned by mNewPoints, carrying it up into higher tiers when it passes
 * the last row of the next one. InitRankScrollView picks the starting tier and row, inserts the
 * player's row there and scrolls to it. StartChangeScrollItem then waits 1.5 s and calls
 * ChangeScrollItem, which tweens the scroll offset through MoveScrollView and hands off to
 * InsertScrollItem to slide rows and rebuild the player's row at its new slot. Each step ends
 * either in ShowNextRankScrollView, which restarts the cycle one tier up, or by hiding the event
 * layer and invoking callbak. The tier index and the two row indices are fields shared by all
 * these steps and are rewritten whenever the tier changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class RankDialog : PopupBoxBase
{
    /// <summary>
    /// Points before and after the change; the player's row always shows mNewPoints, even while it
    /// sits at the slot mOriginPoints earned.
    /// </summary>
    public int mOriginPoints = 0;
    public int mNewPoints = 0;
    /// <summary>
    /// Invoked when the animation finishes without another tier to enter; null is allowed.
    /// </summary>
    public ED_Void callbak = null;

    /// <summary>
    /// Parallel to mRankTypeMinValue: tier i is chosen when the points reach mRankTypeMinValue[i].
    /// Both arrays must hold five ascending entries, because InitRankScrollView loops to 5 and
    /// CheckNextRankType treats index 4 as the last tier.
    /// </summary>
    protected string[] mRankTypeString = new string[] { "NewStarts", "RisingStarts", "ShootingStarts", "EliteStarts", "SuperStarts" };
    protected int[] mRankTypeMinValue = new int[] { 64, 723, 2201, 6414, 18347 };
    /// <summary>
    /// Current tier index; set from the initial points and advanced by ShowNextRankScrollView.
    /// </summary>
    protected int mOriginRankTypeIndex = 0;
    /// <summary>
    /// Row slots of the player in the current tier before and after the change; 0 is the top row.
    /// </summary>
    protected int mOriginIndex = 0;
    protected int mNewIndex = 0;
    /// <summary>
    /// Template key for the player's row, and the key its name input is saved under.
    /// </summary>
    protected string mPlayerKey = "PlayerStarts_01";
    /// <summary>
    /// Scroll offsets as fractions of the content size, passed to MoveScrollView; mCurSizePercent
    /// is the value the DOTween tween drives.
    /// </summary>
    protected float mOriginSizePercent = 0f;
    protected float mNewSizePercent = 0f;
    protected float mCurSizePercent = 0f;

    protected RankScrollContainer mRankingScrollContainer = null;
    protected UIScrollView mUIScrollView = null;
    protected GameObject mEventLayerObj = null;

    /// <summary>
    /// Parents the popup under the object named "UI Root" and passes StartChangeScrollItem to Show.
    /// The one-argument overload passes null and sets both point values equal, so nothing there
    /// starts the row animation.
    /// </summary>
    public static void ShowDialog(int originPoints, int newPoints)
    {
        GameObject go = GameObject.Find("UI Root");
        go = NGUITools.AddChild(go, Resources.Load("UI/Utils/TotalRankingsDialog") as GameObject);
        RankDialog script = go.GetComponent<RankDialog>();
        script.mOriginPoints = originPoints;
        script.mNewPoints = newPoints;
        script.Show(script.StartChangeScrollItem, PopupMode.ScaleOutbackWithAlpha);
    }

    public static void ShowDialog(int originPoints)
    {
        GameObject go = GameObject.Find("UI Root");
        go = NGUITools.AddChild(go, Resources.Load("UI/Utils/TotalRankingsDialog") as GameObject);
        RankDialog script = go.GetComponent<RankDialog>();
        script.mOriginPoints = originPoints;
        script.mNewPoints= originPoints;
        script.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // Event layer
        mEventLayerObj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "EventLayer");
        // Stays inactive until StartChangeScrollItem enables it; the paths that finish without
        // another tier turn it off again.
        mEventLayerObj.SetActive(false);

        // Init scroll view
        mRankingScrollContainer = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ScrollContainer").GetComponent<RankScrollContainer>();
        // InitRankScrollView uses mRankingScrollContainer, so the lookup has to come first, and
        // the container must already have built its lists.
        InitRankScrollView();
    }

    public void ChangeScrollItem(UIScrollView sv, string itemType)
    {
        // Row 0 means the player is already at the top of this tier, so there is nothing to scroll
        // or slide; only a move to the next tier can follow.
        if (mOriginIndex == 0)
        {
            if (CheckNextRankType())
            {
                // A DOMove to the current position changes nothing visible and serves as a 0.3 s
                // delay before the tier switch; row 0 of the current tier is then removed.
                transform.DOMove(transform.position, 0.3f).OnComplete(() => {
                    mRankingScrollContainer.RemoveScrollItem(mRankTypeString[mOriginRankTypeIndex], 0);
                    mRankingScrollContainer.GetScrollCheckBoxByType(mRankTypeString[mOriginRankTypeIndex]).IsSelected = false;
                    mUIScrollView.gameObject.SetActive(false);
                    ShowNextRankScrollView();
                });
            }
            else
            {
                mEventLayerObj.SetActive(false);
                if (callbak != null)
                {
                    callbak();
                }
            }
        }
        else
        {
            // percentA is the share of the content height that overflows the panel, the furthest
            // MoveScrollView can scroll. Both end points are clamped to it so the tween covers
            // only visible motion. Example: content 1000 in a 400 panel gives 0.6, so a target of
            // 0.75 becomes 0.6.
            float percentA = (sv.bounds.size.y - sv.panel.height) / sv.bounds.size.y;
            float percentB = sv.panel.height/2 / sv.bounds.size.y;
            mOriginSizePercent = Mathf.Min(percentA, mOriginSizePercent);
            mNewSizePercent = Mathf.Min(percentA, mNewSizePercent);
            mCurSizePercent = mOriginSizePercent;
            // Duration is five seconds per whole fraction travelled, so 0.5 to 0.2 takes 1.5 s;
            // when both ends clamp to the same value the duration is 0.
            Tween t = DOTween.To(() => mCurSizePercent, value => {
                mCurSizePercent = value;
                MoveScrollView(sv, mCurSizePercent);
            }, mNewSizePercent, Mathf.Abs(mNewSizePercent-mOriginSizePercent)*5);
            t.SetEase(Ease.Linear);
            t.OnComplete(() => {
                InsertScrollItem(itemType);
            });
        }
    }

    /// <summary>
    /// Called by name through Invoke from StartChangeScrollItem, so renaming it breaks the delayed
    /// start.
    /// </summary>
    protected void DelayStartChangeScrollItem()
    {
        ChangeScrollItem(mUIScrollView, mRankTypeString[mOriginRankTypeIndex]);
    }

    /// <summary>
    /// Expects mOriginIndex to hold the player's current row and mNewIndex its target. The
    /// completion lambda reads these fields when the tween finishes, not when it is created.
    /// </summary>
    protected void InsertScrollItem(string itemType)
    {
        List<RankItem> scrollItemList = mRankingScrollContainer.GetScrollItems(itemType);
        Vector3 dir = Vector3.down;
        // The old player row. Destroy at the end of this method takes effect after the current
        // frame, while its list entry is removed only when the tween for mNewIndex completes.
        RankItem removedScrollItem = scrollItemList[mOriginIndex];
        Transform parentTransform = scrollItemList[0].transform.parent.transform;
        // Only rows from mNewIndex through mOriginIndex move, each sliding one slot down over 0.3
        // s to open a gap at mNewIndex. Example: new 1 and origin 3 move rows 1, 2 and 3 to slots
        // 2, 3 and 4.
        for (int i=mNewIndex; i<scrollItemList.Count; i++)
        {
            if(i > mOriginIndex)
            {
                continue;
            }

            // Targets use Vector3.down whatever the container's orientation, so they match
            // RankScrollContainer's layout only for vertical lists.
            Tween t = scrollItemList[i].transform.DOLocalMove(mRankingScrollContainer.ItemOffset + (i + 1) * dir * mRankingScrollContainer.ItemSpace, 0.3f);
            if (i == mNewIndex)
            {
                // Only the tween of the top moving row carries the completion callback, so the
                // rebuild runs once.
                t.OnComplete(() => {
                    // The old entry is removed before the new row is inserted, so the list count
                    // ends up unchanged.
                    scrollItemList.RemoveAt(mOriginIndex);
                    RankItem newScrollItem = RankItem.Generate(mRankingScrollContainer.ScrollItemPrefabPath, mPlayerKey, parentTransform, mRankingScrollContainer.ItemOffset + mNewIndex * dir * mRankingScrollContainer.ItemSpace);
                    newScrollItem.SetPointsLabel(mNewPoints.ToString());
                    UILabel nameLabel = WJUtils.FindComponent<UILabel>(newScrollItem.gameObject, "NameLabel");
                    GameObject modifyInputGo = WJUtils.InstantiatePrefab("Entities/MainScene/Prefab/ModifyInput", newScrollItem.gameObject);
                    UIInput modifyInput = modifyInputGo.GetComponent<UIInput>();
                    modifyInput.label = nameLabel;
                    modifyInput.activeTextColor = nameLabel.color;
                    modifyInput.savedAs = mPlayerKey;
                    // When the row moves up, mNewIndex is still correct after the removal;
                    // otherwise one is subtracted, because removing the old entry shifted every
                    // later entry up by one.
                    int addIndexByGetOver = mNewIndex < mOriginIndex ? 0 : -1;
                    // Sibling order matters because RankItem shows its rank number from its
                    // sibling index.
                    newScrollItem.transform.SetSiblingIndex(mNewIndex + addIndexByGetOver);
                    scrollItemList.Insert(mNewIndex + addIndexByGetOver, newScrollItem);

                    if (CheckNextRankType())
                    {
                        transform.DOMove(transform.position, 0.3f).OnComplete(() => {
                            mRankingScrollContainer.RemoveScrollItem(mRankTypeString[mOriginRankTypeIndex], 0);
                            mRankingScrollContainer.GetScrollCheckBoxByType(mRankTypeString[mOriginRankTypeIndex]).IsSelected = false;
                            mUIScrollView.gameObject.SetActive(false);
                            ShowNextRankScrollView();
                        });
                    }
                    else
                    {
                        mEventLayerObj.SetActive(false);
                        if (callbak != null)
                        {
                            callbak();
                        }
                    }
                });
            }
        }
        Destroy(removedScrollItem.gameObject);
    }

    /// <summary>
    /// Scrolls from the start of the content by boundSizePercent of its size, capped at the
    /// overflow; 1 scrolls to the end. Example: height 1000 in a 400 panel moves 500 for 0.5 but
    /// only 600 for 0.8.
    /// </summary>
    protected void MoveScrollView(UIScrollView scrollView, float boundSizePercent = 1)
    {
        // Resetting first makes the offset absolute rather than added to the current scroll, which
        // the per-frame tween in ChangeScrollItem relies on.
        scrollView.ResetPosition();

        Vector3 originPos = scrollView.transform.localPosition;
        Vector3 newPos = originPos;
        if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            // Content no larger than the panel has no overflow, so the view stays at its reset
            // position.
            float dificitY = scrollView.bounds.size.y - scrollView.panel.height;
            if (dificitY > 0f)
            {
                originPos.y += Mathf.Min(dificitY, scrollView.bounds.size.y * boundSizePercent);
            }
        }
        else if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            float dificitX = scrollView.bounds.size.x - scrollView.panel.width;
            if (dificitX > 0f)
            {
                // Horizontal content scrolls by moving left, hence the negated values and Max.
                originPos.x += Mathf.Max(-dificitX, -scrollView.bounds.size.x * boundSizePercent);
            }
        }
        else
        {
            // Unrestricted views are left at their reset position.
            return;
        }
        // Shifting the clip offset by the opposite of the move keeps the panel's clipped area
        // fixed on screen while its content moves.
        scrollView.transform.localPosition = originPos;
        UIPanel curPanel = scrollView.gameObject.GetComponent<UIPanel>();
        Vector3 deltaVec = originPos - newPos;
        Vector2 curClipOffseet = curPanel.clipOffset;
        curClipOffseet.x -= deltaVec.x;
        curClipOffseet.y -= deltaVec.y;
        curPanel.clipOffset = curClipOffseet;
    }

    /// <summary>
    /// Must run before StartChangeScrollItem: it sets the tier, both row indices and both scroll
    /// fractions, and inserts the player's row.
    /// </summary>
    protected void InitRankScrollView()
    {
        //Get Origin ScrollView Index
        for (int i = 0; i < 5; i++)
        {
            // Keeps the highest tier whose minimum the points reach; below the first minimum the
            // index stays 0. Example: 3000 reaches 64, 723 and 2201 but not 6414, giving tier 2.
            if (mOriginPoints < mRankTypeMinValue[i])
            {
                break;
            }
            mOriginRankTypeIndex = i;
        }

        //Find Player Index
        List<RankItem> scrollItemList = mRankingScrollContainer.GetScrollItems(mRankTypeString[mOriginRankTypeIndex]);
        // Scans up from the bottom for the first row with more points and places the player just
        // below it, so rows must be ordered by descending points. Example: rows 500, 400, 300 and
        // 350 points give index 2. If no row has more points, the index stays 0.
        for (int i = scrollItemList.Count - 1; i >= 0; i--)
        {
            if (mOriginPoints < scrollItemList[i].Template.Points)
            {
                mOriginIndex = i+1;
                break;
            }
        }

        //Find New Player Index
        for (int i = scrollItemList.Count - 1; i >= 0; i--)
        {
            // Same scan for the new points. It runs before the player's row is inserted, so the
            // index counts only the tier's own rows.
            if (mNewPoints < scrollItemList[i].Template.Points)
            {
                mNewIndex = i + 1;
                break;
            }
        }

        //Insert Player Item
        RankItem newScrollItem = mRankingScrollContainer.InsertScrollItem(mRankTypeString[mOriginRankTypeIndex], mPlayerKey, mOriginIndex);
        newScrollItem.SetPointsLabel(mNewPoints.ToString());
        UILabel nameLabel = WJUtils.FindComponent<UILabel>(newScrollItem.gameObject, "NameLabel");
        // The name field edits NameLabel and is saved under mPlayerKey, the key the row's template
        // was built from.
        GameObject modifyInputGo = WJUtils.InstantiatePrefab("Entities/MainScene/Prefab/ModifyInput", newScrollItem.gameObject);
        UIInput modifyInput = modifyInputGo.GetComponent<UIInput>();
        modifyInput.label = nameLabel;
        modifyInput.activeTextColor = nameLabel.color;
        modifyInput.savedAs = mPlayerKey;

        //Init SCrollView
        GameObject itemBoxs = WJUtils.FindGameObjectByNameInAllChildren(mRankingScrollContainer.gameObject, "ItemsBoxs");
        mRankingScrollContainer.CurItemType = mRankTypeString[mOriginRankTypeIndex];
        mRankingScrollContainer.GetScrollCheckBoxByType(mRankTypeString[mOriginRankTypeIndex]).IsSelected = true;
        mUIScrollView = WJUtils.FindGameObjectByName(itemBoxs, mRankTypeString[mOriginRankTypeIndex]).GetComponent<UIScrollView>();
        mUIScrollView.gameObject.SetActive(true);
        // The count includes the inserted row, because scrollItemList is the container's own list.
        // Example: index 2 of 4 rows gives 0.5.
        mOriginSizePercent = (float)mOriginIndex / (float)scrollItemList.Count;
        mNewSizePercent = (float)mNewIndex / (float)scrollItemList.Count;
        MoveScrollView(mUIScrollView, mOriginSizePercent);
    }

    protected bool CheckNextRankType()
    {
        // Tier 4 is the last, so there is no promotion from it.
        if (mOriginRankTypeIndex == 4)
        {
            return false;
        }
        List<RankItem> scrollItemList = mRankingScrollContainer.GetScrollItems(mRankTypeString[mOriginRankTypeIndex + 1]);
        // Promotion needs strictly more points than the last row of the next tier; equal points
        // stay. That list must not be empty, because Last throws on an empty sequence.
        if (mNewPoints > scrollItemList.Last().Template.Points)
        {
            return true;
        }
        return false;
    }

    protected void ShowNextRankScrollView()
    {
        // Advances the shared tier index, so later CheckNextRankType calls look one tier further.
        mOriginRankTypeIndex++;

        List<RankItem> scrollItemList = mRankingScrollContainer.GetScrollItems(mRankTypeString[mOriginRankTypeIndex]);
        // If no row in this tier has more points, mNewIndex keeps the value it already had.
        for (int i = scrollItemList.Count - 1; i >= 0; i--)
        {
            if (mNewPoints < scrollItemList[i].Template.Points)
            {
                mNewIndex = i + 1;
                break;
            }
        }
        // The player enters at the bottom: the origin slot is the count before insertion, so the
        // row is appended.
        mOriginIndex = scrollItemList.Count;

        //Insert Player Item
        GameObject itemBoxs = WJUtils.FindGameObjectByNameInAllChildren(mRankingScrollContainer.gameObject, "ItemsBoxs");
        RankItem newScrollItem = mRankingScrollContainer.InsertScrollItem(mRankTypeString[mOriginRankTypeIndex], mPlayerKey, mOriginIndex);
        newScrollItem.SetPointsLabel(mNewPoints.ToString());
        UILabel nameLabel = WJUtils.FindComponent<UILabel>(newScrollItem.gameObject, "NameLabel");
        GameObject modifyInputGo = WJUtils.InstantiatePrefab("Entities/MainScene/Prefab/ModifyInput", newScrollItem.gameObject);
        UIInput modifyInput = modifyInputGo.GetComponent<UIInput>();
        modifyInput.label = nameLabel;
        modifyInput.activeTextColor = nameLabel.color;
        modifyInput.savedAs = mPlayerKey;
        mRankingScrollContainer.CurItemType = mRankTypeString[mOriginRankTypeIndex];
        mRankingScrollContainer.GetScrollCheckBoxByType(mRankTypeString[mOriginRankTypeIndex]).IsSelected = true;

        //Init SCrollView
        mUIScrollView = WJUtils.FindGameObjectByName(itemBoxs, mRankTypeString[mOriginRankTypeIndex]).GetComponent<UIScrollView>();
        mUIScrollView.gameObject.SetActive(true);
        // 1 scrolls to the end, where the appended row is; MoveScrollView caps it at the overflow.
        mOriginSizePercent = 1f;
        mNewSizePercent = (float)mNewIndex / (float)scrollItemList.Count;
        MoveScrollView(mUIScrollView, mOriginSizePercent);

        // Another 0.3 s delay through a DOMove to the same position, after which the slide within
        // this tier begins.
        itemBoxs.transform.DOMove(itemBoxs.transform.position, 0.3f).OnComplete(() => {
            ChangeScrollItem(mUIScrollView, mRankTypeString[mOriginRankTypeIndex]);
        });

    }

    public void OnButtonClick()
    {
        // UIButton.current is the NGUI button whose click is being handled; only the one named
        // Close reacts.
        string btnName = UIButton.current.name;
        if (btnName == "Close")
        {
            Hide(null, true);
        }
    }

    public void StartChangeScrollItem()
    {
        // Animates only if the row changes slot or the player reaches the next tier; otherwise the
        // dialog stays as built and callbak is not invoked.
        if(mOriginIndex != mNewIndex || CheckNextRankType() )
        {
            mEventLayerObj.SetActive(true);
            // Invoke calls the method by name after 1.5 s of scaled time.
            Invoke("DelayStartChangeScrollItem", 1.5f);
        }
    }

}

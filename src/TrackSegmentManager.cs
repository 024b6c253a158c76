/*
 * Builds a track from segments laid end to end along z, using a type list and a category list read
 * from a TrackSegmentTemplate entry. LoadTrackSegmentTypeIndexConfig must run first, since it
 * creates the lists the other methods read. Either CreateAllTrackSegments builds the whole track
 * at once, or, with isDynamicLoad set, SplineFinish runs on each callback of the reference spline
 * motion, shifting a window of previous, current and next segments and preparing the segment two
 * past the reference index. mTotalTrackSegmentIndex counts created segments and, taken modulo the
 * list length, picks the next type and category.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackSegmentManager : MonoBehaviour
{
	public TrackSegment previousTrackSegment;
	public TrackSegment currentTrackSegment;
	public TrackSegment nextTrackSegment;
	public bool isDynamicLoad;
	protected SplineMotion mReferenceSplineMotion;
	/// <summary>
	/// Advanced by one in each SplineFinish; the segment at this index plus 2 is found or created
	/// there.
	/// </summary>
	protected int mReferenceTrackSegmentIndex;
	protected List<int> mTrackSegmentIndexList;
	protected List<TrackSegment.E_TrackSegmentCategory> mTrackSegmentCategoryList;
	/// <summary>
	/// Incremented by every CreateTrackSegment call; used modulo the type list length, so with 5
	/// entries the sixth segment reuses entry 0.
	/// </summary>
	protected int mTotalTrackSegmentIndex;
	protected List<TrackSegment> mTrackSegmentList;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	protected void SplineFinish(SplineMotion splineMotion)
	{
		// DestroyRoadSegment
		if (previousTrackSegment != null && previousTrackSegment.DestroyRoadSegment())
		{
			RefreshTrackSegmentList();
		}

		// RecycleTrackSegment
		if (nextTrackSegment != null)
		{
			bool isLastSegment = false;
			// The new segment is not yet created, so the counter is the list position it will
			// take; with 10 entries and a count of 19, 19 % 10 = 9 marks it as the last segment.
			int tempIndex1 = mTotalTrackSegmentIndex % mTrackSegmentIndexList.Count;
			if (tempIndex1 == mTrackSegmentIndexList.Count - 1)
			{
				isLastSegment = true;
			}

			// mReferenceTrackSegmentIndex+2
			TrackSegment tempTrackSegment = FindTrackSegment(mReferenceTrackSegmentIndex + 2);
			// A segment already at that index only gets its road spawned; otherwise a new one is
			// created with both path and road.
			if (tempTrackSegment != null)
			{
				tempTrackSegment.SpawnRoadSegment(isLastSegment);
			}
			else
			{
				tempTrackSegment = CreateTrackSegment(mReferenceTrackSegmentIndex + 2, ProduceTrackSegmentTypeIndex(),
					ProduceTrackSegmentCategory());
				tempTrackSegment.SpawnPathSegment();
				tempTrackSegment.SpawnRoadSegment(isLastSegment);
			}

			// Shift the window forward by one segment.
			previousTrackSegment = currentTrackSegment;
			currentTrackSegment = nextTrackSegment;
			nextTrackSegment = tempTrackSegment;

			mReferenceTrackSegmentIndex++;
		}
	}


	public void SetReferenceSplineMotion(SplineMotion referenceSplineMotion)
	{
		mReferenceSplineMotion = referenceSplineMotion;
		if (isDynamicLoad)
		{
			// Without isDynamicLoad, SplineFinish is never subscribed and no segment is created
			// during play.
			mReferenceSplineMotion.onCallback += SplineFinish;
		}
	}

	/// <summary>
	/// Finds the track segment.
	/// </summary>
	/// <returns>The track segment.</returns>
	/// <param name="trackSegmentIndex">Track segment index.</param>
	public TrackSegment FindTrackSegment(int trackSegmentIndex)
	{
		// Linear search by stored segment index; returns null when none matches.
		for (int i = 0; i < mTrackSegmentList.Count; i++)
		{
			if (trackSegmentIndex == mTrackSegmentList[i].TrackSegmentIndex)
			{
				return mTrackSegmentList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Refreshs the track segment list.
	/// </summary>
	public void RefreshTrackSegmentList()
	{
		// List.Remove drops only the first null entry it finds.
		mTrackSegmentList.Remove(null);
	}

	/// <summary>
	/// Destroys the unnecessary resources.
	/// </summary>
	public void DestroyUnnecessaryResources()
	{
		for (int i = 0; i < mTrackSegmentList.Count; i++)
		{
			DestroyImmediate(mTrackSegmentList[i].mCoinsRoot);
			DestroyImmediate(mTrackSegmentList[i].mPropsRoot);
		}
	}

	/// <summary>
	/// Creates the track segment.
	/// </summary>
	/// <param name="trackSegmentIndex">Track segment index.</param>
	/// <param name="trackSegmentTypeIndex">Track segment type index.</param>
	/// <param name="trackSegmentCategory">Track segment category.</param>
	public TrackSegment CreateTrackSegment(int trackSegmentIndex, int trackSegmentTypeIndex,
		TrackSegment.E_TrackSegmentCategory trackSegmentCategory)
	{
		TrackSegment currentTrackSegment = null;

		// Each new segment starts at the z of the last spline node of the last listed segment, so
		// segments join end to end; the first starts at the origin.
		if (mTrackSegmentList.Count > 0)
		{
			TrackSegment tempTrackSegment = mTrackSegmentList[mTrackSegmentList.Count - 1];

			Spline tempSplinePath = tempTrackSegment.GetSplinePath();
			int tempIndex = tempSplinePath.splineNodesArray.Count - 1;

			currentTrackSegment = TrackSegment.CreateTrackSegment(gameObject, trackSegmentIndex, trackSegmentTypeIndex,
				trackSegmentCategory,
				new Vector3(0.0f, 0.0f, tempSplinePath.splineNodesArray[tempIndex].Position.z));
		}
		else
		{
			currentTrackSegment = TrackSegment.CreateTrackSegment(gameObject, trackSegmentIndex, trackSegmentTypeIndex,
				trackSegmentCategory,
				new Vector3(0.0f, 0.0f, 0.0f));
		}

		mTrackSegmentList.Add(currentTrackSegment);
		mTotalTrackSegmentIndex++;

		return currentTrackSegment;
	}

	public int ProduceTrackSegmentTypeIndex()
	{
		// Must run before CreateTrackSegment advances the counter, as both callers do.
		int tempIndex = mTotalTrackSegmentIndex % mTrackSegmentIndexList.Count;

		return mTrackSegmentIndexList[tempIndex];
	}

	public TrackSegment.E_TrackSegmentCategory ProduceTrackSegmentCategory()
	{
		int tempIndex = mTotalTrackSegmentIndex % mTrackSegmentIndexList.Count;

		return mTrackSegmentCategoryList[tempIndex];
	}

	/// <summary>
	/// 加载轨道段种类配置（ trackSegmentIndex表示该轨道段的索引 trackSegmentTypeIndex表示该轨道段使用的模型种类，）
	/// </summary>
	/// <param name="_isNewbieTutorial"></param>
	public void LoadTrackSegmentTypeIndexConfig(bool _isNewbieTutorial)
	{
		mTrackSegmentIndexList = new List<int>();
		mTrackSegmentCategoryList = new List<TrackSegment.E_TrackSegmentCategory>();
		mTrackSegmentList = new List<TrackSegment>();

		int tempDicCount = TrackSegmentTemplate.Dic().Count;
		int tempIndex = 0;

		// Tutorial runs use set 0; otherwise odd play counts pick a set from 1 to 4 and even
		// counts from 6 to 9, since integer Random.Range excludes its maximum.
		if (_isNewbieTutorial)
		{
			tempIndex = 0;
		}
		else
		{
			int tempValue = Singleton<GameProgressData>.Instance.g_P007PlayCount % 2;
			if (tempValue == 1)
			{
				tempIndex = UnityEngine.Random.Range(1, 5);
			}
			else
			{
				tempIndex = UnityEngine.Random.Range(6, 10);
			}

			// Incremented after use, so consecutive runs alternate between the two ranges.
			Singleton<GameProgressData>.Instance.g_P007PlayCount++;
		}

		// 从 TrackSegmentTemplate 基础参数表中获得 TrackSegmentSet_ 配置
		string tempStr = "TrackSegmentSet_" + tempIndex;
		TrackSegmentTemplate tempTrackSegmentTemplate = TrackSegmentTemplate.Tem(tempStr);

		// 先收集每一段路的道路种类
		tempStr = tempTrackSegmentTemplate.TrackSegmentStr;
		// int.Parse throws on any non-numeric entry, including an empty one left by a trailing
		// comma.
		string[] tempArray = tempStr.Split(',');
		for (int i = 0; i < tempArray.Length; i++)
		{
			mTrackSegmentIndexList.Add(int.Parse(tempArray[i]));
		}

		// 再收集每一段路对应的场景类型 TrackSegmentCategory
		tempStr = tempTrackSegmentTemplate.TrackSegmentCategoryStr;
		string[] tempArray1 = tempStr.Split(',');
		for (int i = 0; i < tempArray1.Length; i++)
		{
			int tempIndex1 = int.Parse(tempArray1[i]);
			// Categories pair with types by position, so entry n of each list describes segment n.
			mTrackSegmentCategoryList.Add((TrackSegment.E_TrackSegmentCategory)tempIndex1);
		}
	}

	/// <summary>
	/// Gets the total track segment distance.
	/// </summary>
	/// <returns>The total track segment distance.</returns>
	public float GetTotalTrackSegmentDistance()
	{
		// 450 units per segment, one fewer than the count: 10 segments give 9 * 450 = 4050.
		return (mTrackSegmentIndexList.Count - 1) * 450.0f;
	}

	/// <summary>
	/// Creates all track segments.
	/// </summary>
	public void CreateAllTrackSegments()
	{
		// 按每一段的道路种类和场景类型创建道路
		for (int i = 0; i < mTrackSegmentIndexList.Count; i++)
		{
			// Type and category come from the counter, not from i, so they match segment i only
			// when no segment was created earlier.
			int tempTrackSeTypeIndex = ProduceTrackSegmentTypeIndex();
			TrackSegment.E_TrackSegmentCategory tempTrackSeCategory = ProduceTrackSegmentCategory();
			TrackSegment tempGameObject = CreateTrackSegment(i, tempTrackSeTypeIndex, tempTrackSeCategory);

			tempGameObject.SpawnPathSegment();

			bool isLastSegment = false;
			if (i == mTrackSegmentIndexList.Count - 1)
			{
				isLastSegment = true;
			}

			tempGameObject.SpawnRoadSegment(isLastSegment);
		}
	}

	public void CreateAllTrackSegmentsSplinePath()
	{
		List<SplineNode> tempSplineNodeList = new List<SplineNode>();
		for (int i = 0; i < transform.childCount; i++)
		{
			TrackSegment tempTrackSegment = transform.GetChild(i).GetComponent<TrackSegment>();
			List<SplineNode> tempNodes = tempTrackSegment.GetSplinePath().splineNodesArray;
			// Each segment contributes all nodes but its last; by CreateTrackSegment, the next
			// segment starts at that node's z.
			for (int j = 0; j < tempNodes.Count - 1; j++)
			{
				if (tempNodes[j] == null)
				{
					Debug.Log("XM SplineNode is Null");
				}
				else
				{
					Debug.Log("XM SplineNode:" + tempNodes[j].name);
					Debug.Log("XM Position " + tempNodes[j].Position);
					Debug.Log("XM Rotation " + tempNodes[j].Rotation);
				}

				tempSplineNodeList.Add(tempNodes[j]);
			}
		}

		// The merged nodes replace the first child's spline nodes, and UpdateSpline is called on
		// it before its Length is logged.
		transform.GetChild(0).GetComponent<TrackSegment>().GetSplinePath().splineNodesArray = tempSplineNodeList;
		transform.GetChild(0).GetComponent<TrackSegment>().GetSplinePath().UpdateSpline();

		Debug.Log("XM Spline legth" + transform.GetChild(0).GetComponent<TrackSegment>().GetSplinePath().Length);
		Debug.Log("XM spineNodes Count" +
		          transform.GetChild(0).GetComponent<TrackSegment>().GetSplinePath().splineNodesArray.Count);
	}
}

/*
 * Holds a fixed table of track segment sets keyed "TrackSegmentSet_0" to "TrackSegmentSet_10",
 * built in code on first access. Dic fills the static dictionary once. Tem joins its keys with
 * colons and returns the exact match or null, while Lis returns every row whose key starts with
 * whole colon-separated parts. Each row pairs a comma list of segment indices with a comma list of
 * categories of the same length.
 */
using System;
using System.Collections.Generic;

public class TrackSegmentTemplate
{
	/// <summary>
	/// Shared by all lookups and filled only by Dic.
	/// </summary>
	protected static Dictionary<string, TrackSegmentTemplate> msData = new Dictionary<string, TrackSegmentTemplate>();
	protected static bool msIsInit = false;

	public string key;
	/// <summary>
	/// Six comma-separated indices within 0 to 9; every row lists them as even-odd pairs such as
	/// 4,5 or 8,9.
	/// </summary>
	public string TrackSegmentStr;
	/// <summary>
	/// One value per index in TrackSegmentStr; sets 0 to 5 are all 0 and sets 6 to 10 are all 1.
	/// </summary>
	public string TrackSegmentCategoryStr;

	public TrackSegmentTemplate()
	{
	}
	/// <summary>
	/// The keys are joined with a trailing colon into a prefix, which is tested against each key
	/// plus a colon. So Lis("TrackSegmentSet_1") finds only set 1, because "TrackSegmentSet_10:"
	/// does not start with "TrackSegmentSet_1:". With no keys the prefix is empty and every row
	/// matches. The result follows dictionary enumeration order.
	/// </summary>
	public static List<TrackSegmentTemplate> Lis(params object[] keys)
	{
		Dic();
		string tKey = string.Empty;
		foreach (object _key in keys)
		{
			tKey += _key.ToString() + ":";
		}
		
		List<TrackSegmentTemplate> result_list = new List<TrackSegmentTemplate> ();
		foreach(KeyValuePair<string, TrackSegmentTemplate> current_pair in msData)
		{
			if((current_pair.Key.ToString() + ":").StartsWith(tKey))
			{
				result_list.Add(current_pair.Value);
			}
		}
		return result_list;
	}
	public static Dictionary<string, TrackSegmentTemplate> Dic()
	{
		if(false == msIsInit)
		{
			// The flag is set before any row is added, so later calls skip the fill; a repeated
			// key would make Add throw.
			msIsInit = true;
			TrackSegmentTemplate temp;
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_0";
			temp.TrackSegmentStr = "0,1,2,3,4,5";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_1";
			temp.TrackSegmentStr = "0,1,6,7,8,9";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_2";
			temp.TrackSegmentStr = "4,5,2,3,0,1";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_3";
			temp.TrackSegmentStr = "2,3,4,5,8,9";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_4";
			temp.TrackSegmentStr = "2,3,0,1,4,5";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_5";
			temp.TrackSegmentStr = "4,5,2,3,8,9";
			temp.TrackSegmentCategoryStr = "0,0,0,0,0,0";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_6";
			temp.TrackSegmentStr = "6,7,8,9,0,1";
			temp.TrackSegmentCategoryStr = "1,1,1,1,1,1";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_7";
			temp.TrackSegmentStr = "4,5,6,7,8,9";
			temp.TrackSegmentCategoryStr = "1,1,1,1,1,1";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_8";
			temp.TrackSegmentStr = "6,7,4,5,0,1";
			temp.TrackSegmentCategoryStr = "1,1,1,1,1,1";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_9";
			temp.TrackSegmentStr = "4,5,0,1,6,7";
			temp.TrackSegmentCategoryStr = "1,1,1,1,1,1";
			msData.Add(temp.key, temp);
			
			temp = new TrackSegmentTemplate();
			temp.key = "TrackSegmentSet_10";
			temp.TrackSegmentStr = "8,9,6,7,4,5";
			temp.TrackSegmentCategoryStr = "1,1,1,1,1,1";
			msData.Add(temp.key, temp);
			
		}
		return msData;
	}
	public static TrackSegmentTemplate Tem(params object[] keys)
	{
		Dic();
		// keys[0] is read without a check, so at least one key is needed. Multiple keys are joined
		// with colons, so Tem("TrackSegmentSet", 3) looks up "TrackSegmentSet:3", not
		// "TrackSegmentSet_3".
		System.Text.StringBuilder tKey = new System.Text.StringBuilder (keys[0].ToString ());
		if (keys.Length > 1) {
			for(int i=1;i<keys.Length;i++){
				tKey.Append(":").Append(keys[i].ToString());
			}
		}
		
		TrackSegmentTemplate result;
		if (msData.TryGetValue (tKey.ToString (), out result)) 
		{
			return result;
		}
		// An unknown key gives null, which callers have to handle.
		return null;
	}
}

/*
 * Keeps a small fixed table of pages keyed by name, P003, P005 and P008, each with a GetfreeTimes
 * count of 15. The table is built lazily by Dic and read through Tem for exact keys and Lis for
 * whole-part prefixes, like the other template tables. Tem returns null for any page not listed.
 */
using System;
using System.Collections.Generic;

public class VideoGetFreeTemplate
{
	protected static Dictionary<string, VideoGetFreeTemplate> msData = new Dictionary<string, VideoGetFreeTemplate>();
	protected static bool msIsInit = false;

	public string key;
	public string Icon;
	/// <summary>
	/// 15 in every row of this table.
	/// </summary>
	public int GetfreeTimes;

	public VideoGetFreeTemplate()
	{
	}
	/// <summary>
	/// A single key matches only a whole key, so Lis("P00") returns nothing, because "P003:" does
	/// not start with "P00:".
	/// </summary>
	public static List<VideoGetFreeTemplate> Lis(params object[] keys)
	{
		Dic();
		string tKey = string.Empty;
		foreach (object _key in keys)
		{
			tKey += _key.ToString() + ":";
		}
		
		List<VideoGetFreeTemplate> result_list = new List<VideoGetFreeTemplate> ();
		foreach(KeyValuePair<string, VideoGetFreeTemplate> current_pair in msData)
		{
			if((current_pair.Key.ToString() + ":").StartsWith(tKey))
			{
				result_list.Add(current_pair.Value);
			}
		}
		return result_list;
	}
	public static Dictionary<string, VideoGetFreeTemplate> Dic()
	{
		if(false == msIsInit)
		{
			// Set before the rows are added, so the table is built only once.
			msIsInit = true;
			VideoGetFreeTemplate temp;
			
			temp = new VideoGetFreeTemplate();
			temp.key = "P003";
			temp.Icon = "";
			temp.GetfreeTimes = 15;
			msData.Add(temp.key, temp);
			
			temp = new VideoGetFreeTemplate();
			temp.key = "P005";
			temp.Icon = "";
			temp.GetfreeTimes = 15;
			msData.Add(temp.key, temp);
			
			temp = new VideoGetFreeTemplate();
			temp.key = "P008";
			temp.Icon = "";
			temp.GetfreeTimes = 15;
			msData.Add(temp.key, temp);
			
		}
		return msData;
	}
	public static VideoGetFreeTemplate Tem(params object[] keys)
	{
		Dic();
		// Each key goes through ToString, so an enum value such as PageNumber.P005 finds the
		// "P005" row.
		System.Text.StringBuilder tKey = new System.Text.StringBuilder (keys[0].ToString ());
		if (keys.Length > 1) {
			for(int i=1;i<keys.Length;i++){
				tKey.Append(":").Append(keys[i].ToString());
			}
		}
		
		VideoGetFreeTemplate result;
		if (msData.TryGetValue (tKey.ToString (), out result)) 
		{
			return result;
		}
		return null;
	}
}

/*
 * Stores three training levels, "Training_0" to "Training_2", in a static table built lazily by
 * Dic and read through Tem for exact colon-joined keys and Lis for whole-part prefixes, as in
 * TrackSegmentTemplate. From row 0 to row 2, SingleProbability falls as DoubleProbability rises,
 * the touch interval range moves lower and RightTotal grows. Over the same rows, WrongTotal and
 * PhasesFailureRate drop and GetCoins grows from 50 to 100.
 */
using System;
using System.Collections.Generic;

public class TrainingTemplate
{
	protected static Dictionary<string, TrainingTemplate> msData = new Dictionary<string, TrainingTemplate>();
	protected static bool msIsInit = false;

	public string key;
	/// <summary>
	/// In every row, SingleProbability and DoubleProbability add up to 100.
	/// </summary>
	public int SingleProbability;
	public int DoubleProbability;
	/// <summary>
	/// A "low,high" pair kept as text, such as "0.5,0.7"; the reader has to split it on the comma
	/// and parse both parts.
	/// </summary>
	public string TouchNodeIntervalRange;
	public int RightTotal;
	public int WrongTotal;
	public float PhasesFailureRate;
	public int GetCoins;

	public TrainingTemplate()
	{
	}
	public static List<TrainingTemplate> Lis(params object[] keys)
	{
		Dic();
		string tKey = string.Empty;
		foreach (object _key in keys)
		{
			tKey += _key.ToString() + ":";
		}
		
		List<TrainingTemplate> result_list = new List<TrainingTemplate> ();
		foreach(KeyValuePair<string, TrainingTemplate> current_pair in msData)
		{
			if((current_pair.Key.ToString() + ":").StartsWith(tKey))
			{
				result_list.Add(current_pair.Value);
			}
		}
		return result_list;
	}
	public static Dictionary<string, TrainingTemplate> Dic()
	{
		if(false == msIsInit)
		{
			// Set before the rows are added, so the table is filled only once.
			msIsInit = true;
			TrainingTemplate temp;
			
			temp = new TrainingTemplate();
			temp.key = "Training_0";
			temp.SingleProbability = 70;
			temp.DoubleProbability = 30;
			temp.TouchNodeIntervalRange = "0.7,1.0";
			temp.RightTotal = 15;
			temp.WrongTotal = 5;
			temp.PhasesFailureRate = 0.5f;
			temp.GetCoins = 50;
			msData.Add(temp.key, temp);
			
			temp = new TrainingTemplate();
			temp.key = "Training_1";
			temp.SingleProbability = 50;
			temp.DoubleProbability = 50;
			temp.TouchNodeIntervalRange = "0.5,0.7";
			temp.RightTotal = 21;
			temp.WrongTotal = 4;
			temp.PhasesFailureRate = 0.4f;
			temp.GetCoins = 80;
			msData.Add(temp.key, temp);
			
			temp = new TrainingTemplate();
			temp.key = "Training_2";
			temp.SingleProbability = 30;
			temp.DoubleProbability = 70;
			temp.TouchNodeIntervalRange = "0.3,0.5";
			temp.RightTotal = 30;
			temp.WrongTotal = 3;
			temp.PhasesFailureRate = 0.3f;
			temp.GetCoins = 100;
			msData.Add(temp.key, temp);
			
		}
		return msData;
	}
	public static TrainingTemplate Tem(params object[] keys)
	{
		Dic();
		// At least one key is needed. For example, Tem("Training_2") returns the row with
		// RightTotal 30 and GetCoins 100, and a key not in the table returns null.
		System.Text.StringBuilder tKey = new System.Text.StringBuilder (keys[0].ToString ());
		if (keys.Length > 1) {
			for(int i=1;i<keys.Length;i++){
				tKey.Append(":").Append(keys[i].ToString());
			}
		}
		
		TrainingTemplate result;
		if (msData.TryGetValue (tKey.ToString (), out result)) 
		{
			return result;
		}
		return null;
	}
}

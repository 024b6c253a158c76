/*
 * Builds a fixed table of store entries, each pairing a key with an icon name and an in-app
 * purchase id, and looks entries up by key. Dic fills the shared static dictionary on its first
 * call and returns it. Lis and Tem call Dic first, so the table is filled before any lookup. Tem
 * joins its arguments with colons for an exact match, while Lis matches whole colon-separated
 * prefixes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class StoreTemplate
{

	public StoreTemplate ()
	{

	}

	public string key;
	public string Icon;
	public string IapId;
	
	protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate> ();
	/// <summary>
	/// Set before the table is filled, so later calls skip the Add calls, which would throw on keys
	/// that already exist.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// With no arguments the condition is empty, so every entry is returned; Lis("Package") builds
	/// "Package:", which does not match "Package_0:".
	/// </summary>
	public static List<StoreTemplate> Lis (params object[] keys)
	{
		Dic ();
		string condition = string.Empty;
		foreach (var key in keys) {
			condition += key.ToString () + ":";
		}
		List<StoreTemplate> list = new List<StoreTemplate> ();
		foreach (KeyValuePair<string, StoreTemplate> kv in msData) {
			// Adding ":" to the key makes a prefix match only at a segment boundary, so "Spa:"
			// matches the key "Spa" and nothing longer.
			if ((kv.Key + ":").StartsWith (condition)) {
				list.Add (kv.Value);
			}
		}
		return list;
	}

	public static Dictionary<string, StoreTemplate> Dic ()
	{
		if (!msIsInit) {
			msIsInit = true;

			StoreTemplate st = new StoreTemplate ();
			st.key = "GetAll";
			st.Icon = "Store_GetAll";
			st.IapId = "lb20180302phcgeteverything";
			msData.Add (st.key, st);
			
			st = new StoreTemplate ();
			st.key = "NoAds";
			st.Icon = "Store_restore";
			st.IapId = "lb20180302phcremoveads";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "Spa";
			st.Icon = "Store_Beauty";
			st.IapId = "lb20180302phcunlockspa";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "TakePhotos";
			st.Icon = "Store_ManOutFit";
			st.IapId = "lb20180302phcunlockphoto";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "CleanHouse";
			st.Icon = "Store_Stable";
			st.IapId = "lb20180302phcunlockwash";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "HorseDress";
			st.Icon = "Store_Date";
			st.IapId = "lb20180302phcunlockhorse";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "HorseFood";
			st.Icon = "Store_MakeUp";
			st.IapId = "lb20180302phcunlockfood";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "PrincessDress";
			st.Icon = "Store_OutFit";
			st.IapId = "lb20180302phcunlockdress";
			msData.Add (st.key, st);

            st = new StoreTemplate ();
			st.key = "Package_0";
			st.Icon = "Store_Beauty";
			st.IapId = "lb20180302phcbiggold";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "Package_1";
			st.Icon = "Store_Date";
			st.IapId = "lb20180302phcmiddlegold";
			msData.Add (st.key, st);

			st = new StoreTemplate ();
			st.key = "Package_2";
			st.Icon = "Store_Date";
			st.IapId = "lb20180302phcsmallgold";
			msData.Add (st.key, st);

		}
		return msData;
	}

	public static StoreTemplate Tem (params object[] keys)
	{
		Dic ();
		// Requires at least one key, since keys[0] throws on an empty array; Tem("Package", 0)
		// builds "Package:0", which finds no entry.
		System.Text.StringBuilder s = new System.Text.StringBuilder (keys [0].ToString ());
		if (keys.Length > 1) {
			for (int i = 1; i < keys.Length; i++) {
				s.Append (":").Append (keys [i].ToString ());
			}
		}
		StoreTemplate tem;
		// A missing key gives null rather than an exception.
		if (msData.TryGetValue (s.ToString (), out tem)) {
			return tem;
		} else {
			return null;
		}
	}



}

/*
 * Holds a fixed table of default dress-up entries in a static dictionary keyed by colon-joined
 * strings such as "1001:Brow", filled on the first call to Dic. Lis and Tem both call Dic first,
 * so the table is filled whichever of them runs first. Tem builds an exact key from its arguments
 * and returns one entry or null. Lis builds a prefix and returns every entry whose key starts with
 * it. The dictionary is shared static state, and Dic hands out the live instance.
 */
using System.Collections.Generic;
using System.Text;

public class DefaultDressupTemplate
{
	/// <summary>
	/// Composite key of the form group:slot; Dic uses it unchanged as the dictionary key, so two
	/// entries with the same key would make Add throw.
	/// </summary>
	public string key;
	public string DressKey;
	/// <summary>
	/// Holds a resource path, a bare name, several names joined by commas, or an empty string,
	/// depending on the entry.
	/// </summary>
	public string ResName;
	/// <summary>
	/// Empty on every entry except 1001:Dress, where it holds the text of a three-number tuple.
	/// </summary>
	public string LocationAdjust;
	
	protected static Dictionary<string, DefaultDressupTemplate> msData = new Dictionary<string,DefaultDressupTemplate>();
	/// <summary>
	/// Set before the first entry is added, so every later Dic call skips the filling and returns
	/// the existing dictionary.
	/// </summary>
	protected static bool msIsInit = false;
	/// <summary>
	/// Appends a colon after every argument to form a prefix, then tests each dictionary key with a
	/// colon appended too, so only whole segments match: Lis(1001) builds "1001:" and matches
	/// "1001:Brow:" but not a key like "10010:Brow:". With no arguments the prefix is empty and
	/// every entry is returned; a null argument throws at ToString.
	/// </summary>
	public static List<DefaultDressupTemplate> Lis(params object[] keys)
	{
		Dic();
		string sub_key = string.Empty;
		foreach (object item in keys)
		{
			sub_key += item.ToString() + ":";
		}
		
		List<DefaultDressupTemplate> subTemplates = new List<DefaultDressupTemplate>();
		foreach (KeyValuePair<string, DefaultDressupTemplate> pair in msData)
		{
			string templateKey = pair.Key.ToString() + ":";
			if (templateKey.StartsWith(sub_key))
			{
				subTemplates.Add(pair.Value);
			}
		}
		return subTemplates;
	}

	/// <summary>
	/// Fills msData on its first call only and returns the same dictionary every time, so a caller
	/// that modifies the result changes the table that Lis and Tem search.
	/// </summary>
	public static Dictionary<string, DefaultDressupTemplate> Dic()
	{
		if (msIsInit == false)
		{
			msIsInit = true;
			DefaultDressupTemplate tem = null;
			
			// Entries under group 1001; several of its slots have an empty DressKey and ResName
			// but are still returned by Lis(1001).
			tem = new DefaultDressupTemplate();
			tem.key = "1001:Brow";
			tem.DressKey = "Brow_01";
			tem.ResName = "Entities/Character/Materials/brow_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1001:Eyes";
			tem.DressKey = "Eyes_01";
			tem.ResName = "Entities/Character/Materials/eyes_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Eyelash";
			tem.DressKey = "Eyelash_01";
			tem.ResName = "Entities/Character/Materials/eyelash_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Eyeline";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Eyeshadow";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Blusher";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Lipstick";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Lipgloss";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Facepaint";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Hair";
			tem.DressKey = "Hair_01";
			tem.ResName = "Entities/Character/Prefab/hair_08";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Earring";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Necklace";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			// ResName here lists five names separated by commas rather than a single path.
			tem.key = "1001:Dress";
			tem.DressKey = "Dress_01";
			tem.ResName = "dress_01,necklace_01,glove_01,bracelet_01,shoes_01";
			tem.LocationAdjust = "(1.3, 1.3, 1.3)";
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Bracelets";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Glove";
			tem.DressKey = string.Empty;
			tem.ResName = "glove_00";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Shoes";
			tem.DressKey = "princess_shoe_01";
			tem.ResName = "princess_shoe_10";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Crown";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);

			tem = new DefaultDressupTemplate();
			tem.key = "1001:Skin";
			tem.DressKey = "Skin_01";
			// Two texture paths kept in one comma-separated string.
			tem.ResName = "Entities/Character/Texture/princess_01_body_d,Entities/Character/Texture/princess_01_head_d";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1001:PrincessShirt";
			tem.DressKey = "Princess_shirt_01";
			tem.ResName = "Entities/Character/Materials/shirt_m_10";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1001:PrincessPants";
			tem.DressKey = "princess_pants_01";
			tem.ResName = "Entities/Character/Prefab/princess_pants_10";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			// Group 1002 entries use slot names ending in _M and leave DressKey empty.
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Hair_M";
			tem.DressKey = string.Empty;
			tem.ResName = "Prince_hair_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Shirt_M";
			tem.DressKey = string.Empty;
			tem.ResName = "Prince_shirt_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Chest_M";
			tem.DressKey = string.Empty;
			tem.ResName = "pants_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Coat_M";
			tem.DressKey = string.Empty;
			tem.ResName = string.Empty;
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Pants_M";
			tem.DressKey = string.Empty;
			tem.ResName = "Prince_pants_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Shoes_M";
			tem.DressKey = string.Empty;
			tem.ResName = "Prince_shoe_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "1002:Skin_M";
			tem.DressKey = string.Empty;
			tem.ResName = "Entities/Character/Texture/prince_01_d_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			// The horse group; HorseEyes points at the same material path as 1001:Eyes.
			tem = new DefaultDressupTemplate();
			tem.key = "horse:HorseSkin";
			tem.DressKey = "HorseSkin";
			tem.ResName = "Entities/Character/Texture/Horse_d_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "horse:HorseEyes";
			tem.DressKey = "HorseEyes";
			tem.ResName = "Entities/Character/Materials/eyes_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "horse:Horsetail";
			tem.DressKey = "Horsetail";
			tem.ResName = "Entities/DressUp/Prefab/Horsetail_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
			
			tem = new DefaultDressupTemplate();
			tem.key = "horse:Mane";
			tem.DressKey = "Mane";
			tem.ResName = "Entities/DressUp/Prefab/Horsemane_01";
			tem.LocationAdjust = string.Empty;
			msData.Add(tem.key, tem);
		}
		return msData;
	}
	
	/// <summary>
	/// Joins the arguments with colons and adds no trailing colon, so Tem(1001, "Brow") looks up
	/// "1001:Brow" exactly and returns null when that key is absent. It needs at least one
	/// argument, because keys[0] is read unconditionally and an empty call throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static DefaultDressupTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder sb_key = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i=1; i<keys.Length; i++)
			{
				sb_key.Append(":").Append(keys[i].ToString());
			}
		}
		DefaultDressupTemplate peopleTemplate = null;
		if (msData.TryGetValue(sb_key.ToString(), out peopleTemplate))
		{
			return peopleTemplate;
		}
		return null;
	}
}

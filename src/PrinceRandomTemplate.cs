/*
 * Holds a fixed, hard-coded catalogue of outfit templates and answers lookups against it. Every
 * entry is built in code the first time Dic runs and is stored in one static dictionary keyed by
 * its key string; Lis and Tem both call Dic before reading it. Tem joins its arguments into one
 * colon-separated key and returns the single matching entry or null. Lis turns its arguments into
 * a colon-terminated prefix and gathers every entry whose key matches it segment by segment.
 * Callers receive the stored instances themselves, not copies, so the table acts as global mutable
 * state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One row of the catalogue: a lookup key, a category label, the text naming the assets that make
/// up the outfit, and an optional placement value. Instances have no behaviour of their own; all
/// construction and lookup goes through the static members below.
/// </summary>
public class PrinceRandomTemplate
{
	/// <summary>
	/// Table shared by every caller, keyed by each template's key field. It starts empty and is
	/// filled once by Dic. Lis and Tem read it only after calling Dic, so code that touches msData
	/// directly must do the same or it may see an empty table.
	/// </summary>
	protected static Dictionary<string, PrinceRandomTemplate> msData = new Dictionary<string, PrinceRandomTemplate>();
	/// <summary>
	/// Guard for the one-time fill in Dic. Once true it stays true for the life of the process, so
	/// later calls never rebuild or re-add entries. Clearing msData elsewhere would leave the table
	/// empty rather than trigger a refill.
	/// </summary>
	protected static bool msIsInit = false;
	/// <summary>
	/// Lookup key, also used as the dictionary key. Tem needs an exact match, while Lis compares it
	/// with a colon appended, so a key that itself contains ':' would be treated by Lis as several
	/// segments.
	/// </summary>
	public string key;
	/// <summary>
	/// Category label; this table uses Prince, Clothes, Dress and Horse. Neither Lis nor Tem looks
	/// at it, so grouping by category here works only through how keys are named.
	/// </summary>
	public string Type;

	/// <summary>
	/// Asset list held as one string. Items are separated by commas, and some entries add a '$'
	/// that splits the list into two groups, for example five bare names before the '$' and two
	/// Entities/... prefab paths after it in the Dress rows. Entries mix bare names and full
	/// resource-style paths, so whatever parses this must accept both forms.
	/// </summary>
	public string Clothes;

	/// <summary>
	/// Optional placement text. Only Princess_1 and Princess_2 set it, to a parenthesised triple
	/// such as (1.3, 1.3, 1.3); every other entry stores string.Empty, so readers should treat an
	/// empty value as no adjustment rather than try to parse it.
	/// </summary>
	public string LocationAdjust;

	/// <summary>
	/// Leaves every field null. Dic assigns all four fields on each entry it creates, so a null
	/// field can only come from an instance made outside the table.
	/// </summary>
	public PrinceRandomTemplate()
	{
	}

	/// <summary>
	/// Returns every template whose key matches the given segments as a whole-segment prefix. Each
	/// argument becomes text followed by ':', and each stored key also gets a trailing ':' before
	/// comparison. Example: Lis("Prince_1") builds "Prince_1:". The stored "Prince_1:" starts with
	/// it, but "Prince_10:" does not, because the character after "Prince_1" is '0', not ':'. So
	/// Prince_10 to Prince_19 are left out. With no arguments the prefix is empty and every entry
	/// is returned. A null argument throws when ToString is called on it.
	/// </summary>
	public static List<PrinceRandomTemplate> Lis(params object[] keys)
	{
		// Makes sure the table is filled before the scan; without this, a first call to Lis would
		// return an empty list.
		Dic();
		// Prefix built from all arguments, each followed by ':'; for example ("A", 2) gives
		// "A:2:".
		string str = string.Empty;
		foreach (object obj in keys)
		{
			// Each argument is converted with ToString, so numbers or other objects can be passed
			// and will match on their text form.
			str = str + obj.ToString() + ":";
		}
		List<PrinceRandomTemplate> list = new List<PrinceRandomTemplate>();
		// Linear scan of the whole table on every call. The result follows the dictionary's
		// enumeration order, not key order, so callers that need a stable order must sort it.
		foreach (KeyValuePair<string, PrinceRandomTemplate> pair in msData)
		{
			// Appending ':' to the stored key makes the prefix test end on a segment boundary, and
			// also lets a key exactly equal to the joined arguments match: "Horse_3:" starts with
			// "Horse_3:".
			string keyWithColon = pair.Key.ToString() + ":";
			// StartsWith(string) without a comparison argument is case-sensitive and
			// culture-sensitive, so "prince_1" will not match "Prince_1".
			if (keyWithColon.StartsWith(str))
			{
				list.Add(pair.Value);
			}
		}
		// Never null: no match gives an empty list. Each call builds a fresh list, so callers may
		// add to or remove from it without changing the table.
		return list;
	}

	/// <summary>
	/// Fills the table on first use and returns the live dictionary itself, not a copy. Adding to
	/// or removing from the returned dictionary changes what Lis and Tem see.
	/// </summary>
	public static Dictionary<string, PrinceRandomTemplate> Dic()
	{
		// Only the first call does the work; later calls go straight to returning msData.
		if (!msIsInit)
		{
			// Set before any entry is added. A second call made while this block is running, or
			// after it threw part way through, therefore returns the table as it stands. Without
			// this, that call would re-add existing keys and Dictionary.Add would throw on the
			// duplicate.
			msIsInit = true;
			// Each row must start with a fresh new PrinceRandomTemplate(). Reusing the previous
			// object instead would make several keys point to one instance, whose fields would end
			// up holding only the last values set.
			PrinceRandomTemplate item = new PrinceRandomTemplate();
			// Keys Prince_1 to Prince_40 are numbered without zero padding, which is why Lis needs
			// its colon boundary to tell Prince_1 from Prince_10.
			item.key = "Prince_1";
			item.Type = "Prince";
			// Prince rows list seven comma-separated bare asset names and have no '$' group. The
			// last name uses only four variants, prince_01_d_01 to prince_01_d_04.
			item.Clothes = "Prince_hair_01,Prince_shirt_01,pants_01,Prince_coat_01,Prince_pants_01,Prince_shoe_01,prince_01_d_01";
			// Rows with no adjustment store string.Empty rather than null, so the field is
			// non-null for every entry in the table.
			item.LocationAdjust = string.Empty;
			// Add throws on a duplicate key, so every key in this method must be unique. A
			// repeated key would stop the fill midway with msIsInit already true, leaving a
			// partial table.
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_2";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_02,Prince_shirt_02,pants_02,Prince_coat_02,Prince_pants_02,Prince_shoe_02,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_3";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_03,Prince_shirt_03,pants_03,Prince_coat_03,Prince_pants_03,Prince_shoe_03,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_4";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_04,Prince_shirt_04,pants_04,Prince_coat_04,Prince_pants_04,Prince_shoe_04,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_5";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_05,Prince_shirt_05,pants_05,Prince_coat_05,Prince_pants_05,Prince_shoe_05,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_6";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_06,Prince_shirt_06,pants_06,Prince_coat_06,Prince_pants_06,Prince_shoe_06,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_7";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_07,Prince_shirt_07,pants_07,Prince_coat_07,Prince_pants_07,Prince_shoe_07,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_8";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_08,Prince_shirt_08,pants_08,Prince_coat_08,Prince_pants_08,Prince_shoe_08,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_9";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_09,Prince_shirt_09,pants_09,Prince_coat_09,Prince_pants_09,Prince_shoe_09,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_10";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_10,Prince_shirt_10,pants_10,Prince_coat_10,Prince_pants_10,Prince_shoe_10,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_11";
			item.Type = "Prince";
			// From Prince_11 on, the part numbers stop moving in step with the key; here hair_11
			// is paired with coat_01, so rows cannot be rebuilt from the key number alone.
			item.Clothes = "Prince_hair_11,Prince_shirt_11,pants_11,Prince_coat_01,Prince_pants_11,Prince_shoe_11,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_12";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_12,Prince_shirt_12,pants_12,Prince_coat_02,Prince_pants_12,Prince_shoe_12,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_13";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_13,Prince_shirt_13,pants_13,Prince_coat_03,Prince_pants_13,Prince_shoe_13,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_14";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_14,Prince_shirt_14,pants_14,Prince_coat_04,Prince_pants_14,Prince_shoe_14,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_15";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_15,Prince_shirt_15,pants_15,Prince_coat_05,Prince_pants_15,Prince_shoe_15,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_16";
			item.Type = "Prince";
			// Later Prince rows reuse parts from earlier rows. A part name may appear in several
			// rows; only the key must be unique.
			item.Clothes = "Prince_hair_16,Prince_shirt_15,pants_01,Prince_coat_06,Prince_pants_14,Prince_shoe_14,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_17";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_17,Prince_shirt_14,pants_02,Prince_coat_07,Prince_pants_13,Prince_shoe_13,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_18";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_18,Prince_shirt_13,pants_03,Prince_coat_08,Prince_pants_12,Prince_shoe_12,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_19";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_19,Prince_shirt_12,pants_04,Prince_coat_09,Prince_pants_11,Prince_shoe_11,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_20";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_20,Prince_shirt_11,pants_05,Prince_coat_10,Prince_pants_04,Prince_shoe_10,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_21";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_21,Prince_shirt_10,pants_06,Prince_coat_04,Prince_pants_09,Prince_shoe_09,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_22";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_01,Prince_shirt_09,pants_07,Prince_coat_02,Prince_pants_06,Prince_shoe_08,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_23";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_02,Prince_shirt_08,pants_08,Prince_coat_05,Prince_pants_04,Prince_shoe_07,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_24";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_03,Prince_shirt_07,pants_09,Prince_coat_06,Prince_pants_06,Prince_shoe_05,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_25";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_04,Prince_shirt_06,pants_10,Prince_coat_04,Prince_pants_07,Prince_shoe_04,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_26";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_05,Prince_shirt_05,pants_11,Prince_coat_07,Prince_pants_03,Prince_shoe_03,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_27";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_06,Prince_shirt_04,pants_12,Prince_coat_05,Prince_pants_01,Prince_shoe_02,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_28";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_07,Prince_shirt_03,pants_13,Prince_coat_03,Prince_pants_03,Prince_shoe_01,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_29";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_08,Prince_shirt_02,pants_14,Prince_coat_02,Prince_pants_05,Prince_shoe_12,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_30";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_09,Prince_shirt_01,pants_15,Prince_coat_01,Prince_pants_01,Prince_shoe_13,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_31";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_10,Prince_shirt_02,pants_05,Prince_coat_07,Prince_pants_08,Prince_shoe_11,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_32";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_11,Prince_shirt_03,pants_03,Prince_coat_01,Prince_pants_14,Prince_shoe_05,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_33";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_12,Prince_shirt_04,pants_06,Prince_coat_05,Prince_pants_13,Prince_shoe_03,prince_01_d_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_34";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_13,Prince_shirt_05,pants_07,Prince_coat_06,Prince_pants_12,Prince_shoe_08,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_35";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_14,Prince_shirt_06,pants_03,Prince_coat_07,Prince_pants_03,Prince_shoe_07,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_36";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_15,Prince_shirt_07,pants_14,Prince_coat_05,Prince_pants_07,Prince_shoe_09,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_37";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_16,Prince_shirt_08,pants_12,Prince_coat_02,Prince_pants_11,Prince_shoe_02,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_38";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_17,Prince_shirt_09,pants_02,Prince_coat_03,Prince_pants_10,Prince_shoe_10,prince_01_d_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_39";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_18,Prince_shirt_10,pants_09,Prince_coat_05,Prince_pants_13,Prince_shoe_15,prince_01_d_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Prince_40";
			item.Type = "Prince";
			item.Clothes = "Prince_hair_19,Prince_shirt_11,pants_02,Prince_coat_10,Prince_pants_10,Prince_shoe_11,prince_01_d_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			// Key outside the Name_N pattern, typed Clothes. Its Clothes string is the same as
			// Princess_24's, so the two keys give equal content held in separate instances.
			item.key = "P006_01";
			item.Type = "Clothes";
			// Clothes-type rows put four items before the '$' (three Entities/Character paths and
			// one bare shoe name) and a hair and a crown prefab path after it.
			item.Clothes = "Entities/Character/Texture/shirt_d_01,Entities/Character/Prefab/Princess_coat_01,Entities/Character/Prefab/princess_pants_01,princess_shoe_01$Entities/Character/Prefab/hair_01,Entities/Character/Prefab/crown_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			// Princess_1 to Princess_23 are typed Dress and Princess_24 to Princess_36 are typed
			// Clothes, so the category cannot be worked out from the key prefix; read Type when
			// the difference matters.
			item.key = "Princess_1";
			item.Type = "Dress";
			// Dress rows have five bare item names, then '$', then hair and headwear prefab paths.
			// The dress number need not match the key number; Princess_3 uses dress_21.
			item.Clothes = "dress_01,necklace_01,glove_01,bracelet_01,shoes_01$Entities/Character/Prefab/hair_01,Entities/Character/Prefab/crown_01";
			// One of only two rows with a placement value; Princess_2 uses 1.4 in all three
			// places.
			item.LocationAdjust = "(1.3, 1.3, 1.3)";
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_2";
			item.Type = "Dress";
			item.Clothes = "dress_02,necklace_02,glove_02,bracelet_02,shoes_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/crown_02";
			item.LocationAdjust = "(1.4, 1.4, 1.4)";
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_3";
			item.Type = "Dress";
			item.Clothes = "dress_21,necklace_03,glove_03,bracelet_03,shoes_03$Entities/Character/Prefab/hair_03,Entities/Character/Prefab/crown_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_4";
			item.Type = "Dress";
			item.Clothes = "dress_04,necklace_04,glove_04,bracelet_04,shoes_04$Entities/Character/Prefab/hair_04,Entities/Character/Prefab/crown_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_5";
			item.Type = "Dress";
			item.Clothes = "dress_05,necklace_05,glove_05,bracelet_05,shoes_05$Entities/Character/Prefab/hair_05,Entities/Character/Prefab/crown_05";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_6";
			item.Type = "Dress";
			item.Clothes = "dress_23,necklace_06,glove_06,bracelet_06,shoes_06$Entities/Character/Prefab/hair_06,Entities/Character/Prefab/crown_06";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_7";
			item.Type = "Dress";
			item.Clothes = "dress_07,necklace_07,glove_07,bracelet_07,shoes_07$Entities/Character/Prefab/hair_07,Entities/Character/Prefab/crown_07";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_8";
			item.Type = "Dress";
			item.Clothes = "dress_24,necklace_08,glove_08,bracelet_08,shoes_08$Entities/Character/Prefab/hair_08,Entities/Character/Prefab/crown_08";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_9";
			item.Type = "Dress";
			item.Clothes = "dress_26,necklace_09,glove_09,bracelet_09,shoes_09$Entities/Character/Prefab/hair_09,Entities/Character/Prefab/crown_09";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_10";
			item.Type = "Dress";
			item.Clothes = "dress_10,necklace_10,glove_10,bracelet_10,shoes_10$Entities/Character/Prefab/hair_10,Entities/Character/Prefab/crown_10";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_11";
			item.Type = "Dress";
			item.Clothes = "dress_27,necklace_11,glove_11,bracelet_11,shoes_11$Entities/Character/Prefab/hair_11,Entities/Character/Prefab/crown_11";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_12";
			item.Type = "Dress";
			item.Clothes = "dress_12,necklace_12,glove_12,bracelet_12,shoes_12$Entities/Character/Prefab/hair_12,Entities/Character/Prefab/crown_12";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_13";
			item.Type = "Dress";
			item.Clothes = "dress_01,necklace_13,glove_13,bracelet_13,shoes_13$Entities/Character/Prefab/hair_13,Entities/Character/Prefab/crown_13";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_14";
			item.Type = "Dress";
			item.Clothes = "dress_02,necklace_14,glove_14,bracelet_14,shoes_14$Entities/Character/Prefab/hair_14,Entities/Character/Prefab/crown_14";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_15";
			item.Type = "Dress";
			item.Clothes = "dress_04,necklace_15,glove_15,bracelet_15,shoes_15$Entities/Character/Prefab/hair_15,Entities/Character/Prefab/crown_15";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_16";
			item.Type = "Dress";
			item.Clothes = "dress_05,necklace_16,glove_16,bracelet_16,shoes_16$Entities/Character/Prefab/hair_16,Entities/Character/Prefab/crown_16";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_17";
			item.Type = "Dress";
			item.Clothes = "dress_07,necklace_17,glove_17,bracelet_17,shoes_17$Entities/Character/Prefab/hair_17,Entities/Character/Prefab/crown_17";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_18";
			item.Type = "Dress";
			item.Clothes = "dress_10,necklace_18,glove_18,bracelet_18,shoes_18$Entities/Character/Prefab/hair_18,Entities/Character/Prefab/crown_18";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_19";
			item.Type = "Dress";
			item.Clothes = "dress_19,necklace_19,glove_19,bracelet_19,shoes_19$Entities/Character/Prefab/hair_19,Entities/Character/Prefab/crown_19";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_20";
			item.Type = "Dress";
			item.Clothes = "dress_12,necklace_20,glove_20,bracelet_20,shoes_20$Entities/Character/Prefab/hair_20,Entities/Character/Prefab/crown_20";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_21";
			item.Type = "Dress";
			// Princess_21 to Princess_23 repeat Princess_2's items and hair and change only the
			// headwear after the '$', using hat_01 to hat_03 instead of a crown.
			item.Clothes = "dress_02,necklace_02,glove_02,bracelet_02,shoes_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_22";
			item.Type = "Dress";
			item.Clothes = "dress_02,necklace_02,glove_02,bracelet_02,shoes_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_23";
			item.Type = "Dress";
			item.Clothes = "dress_02,necklace_02,glove_02,bracelet_02,shoes_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			// First Clothes-typed Princess row; its string matches P006_01 exactly.
			item.key = "Princess_24";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_01,Entities/Character/Prefab/Princess_coat_01,Entities/Character/Prefab/princess_pants_01,princess_shoe_01$Entities/Character/Prefab/hair_01,Entities/Character/Prefab/crown_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_25";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_02,Entities/Character/Prefab/Princess_coat_02,Entities/Character/Prefab/princess_pants_02,princess_shoe_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/crown_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_26";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_03,Entities/Character/Prefab/Princess_coat_03,Entities/Character/Prefab/princess_pants_03,princess_shoe_03$Entities/Character/Prefab/hair_03,Entities/Character/Prefab/crown_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_27";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_04,Entities/Character/Prefab/Princess_coat_04,Entities/Character/Prefab/princess_pants_04,princess_shoe_04$Entities/Character/Prefab/hair_04,Entities/Character/Prefab/crown_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_28";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_05,Entities/Character/Prefab/Princess_coat_05,Entities/Character/Prefab/princess_pants_05,princess_shoe_05$Entities/Character/Prefab/hair_05,Entities/Character/Prefab/crown_05";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_29";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_06,Entities/Character/Prefab/Princess_coat_06,Entities/Character/Prefab/princess_pants_06,princess_shoe_06$Entities/Character/Prefab/hair_06,Entities/Character/Prefab/crown_06";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_30";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_07,Entities/Character/Prefab/Princess_coat_07,Entities/Character/Prefab/princess_pants_07,princess_shoe_07$Entities/Character/Prefab/hair_07,Entities/Character/Prefab/crown_07";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_31";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_08,Entities/Character/Prefab/Princess_coat_08,Entities/Character/Prefab/princess_pants_08,princess_shoe_08$Entities/Character/Prefab/hair_08,Entities/Character/Prefab/crown_08";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_32";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_09,Entities/Character/Prefab/Princess_coat_09,Entities/Character/Prefab/princess_pants_09,princess_shoe_09$Entities/Character/Prefab/hair_09,Entities/Character/Prefab/crown_09";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_33";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_10,Entities/Character/Prefab/Princess_coat_10,Entities/Character/Prefab/princess_pants_10,princess_shoe_10$Entities/Character/Prefab/hair_10,Entities/Character/Prefab/crown_10";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_34";
			item.Type = "Clothes";
			// Princess_34 to Princess_36 reuse shirt, coat, pants and shoe numbers 01 to 03, but
			// all three take hair_02 and a hat instead of a crown.
			item.Clothes = "Entities/Character/Texture/shirt_d_01,Entities/Character/Prefab/Princess_coat_01,Entities/Character/Prefab/princess_pants_01,princess_shoe_01$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_35";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_02,Entities/Character/Prefab/Princess_coat_02,Entities/Character/Prefab/princess_pants_02,princess_shoe_02$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Princess_36";
			item.Type = "Clothes";
			item.Clothes = "Entities/Character/Texture/shirt_d_03,Entities/Character/Prefab/Princess_coat_03,Entities/Character/Prefab/princess_pants_03,princess_shoe_03$Entities/Character/Prefab/hair_02,Entities/Character/Prefab/hat_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			// Another key outside the Name_N pattern, typed Horse; its Clothes text is the same as
			// Horse_1's.
			item.key = "P006_02";
			item.Type = "Horse";
			// Horse rows have five comma-separated full paths and no '$': one texture path under
			// Entities/Character/Texture, followed by four prefab paths under
			// Entities/DressUp/Prefab.
			item.Clothes = "Entities/Character/Texture/Horse_d_01,Entities/DressUp/Prefab/Horsecoat_01,Entities/DressUp/Prefab/Horsemane_01,Entities/DressUp/Prefab/Horsetail_01,Entities/DressUp/Prefab/Horsehead_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			// Horse_1 to Horse_15 keep every part number equal to the key number; from Horse_16
			// on, the parts are mixed across numbers.
			item.key = "Horse_1";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_01,Entities/DressUp/Prefab/Horsecoat_01,Entities/DressUp/Prefab/Horsemane_01,Entities/DressUp/Prefab/Horsetail_01,Entities/DressUp/Prefab/Horsehead_01";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_2";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_02,Entities/DressUp/Prefab/Horsecoat_02,Entities/DressUp/Prefab/Horsemane_02,Entities/DressUp/Prefab/Horsetail_02,Entities/DressUp/Prefab/Horsehead_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_3";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_03,Entities/DressUp/Prefab/Horsecoat_03,Entities/DressUp/Prefab/Horsemane_03,Entities/DressUp/Prefab/Horsetail_03,Entities/DressUp/Prefab/Horsehead_03";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_4";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_04,Entities/DressUp/Prefab/Horsecoat_04,Entities/DressUp/Prefab/Horsemane_04,Entities/DressUp/Prefab/Horsetail_04,Entities/DressUp/Prefab/Horsehead_04";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_5";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_05,Entities/DressUp/Prefab/Horsecoat_05,Entities/DressUp/Prefab/Horsemane_05,Entities/DressUp/Prefab/Horsetail_05,Entities/DressUp/Prefab/Horsehead_05";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_6";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_06,Entities/DressUp/Prefab/Horsecoat_06,Entities/DressUp/Prefab/Horsemane_06,Entities/DressUp/Prefab/Horsetail_06,Entities/DressUp/Prefab/Horsehead_06";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_7";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_07,Entities/DressUp/Prefab/Horsecoat_07,Entities/DressUp/Prefab/Horsemane_07,Entities/DressUp/Prefab/Horsetail_07,Entities/DressUp/Prefab/Horsehead_07";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_8";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_08,Entities/DressUp/Prefab/Horsecoat_08,Entities/DressUp/Prefab/Horsemane_08,Entities/DressUp/Prefab/Horsetail_08,Entities/DressUp/Prefab/Horsehead_08";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_9";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_09,Entities/DressUp/Prefab/Horsecoat_09,Entities/DressUp/Prefab/Horsemane_09,Entities/DressUp/Prefab/Horsetail_09,Entities/DressUp/Prefab/Horsehead_09";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_10";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_10,Entities/DressUp/Prefab/Horsecoat_10,Entities/DressUp/Prefab/Horsemane_10,Entities/DressUp/Prefab/Horsetail_10,Entities/DressUp/Prefab/Horsehead_10";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_11";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_11,Entities/DressUp/Prefab/Horsecoat_11,Entities/DressUp/Prefab/Horsemane_11,Entities/DressUp/Prefab/Horsetail_11,Entities/DressUp/Prefab/Horsehead_11";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_12";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_12,Entities/DressUp/Prefab/Horsecoat_12,Entities/DressUp/Prefab/Horsemane_12,Entities/DressUp/Prefab/Horsetail_12,Entities/DressUp/Prefab/Horsehead_12";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_13";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_13,Entities/DressUp/Prefab/Horsecoat_13,Entities/DressUp/Prefab/Horsemane_13,Entities/DressUp/Prefab/Horsetail_13,Entities/DressUp/Prefab/Horsehead_13";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_14";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_14,Entities/DressUp/Prefab/Horsecoat_14,Entities/DressUp/Prefab/Horsemane_14,Entities/DressUp/Prefab/Horsetail_14,Entities/DressUp/Prefab/Horsehead_14";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_15";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_15,Entities/DressUp/Prefab/Horsecoat_15,Entities/DressUp/Prefab/Horsemane_15,Entities/DressUp/Prefab/Horsetail_15,Entities/DressUp/Prefab/Horsehead_15";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_16";
			item.Type = "Horse";
			// Mixed rows may repeat parts already used elsewhere, as here with Horsecoat_03 and
			// Horsemane_06; only the key has to stay unique.
			item.Clothes = "Entities/Character/Texture/Horse_d_01,Entities/DressUp/Prefab/Horsecoat_03,Entities/DressUp/Prefab/Horsemane_06,Entities/DressUp/Prefab/Horsetail_06,Entities/DressUp/Prefab/Horsehead_16";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_17";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_05,Entities/DressUp/Prefab/Horsecoat_09,Entities/DressUp/Prefab/Horsemane_02,Entities/DressUp/Prefab/Horsetail_01,Entities/DressUp/Prefab/Horsehead_17";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_18";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_08,Entities/DressUp/Prefab/Horsecoat_04,Entities/DressUp/Prefab/Horsemane_03,Entities/DressUp/Prefab/Horsetail_08,Entities/DressUp/Prefab/Horsehead_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_19";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_12,Entities/DressUp/Prefab/Horsecoat_08,Entities/DressUp/Prefab/Horsemane_05,Entities/DressUp/Prefab/Horsetail_03,Entities/DressUp/Prefab/Horsehead_09";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_20";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_06,Entities/DressUp/Prefab/Horsecoat_02,Entities/DressUp/Prefab/Horsemane_09,Entities/DressUp/Prefab/Horsetail_10,Entities/DressUp/Prefab/Horsehead_05";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_21";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_04,Entities/DressUp/Prefab/Horsecoat_03,Entities/DressUp/Prefab/Horsemane_07,Entities/DressUp/Prefab/Horsetail_05,Entities/DressUp/Prefab/Horsehead_12";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_22";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_02,Entities/DressUp/Prefab/Horsecoat_06,Entities/DressUp/Prefab/Horsemane_06,Entities/DressUp/Prefab/Horsetail_08,Entities/DressUp/Prefab/Horsehead_02";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_23";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_06,Entities/DressUp/Prefab/Horsecoat_11,Entities/DressUp/Prefab/Horsemane_12,Entities/DressUp/Prefab/Horsetail_07,Entities/DressUp/Prefab/Horsehead_13";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_24";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_11,Entities/DressUp/Prefab/Horsecoat_04,Entities/DressUp/Prefab/Horsemane_15,Entities/DressUp/Prefab/Horsetail_02,Entities/DressUp/Prefab/Horsehead_14";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_25";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_15,Entities/DressUp/Prefab/Horsecoat_07,Entities/DressUp/Prefab/Horsemane_13,Entities/DressUp/Prefab/Horsetail_04,Entities/DressUp/Prefab/Horsehead_15";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_26";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_02,Entities/DressUp/Prefab/Horsecoat_13,Entities/DressUp/Prefab/Horsemane_14,Entities/DressUp/Prefab/Horsetail_06,Entities/DressUp/Prefab/Horsehead_16";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_27";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_07,Entities/DressUp/Prefab/Horsecoat_01,Entities/DressUp/Prefab/Horsemane_01,Entities/DressUp/Prefab/Horsetail_07,Entities/DressUp/Prefab/Horsehead_17";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_28";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_05,Entities/DressUp/Prefab/Horsecoat_12,Entities/DressUp/Prefab/Horsemane_04,Entities/DressUp/Prefab/Horsetail_13,Entities/DressUp/Prefab/Horsehead_05";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_29";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_06,Entities/DressUp/Prefab/Horsecoat_13,Entities/DressUp/Prefab/Horsemane_10,Entities/DressUp/Prefab/Horsetail_09,Entities/DressUp/Prefab/Horsehead_06";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
			item = new PrinceRandomTemplate();
			item.key = "Horse_30";
			item.Type = "Horse";
			item.Clothes = "Entities/Character/Texture/Horse_d_09,Entities/DressUp/Prefab/Horsecoat_15,Entities/DressUp/Prefab/Horsemane_11,Entities/DressUp/Prefab/Horsetail_12,Entities/DressUp/Prefab/Horsehead_07";
			item.LocationAdjust = string.Empty;
			msData.Add(item.key, item);
		}
		// Returned on every call, including the first; the same dictionary object is handed out
		// each time.
		return msData;
	}

	/// <summary>
	/// Returns the one template whose key equals the arguments joined with ':', or null when none
	/// matches. Example: Tem("Horse_3") looks up "Horse_3" and finds it. Tem("Horse", 3) looks up
	/// "Horse:3", which no key in this table has, so it returns null. Unlike Lis there is no
	/// trailing colon and no prefix matching. Calling it with no arguments throws
	/// IndexOutOfRangeException at keys[0], and a null argument throws when ToString is called on
	/// it.
	/// </summary>
	public static PrinceRandomTemplate Tem(params object[] keys)
	{
		// Fills the table first, as Lis does, so a first lookup does not miss.
		Dic();
		// The first segment seeds the builder. Its ToString always runs, so keys must hold at
		// least one non-null value.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				// The separator goes before each later segment, giving "a:b:c" for three arguments
				// with no leading or trailing colon.
				builder.Append(":").Append(keys[i].ToString());
			}
		}
		PrinceRandomTemplate template = null;
		// TryGetValue avoids the KeyNotFoundException that an indexer lookup would raise. Matching
		// uses the dictionary's default string equality, which is ordinal and case-sensitive.
		if (msData.TryGetValue(builder.ToString(), out template))
		{
			return template;
		}
		// A missing key gives null rather than an exception, so callers must check the result
		// before reading its fields.
		return null;
	}
}

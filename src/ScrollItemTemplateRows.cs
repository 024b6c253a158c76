/*
 * Builds, on first use, the shared table of scroll-list rows keyed by item key, and answers
 * lookups from it. Dic fills msData once through Add, and Tem calls Dic before it looks anything
 * up, so a lookup needs no setup call first. Add sets only the key, type, price, lock product,
 * lock flags and multiple choice from its arguments. It gives every row the same fixed values for
 * the rest: draggable, the same icon in the list and while dragged, and no offset, collision or
 * level condition. The isLocked and canGetFree arguments are passed equal in every row below, so
 * each locked row can also be had by a reward video, and no unlocked row is marked free by video.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The rows of the scroll lists, one for each item: the princess's and the horse's dresses (keyed
/// as in DressupTemplate, Type the dress slot), the foods (Type "Food"), the photo studio's poses,
/// places and particles, and the stable's carpets and wallpapers. The sign-in rewards show their
/// food and dress icons from here too. Icons are named "Icon_" + key. An item numbered 01 to 04 is
/// free and a later one costs 100 coins (what a sign-in reward pays back for a dress already owned);
/// a princess or horse dress from 09 on, and some foods, are also locked until the LockType product
/// of StoreTemplate is bought. LockType is read for every row, so it always names a product.
/// </summary>
public partial class ScrollItemTemplate
{
	/// <summary>
	/// Guards the one-time fill in Dic. It is set when the fill starts, not when it ends, so if an
	/// Add throws partway (a repeated key, say), later calls return the part-filled table and never
	/// try again.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// Fills the table on first use, in list order; later calls return the same dictionary.
	/// </summary>
	public static Dictionary<string, ScrollItemTemplate> Dic()
	{
		// Only the first call builds rows; each later call skips straight to the return and hands
		// back the same dictionary.
		if (!msIsInit)
		{
			// Set before any Add runs, so reaching Dic again from inside the fill (through Tem,
			// say) returns the part-filled table instead of starting a second fill.
			msIsInit = true;
			// Every Add below writes into this dictionary. Dictionary.Add throws on a key already
			// present, so a new row needs a key used by no other row of any type, not only within
			// its own slot.
			msData = new Dictionary<string, ScrollItemTemplate>();
			// P001: the princess's dresses (DressupTemplate keys)
			// Skin
			Add("Skin_01", "Skin", 0, "PrincessDress", false, false, false);
			// Add's arguments, in order: key, slot type, price in coins, lock product, locked,
			// free by reward video, multiple choice. The four skins, 01 to 04, are all free,
			// unlocked and single-choice.
			Add("Skin_02", "Skin", 0, "PrincessDress", false, false, false);
			Add("Skin_03", "Skin", 0, "PrincessDress", false, false, false);
			Add("Skin_04", "Skin", 0, "PrincessDress", false, false, false);
			// Hair
			Add("Hair_01", "Hair", 0, "PrincessDress", false, false, false);
			Add("Hair_02", "Hair", 0, "PrincessDress", false, false, false);
			Add("Hair_03", "Hair", 0, "PrincessDress", false, false, false);
			Add("Hair_04", "Hair", 0, "PrincessDress", false, false, false);
			// The price steps from 0 to 100 at 05, while the lock flags stay false, so Hair_05 to
			// Hair_08 cost coins but need no product.
			Add("Hair_05", "Hair", 100, "PrincessDress", false, false, false);
			Add("Hair_06", "Hair", 100, "PrincessDress", false, false, false);
			Add("Hair_07", "Hair", 100, "PrincessDress", false, false, false);
			Add("Hair_08", "Hair", 100, "PrincessDress", false, false, false);
			// From 09 on both flags turn true: Hair_09 to Hair_28 are 20 rows priced 100, locked
			// behind PrincessDress and open to a reward video. Hair is the longest slot, with 28
			// rows.
			Add("Hair_09", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_10", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_11", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_12", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_13", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_14", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_15", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_16", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_17", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_18", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_19", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_20", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_21", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_22", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_23", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_24", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_25", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_26", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_27", "Hair", 100, "PrincessDress", true, true, false);
			Add("Hair_28", "Hair", 100, "PrincessDress", true, true, false);
			// Makeup
			Add("Makeup_01", "Makeup", 0, "PrincessDress", false, false, false);
			// Makeup keeps the Hair split of 4 free, 4 priced and locked from 09, and ends at 20,
			// so 12 of its rows are locked.
			Add("Makeup_02", "Makeup", 0, "PrincessDress", false, false, false);
			Add("Makeup_03", "Makeup", 0, "PrincessDress", false, false, false);
			Add("Makeup_04", "Makeup", 0, "PrincessDress", false, false, false);
			Add("Makeup_05", "Makeup", 100, "PrincessDress", false, false, false);
			Add("Makeup_06", "Makeup", 100, "PrincessDress", false, false, false);
			Add("Makeup_07", "Makeup", 100, "PrincessDress", false, false, false);
			Add("Makeup_08", "Makeup", 100, "PrincessDress", false, false, false);
			Add("Makeup_09", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_10", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_11", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_12", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_13", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_14", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_15", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_16", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_17", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_18", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_19", "Makeup", 100, "PrincessDress", true, true, false);
			Add("Makeup_20", "Makeup", 100, "PrincessDress", true, true, false);
			// Earring
			Add("Earring_01", "Earring", 0, "PrincessDress", false, false, false);
			// Earring has the same 4/4/12 split over 20 rows as Makeup.
			Add("Earring_02", "Earring", 0, "PrincessDress", false, false, false);
			Add("Earring_03", "Earring", 0, "PrincessDress", false, false, false);
			Add("Earring_04", "Earring", 0, "PrincessDress", false, false, false);
			Add("Earring_05", "Earring", 100, "PrincessDress", false, false, false);
			Add("Earring_06", "Earring", 100, "PrincessDress", false, false, false);
			Add("Earring_07", "Earring", 100, "PrincessDress", false, false, false);
			Add("Earring_08", "Earring", 100, "PrincessDress", false, false, false);
			Add("Earring_09", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_10", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_11", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_12", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_13", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_14", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_15", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_16", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_17", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_18", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_19", "Earring", 100, "PrincessDress", true, true, false);
			Add("Earring_20", "Earring", 100, "PrincessDress", true, true, false);
			// Dress
			Add("Dress_01", "Dress", 0, "PrincessDress", false, false, false);
			// Dress ends at 13, so only 5 of its rows, 09 to 13, are locked.
			Add("Dress_02", "Dress", 0, "PrincessDress", false, false, false);
			Add("Dress_03", "Dress", 0, "PrincessDress", false, false, false);
			Add("Dress_04", "Dress", 0, "PrincessDress", false, false, false);
			Add("Dress_05", "Dress", 100, "PrincessDress", false, false, false);
			Add("Dress_06", "Dress", 100, "PrincessDress", false, false, false);
			Add("Dress_07", "Dress", 100, "PrincessDress", false, false, false);
			Add("Dress_08", "Dress", 100, "PrincessDress", false, false, false);
			Add("Dress_09", "Dress", 100, "PrincessDress", true, true, false);
			Add("Dress_10", "Dress", 100, "PrincessDress", true, true, false);
			Add("Dress_11", "Dress", 100, "PrincessDress", true, true, false);
			Add("Dress_12", "Dress", 100, "PrincessDress", true, true, false);
			Add("Dress_13", "Dress", 100, "PrincessDress", true, true, false);
			// Shoes
			Add("princess_shoe_01", "Shoes", 0, "PrincessDress", false, false, false);
			// The key prefix "princess_shoe_" differs from the Type "Shoes". The icon follows the
			// key, not the type, so this row's sprite is "Icon_princess_shoe_02".
			Add("princess_shoe_02", "Shoes", 0, "PrincessDress", false, false, false);
			Add("princess_shoe_03", "Shoes", 0, "PrincessDress", false, false, false);
			Add("princess_shoe_04", "Shoes", 0, "PrincessDress", false, false, false);
			Add("princess_shoe_05", "Shoes", 100, "PrincessDress", false, false, false);
			Add("princess_shoe_06", "Shoes", 100, "PrincessDress", false, false, false);
			Add("princess_shoe_07", "Shoes", 100, "PrincessDress", false, false, false);
			Add("princess_shoe_08", "Shoes", 100, "PrincessDress", false, false, false);
			Add("princess_shoe_09", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_10", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_11", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_12", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_13", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_14", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_15", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_16", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_17", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_18", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_19", "Shoes", 100, "PrincessDress", true, true, false);
			Add("princess_shoe_20", "Shoes", 100, "PrincessDress", true, true, false);
			// Crown
			Add("hat_01", "Crown", 0, "PrincessDress", false, false, false);
			// The Crown slot holds two key series: hat_01 to hat_10 and Crown_01 to Crown_20. Both
			// carry the Type "Crown", so the slot has 30 rows, and each series keeps its own
			// free/priced/locked split by number: hat_09, hat_10 and Crown_09 to Crown_20 are
			// locked.
			Add("hat_02", "Crown", 0, "PrincessDress", false, false, false);
			Add("hat_03", "Crown", 0, "PrincessDress", false, false, false);
			Add("hat_04", "Crown", 0, "PrincessDress", false, false, false);
			Add("hat_05", "Crown", 100, "PrincessDress", false, false, false);
			Add("hat_06", "Crown", 100, "PrincessDress", false, false, false);
			Add("hat_07", "Crown", 100, "PrincessDress", false, false, false);
			Add("hat_08", "Crown", 100, "PrincessDress", false, false, false);
			Add("hat_09", "Crown", 100, "PrincessDress", true, true, false);
			Add("hat_10", "Crown", 100, "PrincessDress", true, true, false);
			// Keys are case-sensitive in the default Dictionary comparer, so "Crown_01" and a
			// hypothetical "crown_01" would be different rows.
			Add("Crown_01", "Crown", 0, "PrincessDress", false, false, false);
			Add("Crown_02", "Crown", 0, "PrincessDress", false, false, false);
			Add("Crown_03", "Crown", 0, "PrincessDress", false, false, false);
			Add("Crown_04", "Crown", 0, "PrincessDress", false, false, false);
			Add("Crown_05", "Crown", 100, "PrincessDress", false, false, false);
			Add("Crown_06", "Crown", 100, "PrincessDress", false, false, false);
			Add("Crown_07", "Crown", 100, "PrincessDress", false, false, false);
			Add("Crown_08", "Crown", 100, "PrincessDress", false, false, false);
			Add("Crown_09", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_10", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_11", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_12", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_13", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_14", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_15", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_16", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_17", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_18", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_19", "Crown", 100, "PrincessDress", true, true, false);
			Add("Crown_20", "Crown", 100, "PrincessDress", true, true, false);
			// PrincessShirt
			Add("Princess_shirt_01", "PrincessShirt", 0, "PrincessDress", false, false, false);
			// Shirt keys start with a capital "Princess_", while pants keys start with a lowercase
			// "princess_". Tem("Princess_pants_01") therefore finds no row and gives null.
			Add("Princess_shirt_02", "PrincessShirt", 0, "PrincessDress", false, false, false);
			Add("Princess_shirt_03", "PrincessShirt", 0, "PrincessDress", false, false, false);
			Add("Princess_shirt_04", "PrincessShirt", 0, "PrincessDress", false, false, false);
			Add("Princess_shirt_05", "PrincessShirt", 100, "PrincessDress", false, false, false);
			Add("Princess_shirt_06", "PrincessShirt", 100, "PrincessDress", false, false, false);
			Add("Princess_shirt_07", "PrincessShirt", 100, "PrincessDress", false, false, false);
			Add("Princess_shirt_08", "PrincessShirt", 100, "PrincessDress", false, false, false);
			Add("Princess_shirt_09", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_10", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_11", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_12", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_13", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_14", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_15", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_16", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_17", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_18", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_19", "PrincessShirt", 100, "PrincessDress", true, true, false);
			Add("Princess_shirt_20", "PrincessShirt", 100, "PrincessDress", true, true, false);
			// PrincessCoat
			Add("Princess_coat_01", "PrincessCoat", 0, "PrincessDress", false, false, false);
			Add("Princess_coat_02", "PrincessCoat", 0, "PrincessDress", false, false, false);
			Add("Princess_coat_03", "PrincessCoat", 0, "PrincessDress", false, false, false);
			Add("Princess_coat_04", "PrincessCoat", 0, "PrincessDress", false, false, false);
			Add("Princess_coat_05", "PrincessCoat", 100, "PrincessDress", false, false, false);
			Add("Princess_coat_06", "PrincessCoat", 100, "PrincessDress", false, false, false);
			Add("Princess_coat_07", "PrincessCoat", 100, "PrincessDress", false, false, false);
			Add("Princess_coat_08", "PrincessCoat", 100, "PrincessDress", false, false, false);
			Add("Princess_coat_09", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_10", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_11", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_12", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_13", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_14", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_15", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_16", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_17", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_18", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_19", "PrincessCoat", 100, "PrincessDress", true, true, false);
			Add("Princess_coat_20", "PrincessCoat", 100, "PrincessDress", true, true, false);
			// PrincessPants
			Add("princess_pants_01", "PrincessPants", 0, "PrincessDress", false, false, false);
			// Pants follow the 20-row split of the shirts and coats: 01 to 04 free, 05 to 08
			// priced, 09 to 20 locked.
			Add("princess_pants_02", "PrincessPants", 0, "PrincessDress", false, false, false);
			Add("princess_pants_03", "PrincessPants", 0, "PrincessDress", false, false, false);
			Add("princess_pants_04", "PrincessPants", 0, "PrincessDress", false, false, false);
			Add("princess_pants_05", "PrincessPants", 100, "PrincessDress", false, false, false);
			Add("princess_pants_06", "PrincessPants", 100, "PrincessDress", false, false, false);
			Add("princess_pants_07", "PrincessPants", 100, "PrincessDress", false, false, false);
			Add("princess_pants_08", "PrincessPants", 100, "PrincessDress", false, false, false);
			Add("princess_pants_09", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_10", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_11", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_12", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_13", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_14", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_15", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_16", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_17", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_18", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_19", "PrincessPants", 100, "PrincessDress", true, true, false);
			Add("princess_pants_20", "PrincessPants", 100, "PrincessDress", true, true, false);
			// P002: the horse's dresses
			// HorseSkin
			Add("Horseskin_01", "HorseSkin", 0, "HorseDress", false, false, false);
			// The lock product changes to HorseDress for every horse slot. Skin, Mane, HorseCoat
			// and Horsetail end at 15, so 7 of the rows in each are locked.
			Add("Horseskin_02", "HorseSkin", 0, "HorseDress", false, false, false);
			Add("Horseskin_03", "HorseSkin", 0, "HorseDress", false, false, false);
			Add("Horseskin_04", "HorseSkin", 0, "HorseDress", false, false, false);
			Add("Horseskin_05", "HorseSkin", 100, "HorseDress", false, false, false);
			Add("Horseskin_06", "HorseSkin", 100, "HorseDress", false, false, false);
			Add("Horseskin_07", "HorseSkin", 100, "HorseDress", false, false, false);
			Add("Horseskin_08", "HorseSkin", 100, "HorseDress", false, false, false);
			Add("Horseskin_09", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_10", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_11", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_12", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_13", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_14", "HorseSkin", 100, "HorseDress", true, true, false);
			Add("Horseskin_15", "HorseSkin", 100, "HorseDress", true, true, false);
			// Mane
			Add("Horsemane_01", "Mane", 0, "HorseDress", false, false, false);
			Add("Horsemane_02", "Mane", 0, "HorseDress", false, false, false);
			Add("Horsemane_03", "Mane", 0, "HorseDress", false, false, false);
			Add("Horsemane_04", "Mane", 0, "HorseDress", false, false, false);
			Add("Horsemane_05", "Mane", 100, "HorseDress", false, false, false);
			Add("Horsemane_06", "Mane", 100, "HorseDress", false, false, false);
			Add("Horsemane_07", "Mane", 100, "HorseDress", false, false, false);
			Add("Horsemane_08", "Mane", 100, "HorseDress", false, false, false);
			Add("Horsemane_09", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_10", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_11", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_12", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_13", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_14", "Mane", 100, "HorseDress", true, true, false);
			Add("Horsemane_15", "Mane", 100, "HorseDress", true, true, false);
			// HorseCoat
			Add("Horsecoat_01", "HorseCoat", 0, "HorseDress", false, false, false);
			Add("Horsecoat_02", "HorseCoat", 0, "HorseDress", false, false, false);
			Add("Horsecoat_03", "HorseCoat", 0, "HorseDress", false, false, false);
			Add("Horsecoat_04", "HorseCoat", 0, "HorseDress", false, false, false);
			Add("Horsecoat_05", "HorseCoat", 100, "HorseDress", false, false, false);
			Add("Horsecoat_06", "HorseCoat", 100, "HorseDress", false, false, false);
			Add("Horsecoat_07", "HorseCoat", 100, "HorseDress", false, false, false);
			Add("Horsecoat_08", "HorseCoat", 100, "HorseDress", false, false, false);
			Add("Horsecoat_09", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_10", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_11", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_12", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_13", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_14", "HorseCoat", 100, "HorseDress", true, true, false);
			Add("Horsecoat_15", "HorseCoat", 100, "HorseDress", true, true, false);
			// Tattoo
			Add("Horsetattoo_back_d_01", "Tattoo", 0, "HorseDress", false, false, false);
			// Tattoo rows come in back/front pairs for each number, 16 rows for 8 numbers. The
			// price follows the number: both d_05 rows and later cost 100. No tattoo reaches 09,
			// so none is locked.
			Add("Horsetattoo_front_d_01", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_02", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_02", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_03", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_03", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_04", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_04", "Tattoo", 0, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_05", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_05", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_06", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_06", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_07", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_07", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_back_d_08", "Tattoo", 100, "HorseDress", false, false, false);
			Add("Horsetattoo_front_d_08", "Tattoo", 100, "HorseDress", false, false, false);
			// HorseEyes
			Add("Horseeyes_01", "HorseEyes", 0, "HorseDress", false, false, false);
			// HorseEyes runs to 20, so 12 rows are locked. Head and Leg below run to 17, so 9 rows
			// each are locked.
			Add("Horseeyes_02", "HorseEyes", 0, "HorseDress", false, false, false);
			Add("Horseeyes_03", "HorseEyes", 0, "HorseDress", false, false, false);
			Add("Horseeyes_04", "HorseEyes", 0, "HorseDress", false, false, false);
			Add("Horseeyes_05", "HorseEyes", 100, "HorseDress", false, false, false);
			Add("Horseeyes_06", "HorseEyes", 100, "HorseDress", false, false, false);
			Add("Horseeyes_07", "HorseEyes", 100, "HorseDress", false, false, false);
			Add("Horseeyes_08", "HorseEyes", 100, "HorseDress", false, false, false);
			Add("Horseeyes_09", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_10", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_11", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_12", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_13", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_14", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_15", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_16", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_17", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_18", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_19", "HorseEyes", 100, "HorseDress", true, true, false);
			Add("Horseeyes_20", "HorseEyes", 100, "HorseDress", true, true, false);
			// Head
			Add("Horsehead_01", "Head", 0, "HorseDress", false, false, false);
			Add("Horsehead_02", "Head", 0, "HorseDress", false, false, false);
			Add("Horsehead_03", "Head", 0, "HorseDress", false, false, false);
			Add("Horsehead_04", "Head", 0, "HorseDress", false, false, false);
			Add("Horsehead_05", "Head", 100, "HorseDress", false, false, false);
			Add("Horsehead_06", "Head", 100, "HorseDress", false, false, false);
			Add("Horsehead_07", "Head", 100, "HorseDress", false, false, false);
			Add("Horsehead_08", "Head", 100, "HorseDress", false, false, false);
			Add("Horsehead_09", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_10", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_11", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_12", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_13", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_14", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_15", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_16", "Head", 100, "HorseDress", true, true, false);
			Add("Horsehead_17", "Head", 100, "HorseDress", true, true, false);
			// Leg
			Add("Horseleg_01", "Leg", 0, "HorseDress", false, false, false);
			Add("Horseleg_02", "Leg", 0, "HorseDress", false, false, false);
			Add("Horseleg_03", "Leg", 0, "HorseDress", false, false, false);
			Add("Horseleg_04", "Leg", 0, "HorseDress", false, false, false);
			Add("Horseleg_05", "Leg", 100, "HorseDress", false, false, false);
			Add("Horseleg_06", "Leg", 100, "HorseDress", false, false, false);
			Add("Horseleg_07", "Leg", 100, "HorseDress", false, false, false);
			Add("Horseleg_08", "Leg", 100, "HorseDress", false, false, false);
			Add("Horseleg_09", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_10", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_11", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_12", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_13", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_14", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_15", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_16", "Leg", 100, "HorseDress", true, true, false);
			Add("Horseleg_17", "Leg", 100, "HorseDress", true, true, false);
			// Horsetail
			Add("Horsetail_01", "Horsetail", 0, "HorseDress", false, false, false);
			Add("Horsetail_02", "Horsetail", 0, "HorseDress", false, false, false);
			Add("Horsetail_03", "Horsetail", 0, "HorseDress", false, false, false);
			Add("Horsetail_04", "Horsetail", 0, "HorseDress", false, false, false);
			Add("Horsetail_05", "Horsetail", 100, "HorseDress", false, false, false);
			Add("Horsetail_06", "Horsetail", 100, "HorseDress", false, false, false);
			Add("Horsetail_07", "Horsetail", 100, "HorseDress", false, false, false);
			Add("Horsetail_08", "Horsetail", 100, "HorseDress", false, false, false);
			Add("Horsetail_09", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_10", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_11", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_12", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_13", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_14", "Horsetail", 100, "HorseDress", true, true, false);
			Add("Horsetail_15", "Horsetail", 100, "HorseDress", true, true, false);
			// P004: foods; the first part of a key names the eating animation ("ani" + part)
			Add("Grass", "Food", 0, "HorseFood", false, false, false);
			// Foods cost 10 rather than 100 and use the lock product HorseFood. Grass is the only
			// free food.
			Add("Apple_01", "Food", 10, "HorseFood", false, false, false);
			// Four of the 11 foods are locked: Apple_02, Cake_02, Pop_03 and Pop_04. Each is the
			// later variant of a name whose first variant is unlocked.
			Add("Apple_02", "Food", 10, "HorseFood", true, true, false);
			Add("Grape", "Food", 10, "HorseFood", false, false, false);
			Add("Lemon", "Food", 10, "HorseFood", false, false, false);
			Add("Cake_01", "Food", 10, "HorseFood", false, false, false);
			Add("Cake_02", "Food", 10, "HorseFood", true, true, false);
			Add("Pop_01", "Food", 10, "HorseFood", false, false, false);
			Add("Pop_02", "Food", 10, "HorseFood", false, false, false);
			Add("Pop_03", "Food", 10, "HorseFood", true, true, false);
			Add("Pop_04", "Food", 10, "HorseFood", true, true, false);
			// P005: poses (ClickAni value after the "_"), places (01 is the live camera) and particles
			Add("PrincessAni_01", "PrincessAni", 0, "TakePhotos", false, false, false);
			// The photo poses, places and particles use the lock product TakePhotos. Each set has
			// six rows, 05 and 06 cost 100, and none is locked.
			Add("PrincessAni_02", "PrincessAni", 0, "TakePhotos", false, false, false);
			Add("PrincessAni_03", "PrincessAni", 0, "TakePhotos", false, false, false);
			Add("PrincessAni_04", "PrincessAni", 0, "TakePhotos", false, false, false);
			Add("PrincessAni_05", "PrincessAni", 100, "TakePhotos", false, false, false);
			Add("PrincessAni_06", "PrincessAni", 100, "TakePhotos", false, false, false);
			Add("HorseAni_01", "HorseAni", 0, "TakePhotos", false, false, false);
			Add("HorseAni_02", "HorseAni", 0, "TakePhotos", false, false, false);
			Add("HorseAni_03", "HorseAni", 0, "TakePhotos", false, false, false);
			Add("HorseAni_04", "HorseAni", 0, "TakePhotos", false, false, false);
			Add("HorseAni_05", "HorseAni", 100, "TakePhotos", false, false, false);
			Add("HorseAni_06", "HorseAni", 100, "TakePhotos", false, false, false);
			Add("PhotoPlace_01", "PhotoPlace", 0, "TakePhotos", false, false, false);
			Add("PhotoPlace_02", "PhotoPlace", 0, "TakePhotos", false, false, false);
			Add("PhotoPlace_03", "PhotoPlace", 0, "TakePhotos", false, false, false);
			Add("PhotoPlace_04", "PhotoPlace", 0, "TakePhotos", false, false, false);
			Add("PhotoPlace_05", "PhotoPlace", 100, "TakePhotos", false, false, false);
			Add("PhotoPlace_06", "PhotoPlace", 100, "TakePhotos", false, false, false);
			// The particle rows are the only rows passing true for canMultipleChoice.
			// ScrollItem.Generate copies this into the item's own canMultipleChoice field.
			Add("PhotoParticle_01", "PhotoParticle", 0, "TakePhotos", false, false, true);
			Add("PhotoParticle_02", "PhotoParticle", 0, "TakePhotos", false, false, true);
			Add("PhotoParticle_03", "PhotoParticle", 0, "TakePhotos", false, false, true);
			Add("PhotoParticle_04", "PhotoParticle", 0, "TakePhotos", false, false, true);
			Add("PhotoParticle_05", "PhotoParticle", 100, "TakePhotos", false, false, true);
			Add("PhotoParticle_06", "PhotoParticle", 100, "TakePhotos", false, false, true);
			// P008: the stable's carpets and wallpapers (DressupTemplate keys)
			// Carpet
			Add("Carpet_01", "Carpet", 0, "CleanHouse", false, false, false);
			// Carpets run to 20 and cost 100 from 05, but no carpet is locked, not even 09 to 20,
			// unlike the dresses.
			Add("Carpet_02", "Carpet", 0, "CleanHouse", false, false, false);
			Add("Carpet_03", "Carpet", 0, "CleanHouse", false, false, false);
			Add("Carpet_04", "Carpet", 0, "CleanHouse", false, false, false);
			Add("Carpet_05", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_06", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_07", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_08", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_09", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_10", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_11", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_12", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_13", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_14", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_15", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_16", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_17", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_18", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_19", "Carpet", 100, "CleanHouse", false, false, false);
			Add("Carpet_20", "Carpet", 100, "CleanHouse", false, false, false);
			// WallPaper
			Add("WallPaper_01", "WallPaper", 0, "CleanHouse", false, false, false);
			Add("WallPaper_02", "WallPaper", 0, "CleanHouse", false, false, false);
			Add("WallPaper_03", "WallPaper", 0, "CleanHouse", false, false, false);
			Add("WallPaper_04", "WallPaper", 0, "CleanHouse", false, false, false);
			Add("WallPaper_05", "WallPaper", 100, "CleanHouse", false, false, false);
			Add("WallPaper_06", "WallPaper", 100, "CleanHouse", false, false, false);
			Add("WallPaper_07", "WallPaper", 100, "CleanHouse", false, false, false);
			Add("WallPaper_08", "WallPaper", 100, "CleanHouse", false, false, false);
			// WallPaper ends at 09. That row costs 100 and stays unlocked, as every CleanHouse row
			// does.
			Add("WallPaper_09", "WallPaper", 100, "CleanHouse", false, false, false);

		}
		// Returns the live dictionary, not a copy, so a caller that adds or removes entries
		// changes what every later Tem finds.
		return msData;
	}

	/// <summary>
	/// A locked item can also be had by a reward video when canGetFree is set; costed is its price
	/// in coins (0 is free).
	/// </summary>
	protected static void Add(string key, string type, int costed, string lockType, bool isLocked, bool canGetFree, bool canMultipleChoice)
	{
		// Each row is its own object, so changing a field on one looked-up template leaves the
		// other rows unchanged.
		ScrollItemTemplate tem = new ScrollItemTemplate();
		tem.key = key;
		tem.Type = type;
		// Every row is draggable. ScrollItem only pulls an icon out of its list when
		// Template.CanDrag is set, so any item built from this table can be dragged out.
		tem.CanDrag = true;
		tem.IsPaintbrush = false;
		// The sprite name is derived from the key: "Hair_05" gives "Icon_Hair_05", and
		// "Horsetattoo_back_d_05" gives "Icon_Horsetattoo_back_d_05".
		tem.Icon = "Icon_" + key;
		// IconDrag matches Icon. ScrollItem switches to IconDrag on pull-out only when it is
		// non-empty, so a dragged icon keeps the list sprite.
		tem.IconDrag = tem.Icon;
		// Offset, Collision and CollisionIcon are empty strings for every row, never null.
		tem.Offset = string.Empty;
		tem.Collision = string.Empty;
		tem.CollisionIcon = string.Empty;
		tem.CanMultipleChoice = canMultipleChoice;
		tem.LockType = lockType;
		tem.IsLocked = isLocked;
		tem.CanGetFree = canGetFree;
		tem.Costed = costed;
		// Every row gets an empty LevelCondition.
		tem.LevelCondition = string.Empty;
		// Stored under the exact key string. A repeated key throws here, and the rows added before
		// it stay in msData.
		msData.Add(tem.key, tem);
	}

	/// <summary>
	/// Looks up the parts joined with ":"; an unknown key gives null.
	/// </summary>
	public static ScrollItemTemplate Tem(params object[] keys)
	{
		// Ensures the table is filled. The returned dictionary is not needed, since msData is read
		// directly below.
		Dic();
		// Needs at least one part: with no arguments keys[0] throws IndexOutOfRangeException, and
		// a null first part throws NullReferenceException.
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		for (int i = 1; i < keys.Length; i++)
		{
			// Parts after the first are joined with ":", so Tem("Hair", "05") looks up "Hair:05".
			// Every key in this table uses "_", so only a single-part call such as Tem("Hair_05")
			// finds a row.
			builder.Append(":").Append(keys[i].ToString());
		}
		ScrollItemTemplate tem;
		// TryGetValue turns a missing key into a null return instead of a KeyNotFoundException.
		// ScrollItem.Generate reads CanMultipleChoice from the result at once, so a key absent
		// here makes Generate throw NullReferenceException.
		if (msData.TryGetValue(builder.ToString(), out tem))
		{
			return tem;
		}
		return null;
	}
}

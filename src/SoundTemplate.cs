/*
 * Holds a fixed, in-code table of sound settings, each row keyed by a colon-joined group and item
 * such as "P003:006", and gives three static ways to read it. Dic fills the shared static
 * dictionary msData on its first call and returns it. Lis and Tem both call Dic before reading, so
 * no call order is needed before using them. Tem joins its arguments with colons and looks up one
 * exact key, returning null when it is absent. Lis turns its arguments into a colon-terminated
 * prefix and collects every row whose key falls under it. All three share the one msData instance,
 * so a change made through the dictionary Dic returns is seen by later Lis and Tem calls.
 */
using System.Collections.Generic;
using System;
using System.Text;
/// <summary>
/// Each instance is one row of the table: a lookup key plus the settings stored with it. Rows are
/// created only inside Dic here, and Dic, Lis and Tem hand out the stored instances themselves, so
/// setting a field on a returned row changes it for every later caller.
/// </summary>
public class SoundTemplate
{
    /// <summary>
    /// Dictionary key under which Dic stores the row; in every row it is a group, one colon, then
    /// an item. Dic passes it to Add at fill time, so changing this field afterwards does not move
    /// the row to a new key.
    /// </summary>
    public string key;//: Common:button
    /// <summary>
    /// Empty in many rows. Where it is set, it usually repeats the row's own key. In some P003 and
    /// P005 rows it holds the same text as Name, and in P005:002 it lists two keys separated by a
    /// comma.
    /// </summary>
    public string MutexSoundID;
    /// <summary>
    /// Every row in this table sets this to string.Empty, so a reader gets an empty string, not
    /// null, for every built-in row.
    /// </summary>
    public string MutexAndStopSoundID;
    /// <summary>
    /// Sound name for the row. Several rows join more than one name with colons, such as
    /// "pony_002:pony_003" under P005:003. Several keys also share one name, such as
    /// Particles:change003, change005 and change007.
    /// </summary>
    public string Name;//: button
    /// <summary>
    /// Rows here use 0, except P002:001, P003:002, P004:009 and P004:010, which use 3.
    /// </summary>
    public float Delay;//: 0
    /// <summary>
    /// True only for Particles:water, Particles:perfume, P003:009, P004:005 through P004:010, and
    /// P007:020. Every other row sets false, including all the BGM rows.
    /// </summary>
    public bool IsLoop;//: False
    /// <summary>
    /// Rows use 1, except Common:close, Common:popup and P006:007, which use 0.4, and P003:004 and
    /// P007:012 through P007:016, which use 0.6.
    /// </summary>
    public float Volume;//: 1
    /// <summary>
    /// Takes no arguments and sets nothing. A new instance starts with null strings, Delay and
    /// Volume at 0, and IsLoop false until Dic assigns each field.
    /// </summary>
    public SoundTemplate() 
    {

    }

    /// <summary>
    /// Shared table for all callers, filled once by Dic. It starts empty, so reading it directly
    /// before any Dic, Lis or Tem call finds no rows.
    /// </summary>
    protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
    /// <summary>
    /// Guard for the one-time fill in Dic; once it is true, Dic skips the whole block of Add calls
    /// and only returns msData.
    /// </summary>
    protected static bool msIsInit =false;

    /// <summary>
    /// Returns every row whose key lies under the prefix built from keys. For example, Lis("P003")
    /// builds "P003:" and returns P003:001 through P003:009, and Lis("P003", "006") returns only
    /// P003:006. Lis() with no arguments builds an empty prefix, which every string starts with, so
    /// it returns the whole table.
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        // Makes sure the table is filled before it is scanned; without this call, a first Lis
        // would scan an empty dictionary and return an empty list.
        Dic();
        // Starts empty and grows by one part plus a colon per argument, so the prefix ends with a
        // colon unless keys is empty.
        string key = string.Empty;
        foreach (var k in keys)
        {
            // Parts are converted with ToString, so Lis("P003", 6) builds "P003:6:", which does
            // not match the zero-padded "P003:006:". A null element throws NullReferenceException
            // here.
            key += k.ToString() + ":";
        }
        // A fresh list on each call, so callers can add or remove items without changing msData,
        // though the rows inside are the shared instances.
        List<SoundTemplate> list = new List<SoundTemplate>();
        // Scans the whole dictionary on every call rather than doing one lookup, since a prefix
        // can match many rows.
        foreach (var ss in msData)
        {
            // A colon is appended to each stored key before the test so matching works on whole
            // segments. "P003:006:" starts with both "P003:" and "P003:006:", but "P00:" matches
            // nothing. "Common:01:" does not pick up Common:012 or Common:013.
            if ((ss.Key.ToString() + ":").StartsWith(key))
            {
                list.Add(ss.Value);
            }
        }
        // When nothing matches, this is an empty list, never null.
        return list;
    }
    /// <summary>
    /// Fills msData on the first call and returns the same dictionary on every call, so the result
    /// is the live table, not a copy. Each block below creates one row, sets every field, and adds
    /// it under its key. Dictionary.Add throws ArgumentException when a key repeats, so any new row
    /// needs a key not already used here.
    /// </summary>
    public static Dictionary<string, SoundTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the first Add, so the fill below runs at most once and later
            // calls go straight to the return.
            msIsInit = true;
            // One variable is reused for every row. This works only because each block starts with
            // its own new SoundTemplate; a copied block without that line would overwrite the
            // previous row's fields and add that same object under a second key.
            SoundTemplate st = null;
            st = new SoundTemplate();
            // Common rows come first; Tem("Common", "button") builds "Common:button" and finds
            // this row.
            st.key = "Common:button";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "button";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:camera";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "camera";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:close";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "close";
            st.Delay = 0;
            st.IsLoop = false;
            // Common:close and Common:popup are the only Common rows with a Volume below 1.
            st.Volume = 0.4f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:popup";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "popup";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.4f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            // Item parts from here are zero-padded three-digit text, so lookups must pass "001" as
            // a string; Tem("Common", 1) builds "Common:1" and finds nothing.
            st.key = "Common:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_001";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "Common:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_002";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:007";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_007";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:012";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_012";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:013";
            // This row names its own key as MutexSoundID. Its Name is the same as that of
            // Common:002, which leaves MutexSoundID empty, so the two rows share a sound name but
            // differ in this setting.
            st.MutexSoundID = "Common:013";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_002";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:014";
            st.MutexSoundID = "Common:014";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_050";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:015";
            st.MutexSoundID = "Common:015";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_051";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "Common:016";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_016";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:017";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_017";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Common:018";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Common_018";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            // CG rows; Lis("CG") returns all of them, from CG:001 to CG:010.
            st.key = "CG:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_100";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_101";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_102";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "CG:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "voice_001";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "CG:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_103";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "voice_002";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:007";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_104";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:008";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "voice_003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "CG:009";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_105";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "CG:010";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // Name joins three names with colons; lookups go by key, not Name, so these colons
            // never affect Lis or Tem.
            st.Name = "princess_001:princess_005:princess_017";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // BGM rows mix a word item, Homepage, with numbered items. Lis("BGM") returns both
            // kinds because matching uses only the "BGM:" prefix.
            st.key = "BGM:Homepage";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "BGM_Homepage";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "BGM:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "BGM_001";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "BGM:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "BGM_002";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "BGM:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "BGM_003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "BGM:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "BGM_004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "Home:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // Home has a single row, so Lis("Home") and Tem("Home", "001") reach the same object,
            // once inside a list and once alone.
            st.Name = "princess_001:princess_002:princess_003:princess_004:princess_005:princess_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // Particles rows use word items rather than numbers. Most of them set MutexSoundID to
            // their own key; choice, finish, eat, end and getheart leave it empty.
            st.key = "Particles:choice";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_choice";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:makeupface02";
            st.MutexSoundID = "Particles:makeupface02";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_makeup002";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:changedress";
            st.MutexSoundID = "Particles:changedress";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change001";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // change003, change005 and change007 share the Name Particles_change003, but each
            // names only its own key in MutexSoundID.
            st.key = "Particles:change003";
            st.MutexSoundID = "Particles:change003";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:change005";
            st.MutexSoundID = "Particles:change005";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:change007";
            st.MutexSoundID = "Particles:change007";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // change006 and change009 share one Name, as do change004 and change008 below. The
            // keys are not added in numeric order, which has no effect because Lis and Tem match
            // by text.
            st.key = "Particles:change006";
            st.MutexSoundID = "Particles:change006";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:change009";
            st.MutexSoundID = "Particles:change009";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:change004";
            st.MutexSoundID = "Particles:change004";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:change008";
            st.MutexSoundID = "Particles:change008";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_change004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:horsebody";
            st.MutexSoundID = "Particles:horsebody";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_horsebody";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // Particles:tattoo reuses the Name of Particles:horsebody under its own key and
            // MutexSoundID.
            st.key = "Particles:tattoo";
            st.MutexSoundID = "Particles:tattoo";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_horsebody";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:mane";
            st.MutexSoundID = "Particles:mane";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_mane";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:head";
            st.MutexSoundID = "Particles:head";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_head";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:legs";
            st.MutexSoundID = "Particles:legs";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_legs";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:water";
            st.MutexSoundID = "Particles:water";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_water";
            st.Delay = 0;
            // Particles:water is one of only two looping Particles rows, alongside
            // Particles:perfume below.
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:dust";
            st.MutexSoundID = "Particles:dust";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_dust";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:perfume";
            st.MutexSoundID = "Particles:perfume ";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_perfume";
            st.Delay = 0;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // From here to the end of the Particles group, MutexSoundID is empty.
            st.key = "Particles:finish";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_finish";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:eat";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_eat";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:end";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_end";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "Particles:getheart";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Particles_getheart";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // P groups start here, each named P plus three digits. Lis("P00") returns none of
            // them, because its prefix "P00:" is not the start of "P001:001:", so a whole group
            // name must be given.
            st.key = "P001:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_021:princess_022:princess_023";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P001:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_010:princess_011:princess_012:princess_013:princess_014:princess_015";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P002:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // Name combines princess and pony names in one colon-joined string.
            st.Name = "princess_021:princess_022:princess_023:pony_002";
            // First row with a non-zero Delay; the same value 3 appears again in P003:002,
            // P004:009 and P004:010.
            st.Delay = 3;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P002:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_016:princess_017:princess_018:princess_019:princess_020:pony_002:pony_003:pony_004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_024";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_025";
            st.Delay = 3;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_026";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_027";
            st.Delay = 0;
            st.IsLoop = false;
            // P003:004 plays at 0.6, while the rest of P003 uses 1.
            st.Volume = 0.6f;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "pony_005";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:006";
            st.MutexSoundID = "P003_006";
            st.MutexAndStopSoundID = string.Empty;
            // Name repeats the key's text with an underscore in place of the colon, a pattern many
            // later P rows follow.
            st.Name = "P003_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:007";
            st.MutexSoundID = "P003_007";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P003_007";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P003:008";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P003_008";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P003:009";
            st.MutexSoundID = "P003_009";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P003_009";
            st.Delay = 0;
            // P003:009 is the only looping row in P003.
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_028";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_029:princess_030";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_031:princess_044:pony_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_017";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // P004:005 and P004:007 share Name P004_004, and P004:006 and P004:008 share P004_005.
            // In this group, key numbers and name numbers do not line up, so look rows up by key,
            // not by the digits in Name.
            st.Name = "P004_004";
            st.Delay = 0;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P004_005";
            st.Delay = 0;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:007";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P004_004";
            st.Delay = 0;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:008";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P004_005";
            st.Delay = 0;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P004:009";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P004_008";
            // P004:009 and P004:010 both loop, both wait with Delay 3, and both share the Name
            // P004_008.
            st.Delay = 3;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P004:010";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P004_008";
            st.Delay = 3;
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P005:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "Princess_033";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P005:002";
            // MutexSoundID here holds two keys separated by a comma, the only row that lists more
            // than one. Code that splits it must use a comma, unlike the colon used inside keys
            // and Name.
            st.MutexSoundID = "P005:002,P005:001";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_013:princess_014:princess_015:princess_018:princess_019";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P005:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "pony_002:pony_003";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P005:004";
            st.MutexSoundID = "P005_004";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P005_004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P006:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_034";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P006:002";
            st.MutexSoundID = "P006:002";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_035";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P006:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_036:princess_037:pony_007";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // P006 has no 004 row, so Tem("P006", "004") returns null even though this row uses
            // the Name P006_004.
            st.key = "P006:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P006_004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P006:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P006_005";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P006:007";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P006_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.4f;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_038";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_072";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_039";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_073";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_074";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // Name has a _1 suffix, while P007:010 below uses plain P007_006, so the two rows play
            // different names.
            st.Name = "P007_006_1";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:008";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            // P007:008 reuses the Name of P006:005. P007 has no 007 row, so Tem("P007", "007")
            // returns null.
            st.Name = "P006_004";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:009";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_005";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:010";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_006";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:011";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_007";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:012";
            // P007:012 through P007:016 each name their own key in MutexSoundID and play at 0.6.
            st.MutexSoundID = "P007:012";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_008";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.6f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:013";
            st.MutexSoundID = "P007:013";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_009";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.6f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:014";
            st.MutexSoundID = "P007:014";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_010";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.6f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:015";
            st.MutexSoundID = "P007:015";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_011";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.6f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:016";
            st.MutexSoundID = "P007:016";
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_012";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 0.6f;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:017";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_013";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:018";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_014";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:019";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_015";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P007:020";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_020";
            st.Delay = 0;
            // The only looping row in P007.
            st.IsLoop = true;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P007:021";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P007_021";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            // P008 rows; keys jump from P008:010 to P008:015, so Lis("P008") holds nothing for 011
            // to 014.
            st.key = "P008:001";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_080";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:002";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_081";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:003";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_082";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:004";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_083";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:005";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_084";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P008:006";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_085";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P008:007";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_010:princess_011:princess_012 princess_013:princess_014:princess_015:princess_016";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:008";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "princess_087";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:009";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P008_009";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);
            st = new SoundTemplate();
            st.key = "P008:010";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P008_010";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

            st = new SoundTemplate();
            st.key = "P008:015";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P008_015";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            st.key = "P008:016";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P008_016";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);


            st = new SoundTemplate();
            // Last row of the fill. A row added after it still runs inside the msIsInit block, so
            // it is in place before any Lis or Tem result.
            st.key = "P008:017";
            st.MutexSoundID = string.Empty;
            st.MutexAndStopSoundID = string.Empty;
            st.Name = "P008_017";
            st.Delay = 0;
            st.IsLoop = false;
            st.Volume = 1;
            msData.Add(st.key, st);

        }
        // Sits outside the if, so later calls return the already filled table without repeating
        // any Add.
        return msData;
    }
    /// <summary>
    /// Looks up one row by the exact key formed by joining keys with colons, returning the stored
    /// instance or null. Tem("P003", "006") and Tem("P003:006") both build "P003:006" and find the
    /// same row. Tem("P003") builds "P003" and returns null, since every key has an item part.
    /// </summary>
    public static SoundTemplate Tem( params object[] keys)
    {
        // Fills the table first, so Tem works even when it is the first of the three methods
        // called.
        Dic();
        // keys[0] is read with no length check, so Tem with no arguments throws
        // IndexOutOfRangeException, and a null first part throws NullReferenceException.
        StringBuilder sb = new StringBuilder(keys[0].ToString());

        // With one part, the key is that part's text alone, with no colon added.
        if(keys.Length>1)
        { 
            // Starts at 1 because part 0 is already in the builder from its constructor.
            for (int i =1;i< keys.Length; i++)
            {
                // Each later part is preceded by a colon, so no trailing colon appears, unlike the
                // prefix in Lis. Numbers go through ToString, so Tem("P003", 6) builds "P003:6"
                // and finds nothing.
                sb.Append(":").Append(keys[i].ToString());
            }
        }

        SoundTemplate st;
        // TryGetValue avoids the KeyNotFoundException that an indexer lookup throws for a missing
        // key.
        if (msData.TryGetValue(sb.ToString(), out st))
        {
            return st;
        }
        // Null means no row has exactly that key, so callers must check for it before using the
        // result.
        return null;
    }
}

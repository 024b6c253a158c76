/*
 * Holds one item's fields and returns groups of entries from a shared static table whose keys
 * start with given colon-joined parts.
 */
using System.Collections.Generic;

public partial class ScrollItemTemplate
{
public string key;
public string Type;
public bool CanDrag;
public bool IsPaintbrush;
public string Icon;
public string IconDrag;
public string Offset;
public string Collision;
public string CollisionIcon;
public bool CanMultipleChoice;
public string LockType;
public bool IsLocked;
public bool CanGetFree;
public int Costed;
public string LevelCondition;

protected static Dictionary<string, ScrollItemTemplate> msData;
public static List<ScrollItemTemplate> Lis(params object[] keys)
{
Dic();
// Each key is followed by ":", so keys ("A", 1) give the prefix "A:1:".
string str=string.Empty;
foreach (object k in keys)
{
str+=k.ToString()+":";
}
List<ScrollItemTemplate> rows=new List<ScrollItemTemplate>();
foreach (var kv in msData)
{
// The stored key also gets ":" appended, so ("A") matches "A" and "A:B" but not "AB"; passing no
// keys matches every entry.
if ((kv.Key.ToString()+":").StartsWith(str))
rows.Add(kv.Value);
}
return rows;
}
}

using System.Collections.Generic;
using System.Text;

/// <summary>
/// The characters that the roles build from a prefab, keyed by the role key: "1001" the princess,
/// "1002" the prince and "horse" the horse (the keys that DefaultDressupTemplate and the saved
/// dresses use too).
/// </summary>
public class RoleTemplate
{
	public string key;
	public string PrefabPathName;

	protected static Dictionary<string, RoleTemplate> msData = new Dictionary<string, RoleTemplate>();
	protected static bool msIsInit = false;

	public static Dictionary<string, RoleTemplate> Dic()
	{
		if (!msIsInit)
		{
			msIsInit = true;
			RoleTemplate tem = new RoleTemplate();
			tem.key = "1001";
			tem.PrefabPathName = "Entities/Character/Prefab/princess";
			msData.Add(tem.key, tem);

			tem = new RoleTemplate();
			tem.key = "1002";
			tem.PrefabPathName = "Entities/Character/Prefab/prince";
			msData.Add(tem.key, tem);

			tem = new RoleTemplate();
			tem.key = "horse";
			tem.PrefabPathName = "Entities/Character/Prefab/horse";
			msData.Add(tem.key, tem);
		}
		return msData;
	}

	/// <summary>
	/// Looks up the parts joined with ":"; an unknown key gives null.
	/// </summary>
	public static RoleTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder builder = new StringBuilder(keys[0].ToString());
		for (int i = 1; i < keys.Length; i++)
		{
			builder.Append(":").Append(keys[i].ToString());
		}
		RoleTemplate tem;
		if (msData.TryGetValue(builder.ToString(), out tem))
		{
			return tem;
		}
		return null;
	}
}

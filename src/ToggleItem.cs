using UnityEngine;

/// <summary>
/// Toggle项
/// </summary>
public class ToggleItem : MonoBehaviour
{
	protected GameObject mToggleObj;

	void Awake()
	{
		// The child named "toggle" is the check mark; its active state is the checked state.
		mToggleObj = WJUtils.FindGameObjectByName(gameObject, "toggle");
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// 设置是否选中
	/// </summary>
	/// <param name="isToggle">是否选中</param>
	public void SetToggle(bool isToggle)
	{
		mToggleObj.SetActive(isToggle);
	}

	/// <summary>
	/// 获取是否选中
	/// </summary>
	/// <returns><c>true</c>，选中</returns>
	/// <returns><c>false</c>，未选中</returns>
	public bool GetToggle()
	{
		// Reads activeSelf, so a checked item under an inactive parent still reports true.
		return mToggleObj.activeSelf;
	}
}

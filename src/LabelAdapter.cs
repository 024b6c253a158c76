/*
 * Fills the required UILabel with the localized text for stringKey at Start or on Reset. An empty
 * key leaves the label unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelAdapter : MonoBehaviour
{
	public string stringKey = string.Empty;

	void Awake ()
	{
	
	}
	
	void Start ()
	{
		Reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Reset()
	{
		UILabel label = gameObject.GetComponent<UILabel>();
		if (label != null && stringKey != string.Empty)
			label.text = StringsTemplate.Tem(stringKey).text;
	}

	public void Reset(string newStringKey)
	{
		stringKey = newStringKey;
		Reset ();
	}
}

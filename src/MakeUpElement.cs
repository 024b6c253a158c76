/*
 * Pairs a target object with a texture to save, either given or created blank at the size of the
 * target material's main texture.
 */
using UnityEngine;

public class MakeUpElement
{
	public GameObject target;
	public Texture2D saveTexture;
	public bool isSaved = false;

	public MakeUpElement (GameObject oj, Texture2D texture)
	{
		target = oj;
		saveTexture = texture;
		isSaved = false;
	}

	public MakeUpElement (GameObject oj)
	{
		target = oj;
		Texture texture = target.GetComponent<Renderer> ().material.GetTexture ("_MainTex");
		saveTexture = new Texture2D (texture.width, texture.height);
		isSaved = false;
	}
}

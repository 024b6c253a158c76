/*
 * While TipsEnable is true, each Update turns the tip one degree about Y and changes every child
 * sprite's alpha by 0.01, fading down to zero and back up to one in a loop.
 */
using UnityEngine;



public class P003tips : MonoBehaviour
{
	SpriteRenderer[] renders;
	Color col;


	bool mTipsEnable = true;

	public bool TipsEnable
	{
		get
		{
			return mTipsEnable;

		}
		set
		{
			mTipsEnable = value;
			gameObject.SetActive(value);
		}
	}



	bool IsBack = true;

	float spriteAlpha = 1;
	float speed = 0.01f;

	void OnEnable()
	{
		// Only the alpha is nonzero, so adding or subtracting col changes transparency and leaves
		// the sprite colours alone.
		col = new Color(0, 0, 0, speed);
		renders = GetComponentsInChildren<SpriteRenderer>();

	}




	private void Update()
	{
		if (TipsEnable)
		{
			transform.Rotate(Vector3.up);
			FadeInAndOut();
		}
	}

	private void FadeInAndOut()
	{
		if (IsBack)
		{
			spriteAlpha -= speed;

			foreach (var item in renders)
			{
				item.color -= col;

			}
			if (spriteAlpha <= 0)
			{
				IsBack = false;
			}

		}
		else
		{
			spriteAlpha += speed;

			foreach (var item in renders)
			{
				item.color += col;
			}
			if (spriteAlpha >= 1)
			{
				IsBack = true;
			}

		}

	}








}

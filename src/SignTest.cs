using UnityEngine;

public class SignTest : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Shows nothing if the player already signed in today.
		SignInManager.CreateSignInUI();
	}
}

/*
 * Destroys its own GameObject Delay seconds after a brief Invoke from Start.
 */
using UnityEngine;

public class WJAutoDestroy : MonoBehaviour
{
	public float Delay = 2;
	
	void Start () 
	{
		Invoke("DoDestroySelf", 0.01f);
	}
	
	private void DoDestroySelf()
	{
		Destroy(this.gameObject, Delay);
	}
}

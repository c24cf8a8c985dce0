/*
 * Plays the Flash audio source of this object's Player's options.
 */
using UnityEngine;

public class Gcam : MonoBehaviour
{
	public void FindPoint()
	{
		GetComponent<Player>().options.Flash.Play();
	}
}

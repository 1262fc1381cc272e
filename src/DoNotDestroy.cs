/*
 * Keeps the GameObject this component is on alive across scene loads.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour
{
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}

/*
 * Provides FlashOn and FlashOff handlers with empty bodies.
 */
using UnityEngine;

public class FlshLightS : MonoBehaviour
{
	
    void Start()
    {
        
    }

    void Update()
    {
        
    }
	
	public void FlashOn()
    {
		
	}
	
	public void FlashOff()
    {
		
	}
}

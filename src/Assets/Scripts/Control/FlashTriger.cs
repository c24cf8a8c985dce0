/*
 * When a 2D trigger collider tagged "Point" enters, calls FindPoint on the main camera's Gcam
 * component, which is fetched in Start.
 */
using UnityEngine;

public class FlashTriger : MonoBehaviour
{
	public Gcam gc;
	
	
    void Start()
    {
        gc = Camera.main.GetComponent<Gcam>();
    }

    void Update()
    {
        
    }

    void OnTriggerEnter2D (Collider2D collision)
    {
        if(collision.tag == "Point"){
            gc.FindPoint();
			Debug.Log(collision.name);
        }
    }
}

using UnityEngine;

public class loadshop : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Hides its object the first time it starts, so it begins hidden whatever its scene state.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

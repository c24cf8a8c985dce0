using UnityEngine;
using UnityEngine.SceneManagement;

public class loadscene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Kept alive through the scene load; it removes itself once scene 1 is active.
        DontDestroyOnLoad(this);
        SceneManager.LoadScene(1);
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            Destroy(this);
        }
    }
}

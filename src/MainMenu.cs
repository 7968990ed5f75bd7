using UnityEngine;

public class MainMenu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartFemale()
    {
        // Loads by build index 1, so the scene order in the build settings decides what opens.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void StartMale()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loader");
    }
}

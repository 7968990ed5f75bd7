using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Counts left mouse presses and offers a button hook that goes back to the main menu.
/// </summary>
public class Matrix : MonoBehaviour
{
    private int _check;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            _check++;
        }


    }



    public void ReturnToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}

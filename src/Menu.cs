/*
 * Main menu actions: Go loads the scene at build index 1, another button opens an external web
 * page, and Escape quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    void Start()
    {
        
    }

    public void Go()
    {
        SceneManager.LoadScene(1);
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/SampleStudioDev");
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}

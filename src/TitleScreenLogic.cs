/*
 * Public handlers that load scenes by build index 0 to 3 or quit the application; Back returns to
 * index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleScreenLogic : MonoBehaviour
{
	public void StartGame()
    {
		SceneManager.LoadScene(1);
	}

    public void QuitGame()
    {
		Application.Quit();
	}

    public void ShowControls()
    {
        SceneManager.LoadScene(2);
    }

    public void ShowCredits()
    {
        SceneManager.LoadScene(3);
    }

    public void Back()
    {
        SceneManager.LoadScene(0);
    }
}

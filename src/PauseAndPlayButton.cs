/*
 * Pausing sets Time.timeScale to 0, shows the pause menu and invokes Updater's pause event.
 * Resuming hides the menu, invokes the resume event and then restores the scale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseAndPlayButton : MonoBehaviour
{
	public GameObject PauseMenu;

	public void PauseButtonClicked()
	{
		Time.timeScale = 0.0f;
		PauseMenu.SetActive(true);
        FindObjectOfType<Updater>().BroadcastGamePaused.Invoke();
    }

	public void PlayButtonClicked()
	{
		PauseMenu.SetActive(false);
        FindObjectOfType<Updater>().BroadcastGameResumed.Invoke();
        Time.timeScale = 1.0f;
	}
}

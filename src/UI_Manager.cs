/*
 * Shows the game-over panel and raises BroadcastGameOver when Updater reports the player's death,
 * and reloads scene index 1 on retry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class UI_Manager : MonoBehaviour
{

    public UnityEvent BroadcastGameOver;
    public RectTransform GameOverPanel;
    
    /// <summary>
    /// Pairing this with OnDisable stops the static delegate from calling a disabled manager.
    /// </summary>
    void OnEnable()
    {
        Updater.BroadCastPlayerDeath += OnPlayerDeath;
    }

    private void OnDisable()
    {
        Updater.BroadCastPlayerDeath -= OnPlayerDeath;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPlayerDeath(int dummy)
    {
        GameOverPanel.gameObject.SetActive(true);
        BroadcastGameOver.Invoke();
    }

    public void OnRetryButtonClicked()
    {
        SceneManager.LoadSceneAsync(1);
    }
}

/*
 * Shows the score from Score_Calculator's SendScore and a "+N" popup that fades in and then out
 * after each Updater enemies-alive message. Each message stops any running fade. If the previous
 * popup's fade-in and fade-out had not both finished, N is added onto the last shown value;
 * otherwise N restarts at the new gain. The elapsedTime field measures time across both fades for
 * that check, and alphaValue carries the current alpha so that a restarted fade-in continues from
 * the present transparency.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Score_Manager : MonoBehaviour
{
	public Text scoreText;

    [Header("Display increase in Score")]
    public Text IncreaseInScoreText;
    public float fadeInTime;
    public float fadeOutTime;
    public float elapsedTime;
    public float alphaValue;
    int enemiesAliveCurrent, enemiesAlivePrevious;

    private void OnEnable()
    {
        Score_Calculator.SendScore += UpdateScoreText;
        Updater.SendEnemisAliveInfo += ResetIncreaseinScoreDiplayer;
    }

    private void OnDisable()
    {
        Score_Calculator.SendScore -= UpdateScoreText;
        Updater.SendEnemisAliveInfo -= ResetIncreaseinScoreDiplayer;
    }

    private void Update()
	{

	}


	public void UpdateScoreText(int score)
	{
		scoreText.text = "Score: " + score;
	}

    public IEnumerator f_IncreaseInScoreText(int noToDisplay)
    {
        IncreaseInScoreText.text = "+" + noToDisplay;
        // Started by name so StopAllCoroutines in ResetIncreaseinScoreDiplayer can halt it.
        StartCoroutine("FadeIn", IncreaseInScoreText);
        yield return null;
    }

    public void EnemiesAliveInfo(int enemies)
    {
        enemiesAlivePrevious = enemiesAliveCurrent;
        enemiesAliveCurrent = enemies + 1;
    }

    public IEnumerator FadeIn(Text text)
    {
        float elapsedTime = 0f;

        Color color = text.color;
        // Fading starts from the last alpha reached, so with alpha 0.4 and a fadeInTime of 0.5,
        // alpha is 0.7 after 0.25 seconds.
        float startAlpha = alphaValue;
        while (elapsedTime < fadeInTime)
        {
            color.a = Mathf.Lerp(startAlpha, 1, elapsedTime / fadeInTime);
            alphaValue = color.a;
            text.color = color;
            elapsedTime += Time.deltaTime;
            // The local timer drives this fade, while the field keeps adding up across both fades.
            this.elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Chained by name, so stopping all coroutines halts whichever stage is running.
        StartCoroutine("FadeOut", text);
    }

    public IEnumerator FadeOut(Text text)
    {
        float elapsedTime = 0f;

        Color color = text.color;
        while (elapsedTime < fadeOutTime)
        {
            color.a = Mathf.Lerp(1, 0, elapsedTime / fadeOutTime);
            alphaValue = color.a;
            text.color = color;
            elapsedTime += Time.deltaTime;
            this.elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }

    void ResetIncreaseinScoreDiplayer(int currentScore)
    {
        StopAllCoroutines();

        // The field is reset to 0 on every message, so this branch also runs on the first message.
        // Starting from 0, it still shows the new gain.
        if(elapsedTime < fadeInTime + fadeOutTime)
        {
            elapsedTime = 0;
            // The gain is enemies alive plus one, matching Score_Calculator. If +3 is still
            // visible and 1 enemy is alive, 3 + 2 gives +5.
            enemiesAlivePrevious += currentScore + 1;
            enemiesAliveCurrent = currentScore + 1;
            StartCoroutine("f_IncreaseInScoreText", enemiesAlivePrevious);
            Debug.Log("two");
        }
        else
        {
            elapsedTime = 0;
            // The fade had finished, so the popup restarts at this gain alone.
            enemiesAliveCurrent = currentScore + 1;
            enemiesAlivePrevious = enemiesAliveCurrent;
            StartCoroutine("f_IncreaseInScoreText", enemiesAliveCurrent);
            Debug.Log("one");
        }
    }
}

using UnityEngine;

public class Score_Calculator : MonoBehaviour
{
	public int score;
	public delegate void ScoreHandler(int score);
	public static ScoreHandler SendScore;

	// Start is called before the first frame update
	void Start()
    {
		Updater.SendEnemisAliveInfo += IncreaseScore;
	}

	void OnDestroy()
	{
		Updater.SendEnemisAliveInfo -= IncreaseScore;
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    public void IncreaseScore(int enemiesAlive)
    {
        score += (enemiesAlive + 1);
		if(SendScore != null)
        {
			SendScore(score);
        }
    }
}

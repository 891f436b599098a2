using UnityEngine;
using UnityEngine.SceneManagement;

public class Play_Button : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void LoadScene(int index)
    {
		SceneManager.LoadScene(index);
    }
}

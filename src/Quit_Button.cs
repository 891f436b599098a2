using UnityEngine;

public class Quit_Button : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void Quit()
    {
		Application.Quit();
    }
}

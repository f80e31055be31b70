/*
 * Switches scenes: R reloads main, and Win and Loose load their end scenes, each replacing the
 * current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loader : MonoBehaviour
{
    void Update()
    {
	    if (Input.GetKeyDown(KeyCode.R))
	    {
		    // Single mode unloads the current scene, which runs OnDestroy on all of its objects.
		    SceneManager.LoadScene("main", LoadSceneMode.Single);
	    }
    }

    public void Win()
    {
	    SceneManager.LoadScene("Win", LoadSceneMode.Single);
	    
    }

    public void Loose()
    {
	    SceneManager.LoadScene("Loose", LoadSceneMode.Single);
	    
    }
}

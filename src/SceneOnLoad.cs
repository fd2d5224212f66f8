/*
 * Button handlers that load scenes: by build index, the "MenuScene" scene by name, or one of ten
 * level scenes named "Level001" to "Level010".
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneOnLoad : MonoBehaviour
{
   
	/// <summary>
	/// sceneIndex must be a build index listed in the build settings.
	/// </summary>
	public void LoadByIndex (int sceneIndex){
		SceneManager.LoadScene(sceneIndex);
	}
	

	
	public void menuLevel(){
		SceneManager.LoadScene ("MenuScene");
	}
    /// <summary>
    /// Each name must match both a scene in the build settings and the "LevelNNN" key that
    /// RingController and LevelManager use for saved progress.
    /// </summary>
    public void levelOne()
    {
        SceneManager.LoadScene("Level001");
    }
    public void levelTwo()
    {
        SceneManager.LoadScene("Level002");
    }
    public void levelThree()
    {
        SceneManager.LoadScene("Level003");
    }
    public void levelFour()
    {
        SceneManager.LoadScene("Level004");
    }
    public void levelFive()
    {
        SceneManager.LoadScene("Level005");
    }
    public void levelSix()
    {
        SceneManager.LoadScene("Level006");
    }
    public void levelSeven()
    {
        SceneManager.LoadScene("Level007");
    }
    public void levelEight()
    {
        SceneManager.LoadScene("Level008");
    }
    public void levelNine()
    {
        SceneManager.LoadScene("Level009");
    }
    public void levelTen()
    {
        SceneManager.LoadScene("Level010");
    }
}

/*
 * Loads the scene at the given build index, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreenOnClick : MonoBehaviour
{
    public void LoadByIndex(int sceneIndex){
        SceneManager.LoadScene(sceneIndex);
    }
}

/*
 * Closes the running application when called, for example from a button.
 */
using UnityEngine;

public class QuitOnClick : MonoBehaviour
{
    public void Quit(){
        Application.Quit();
    }
}

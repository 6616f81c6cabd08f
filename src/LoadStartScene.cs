/*
 * When the active scene is build index 0, waits six seconds and then loads build index 1; in any
 * other scene it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
public class LoadStartScene: MonoBehaviour
{
    private IEnumerator Start()
        {
            Scene scene = SceneManager.GetActiveScene();
            if (scene.buildIndex == 0)
            {
                yield return new WaitForSeconds(6);
                SceneManager.LoadScene(1);
            }
        }
}

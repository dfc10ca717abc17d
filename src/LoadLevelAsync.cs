/*
 * Starts loading a scene by build index without blocking, through a coroutine that begins the load
 * and then yields one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelAsync : MonoBehaviour {

	public void LoadLevelAsyncFunc (int index) {
        StartCoroutine(LoadLevel(index));
    }

    private IEnumerator LoadLevel(int index)
    {
        // The returned operation is not kept, so the coroutine ends without waiting for loading to
        // finish.
        SceneManager.LoadSceneAsync(index);
        yield return null;
        
    }
}

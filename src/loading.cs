/*
 * Shows the loading scene for three seconds, then replaces it with the scene named Menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(StartMenu());
	}

    IEnumerator StartMenu()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Menu");
    }
}

/*
 * Makes a UI Text blink for as long as it runs. Start saves the Text's initial content, then a
 * coroutine alternates between an empty string and that saved text, each state lasting a random
 * 0.5 to 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiveFeedScript : MonoBehaviour {

	// Use this for initialization
	string theText;
	void Start () {
        theText = gameObject.GetComponent<Text>().text;
        StartCoroutine(animateText());
	}
	
	// Update is called once per frame
	void Update () {
      
	}

    IEnumerator animateText() 
    {
        // The loop has no exit and stops only when the object is disabled or destroyed.
        while (true)
        {
            gameObject.GetComponent<Text>().text = "";
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
            gameObject.GetComponent<Text>().text = theText;
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f));
        }
    }
}

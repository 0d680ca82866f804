/*
 * Types a tutorial string into a UI text box one character at a time; each button press plays the
 * box's animation, waits 0.8 seconds, restores opaque white, clears the text and retypes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypewriterText : MonoBehaviour
{
	public Text TypewriterDisplayText;
	public string TutorialString;
	int presses;

	void Start()
	{
        // WaitForSeconds runs on scaled time, so a timeScale of zero would stall the typing.
        Time.timeScale = 1;
	}

	IEnumerator Typing()
	{
		foreach (char letter in TutorialString.ToCharArray())
		{
			TypewriterDisplayText.text += letter;
			// Ten characters per second.
			yield return new WaitForSeconds(1.0f /10.0f);
		}
	}

	public void NextTextButtonPressed()
	{
		presses++;
		// The text still fading or typing is dropped, so two strings never type into one box.
		StopAllCoroutines ();
		StartCoroutine (FadeOutAndNextAnimation ());
	}

	IEnumerator FadeOutAndNextAnimation()
	{
		TypewriterDisplayText.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.8f);
		TypewriterDisplayText.GetComponent<Text> ().color = new Color (1, 1, 1, 1);
		TypewriterDisplayText.text = null;
		StartCoroutine (Typing ());
	}
}

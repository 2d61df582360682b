/*
 * Makes the attached Text blink by switching between its original colour and a fully transparent
 * copy of it every BlinkDuration seconds, for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextBlinking : MonoBehaviour 
{
    public float BlinkDuration;

	private Text _text;
	
	void Awake()
	{
		_text = GetComponent<Text>();
		StartCoroutine(BlinkText());
	}
	
	private IEnumerator BlinkText()
    {
		Color startingColor = _text.color;
		Color alphaColor = _text.color;
		alphaColor.a = 0;
		
        while (true)
		{
			_text.color = startingColor;
			yield return new WaitForSeconds(BlinkDuration);
			_text.color = alphaColor;
			yield return new WaitForSeconds(BlinkDuration);
        }
    }
}

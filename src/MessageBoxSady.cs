/*
 * Replaces the text of its message Text with the given string.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxSady : MonoBehaviour
{
	public Text message;

	public void UpdateMessage (string text)
	{
		message.text = text;
	}
}

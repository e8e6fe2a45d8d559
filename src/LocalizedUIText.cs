/*
 * On Awake, replaces the Text's content with the translation for the serialized key and swaps in
 * the language font when one is set.
 */
using RenvaNia;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedUIText : MonoBehaviour
{
	[SerializeField]
	string _key;

	void Awake()
	{
		Text txt = GetComponent<Text>();
		txt.text = LocalizationManager.LocalizedString(_key);

		// Without a font for the language, the Text keeps the font assigned in the editor.
		if(LocalizationManager.CurrentLanguageFont != null)
		{
			txt.font = LocalizationManager.CurrentLanguageFont;
		}
	}
}

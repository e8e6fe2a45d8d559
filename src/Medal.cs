/*
 * Shows the medal sprite for the selected type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Medal : MonoBehaviour
{
	public enum MedalTypeEnum
	{
		None = 0,
		Bronze,
		Silver,
		Gold
	}
	
	[SerializeField] private Image _medalImage;
	[SerializeField] private Sprite[] _sprites;
	private MedalTypeEnum _medalType;

	public MedalTypeEnum MedalType 
	{ 
		get 
		{
			return _medalType;
		}
		set 
		{
			if(value != MedalTypeEnum.None)
			{
				// Sprites are indexed from Bronze: Bronze uses _sprites[0], Silver [1], Gold [2];
				// None clears the image.
				_medalImage.sprite = _sprites[(int)value - 1];
			}
			else
			{
				_medalImage.sprite = null;
			}
			
			_medalType = value;
		} 
	}

	void Awake()
	{
	}
}

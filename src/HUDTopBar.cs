/*
 * Shows elapsed time in the top bar as seconds and hundredths, and hides or shows the time label
 * and its icon together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class HUDTopBar : MonoBehaviour 
{
	public Text _timeText;

	public RawImage _timeImage;
    
    private StringBuilder _stringBuilder;
    
	private float _bestTime;

	private bool _hide;

	void Awake()
	{
        _stringBuilder = new StringBuilder();
        _stringBuilder.Capacity = 15;
	}

	public float ElapsedTime
	{
		set
		{
			// Formats as ss.hh with leading zeros: 7.456 gives seconds 7 and hundredths
			// round(45.6) = 46, so the text is "07.46". The builder is cleared and reused on every
			// set.
			int seconds = Mathf.FloorToInt(value);
           
            
            _stringBuilder.Remove(0, _stringBuilder.Length);
            if (seconds < 10)
            {
                _stringBuilder.Append("0");
            }
            _stringBuilder.AppendNumber(seconds);
            _stringBuilder.Append(".");
            // The clamp stops a value like 9.996 from rounding to 100 hundredths, so it shows as
            // 09.99.
            int finerGrain = Mathf.Clamp(Mathf.RoundToInt((value - seconds) * 100), 0,99);
            if (finerGrain < 10)
            {
                _stringBuilder.Append("0");
            }
            _stringBuilder.AppendNumber(finerGrain);

            _timeText.text = _stringBuilder.ToString();
		}
	}

	public bool Hide
	{
		set
		{
			_hide = value;
			RefreshHiden();
		}
	}

	private void RefreshHiden()
	{
		_timeText.enabled = !_hide;
		_timeImage.enabled = !_hide;
	}
}

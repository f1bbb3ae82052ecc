using System;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.UI
{
	/// <summary>
	/// Progress bar.
	/// </summary>
public class ProgressBar : MonoBehaviour {
	[SerializeField] Text _txtProgress;
	[SerializeField] Image _imgMater;

	private float _progress;

	void Start () {
			_imgMater.fillAmount = 0f;
	}

		/// <summary>
		/// Sets the progress.
		/// </summary>
		/// <value>The progress.</value>
	public float Progress{
		set{
				_progress = value;
				// Only values from 0 to 1 update the bar; "P1" shows 0.256 as "25.6 %".
				if (0 <= _progress && _progress <= 1f){
				_imgMater.fillAmount = _progress;
				_txtProgress.text = _progress.ToString("P1");
				}
		}
	}
}
}

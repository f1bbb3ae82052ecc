/*
 * Small numeric badge that shows itself only for a positive count and recolours its text and
 * outline together.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using JALRERA.UI.uGUI;
using JALRERA.Utility;

namespace JALRERA.UI
{
	public class Badge : ContentChildren
	{
		[SerializeField] uGUIRichOutline _outline;
		[SerializeField] Text _txtValue;

		public void SetBadgeCount(int value = 0) {
			// Zero or negative values hide the entire badge object rather than showing an empty
			// count.
			if (value > 0) {
				gameObject.SetActive(true);
				_txtValue.text = value.Numbers();
			} else gameObject.SetActive(false);
		}

		public void SetColor(Color color) {
			_outline.effectColor = color;
			_txtValue.color = color;
		}
	}
}

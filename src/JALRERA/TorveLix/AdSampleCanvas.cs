/*
 * On Awake outside the editor, hides the GameObjects that hold this object's active child Text
 * components.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using UnityEngine.UI;
	using System.Linq;

	public class AdSampleCanvas : MonoBehaviour {
		void Awake() {
			if (Application.isEditor == false) {
				// エディタ以外では広告テキストを非アクティブにする.
				GetComponentsInChildren<Text>().ToList().ForEach((Text txt) => {
					txt.gameObject.SetActive(false);
				});
			}
		}
	}
}

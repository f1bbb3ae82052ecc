/*
 * Back button that re-enables the home camera, plays the cancel sound and leaves the current sub
 * scene. It refreshes the home tutorial only at the Quiz, Work, Maris or GameCompleted tutorial
 * steps.
 */
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;

namespace JALRERA.TorveLix
{
	[RequireComponent(typeof(Button))]
	public class SceneBackHome : MonoBehaviour
	{
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(() =>
			{
				HomeScene.HomeCameraEnabel(true);
				SoundManager.PlaySE("system_cancel");
				GameManager.EscapeNowScene();
				switch (TutorialManager.CurrentScene)
				{
				case TutorialScene.Quiz:
				case TutorialScene.Work:
				case TutorialScene.Maris:
				case TutorialScene.GameCompleted:
					HomeScene.HomeTutorialUpdate();
					break;
				default:
					break;
				}
			});
		}
	}
}

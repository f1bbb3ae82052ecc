/*
 * Button that dispatches a home-menu choice. Every click plays the OK sound and then notifies
 * OnClickMenu. Most types load the sub scene named after the enum value, and Quiz also turns off
 * the home camera first. Item, Miyashiro, ShareSNS and MovieAD load nothing, leaving their
 * handling to the listener.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using JALRERA.UI;

namespace JALRERA.TorveLix
{
	[RequireComponent(typeof(Button))]
	public class HomeMenu : ContentChildren
	{
		public Action<Type> OnClickMenu;
		public Type menu;
		public enum Type
		{
			ShareSNS,
			MovieAD,
			Story,
			Friends,
			Gacha,
			Home,
			Option,
			Quiz,		// クイズ
			Shop,
			Item,
			Work,
			Miyashiro
		}
		public static HomeMenu FindHomeMemu(Type type)
		{
			// Returns the first loaded HomeMenu whose menu matches, or null if there is none.
			return FindObjectsOfType<HomeMenu>().ToList().Find(menu => menu.menu == type);
		}
		private void Start()
		{
			GetComponent<Button>().onClick.AddListener(() =>
			{
				switch (menu)
				{
					case Type.Quiz:
						HomeScene.HomeCameraEnabel(false);
						SoundManager.PlaySE("system_ok");
						// The enum name doubles as the scene name, so renaming a member changes
						// which scene is loaded.
						GameManager.LoadSubScene(menu.ToString("G"));
						break;
					case Type.Item:
					case Type.Miyashiro:
					case Type.ShareSNS:
					case Type.MovieAD:
						SoundManager.PlaySE("system_ok");
						break;
					default:
						SoundManager.PlaySE("system_ok");
						GameManager.LoadSubScene(menu.ToString("G"));
						break;
				}
				OnClickMenu?.Invoke(menu);
			});
		}
	}
}

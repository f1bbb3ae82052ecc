using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.Utility;
using GameServer;
using Object = UnityEngine.Object;

// Engine and game statics live for the whole process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts the game the way the start program does, on a fresh world.</summary>
	public static class World
	{
		/// <summary>Resets the engine and the game's and stand-ins' statics, then loads the boot
		/// scene on the data folder (a new empty one unless given).</summary>
		public static string Boot(string dataFolder = null, string serverUrl = null)
		{
			dataFolder = dataFolder ?? NewFolder();
			Player.Reset();
			ResetStatics();
			AndroidInAppPurchaseManager.Reset();
			Player.Seed(1);
			Example.Scenes.Start(dataFolder);
			AppData.ServerURL = serverUrl ?? Server.Url;
			return dataFolder;
		}

		/// <summary>The game's server stand-in with its own files, for boots that give no other.</summary>
		static readonly LocalServer Server = new LocalServer();

		static string NewFolder() { return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")); }

		/// <summary>The server stand-in, its information page and promoted-app list saying to show nothing.</summary>
		public static LocalServer QuietServer()
		{
			return new LocalServer()
				.Add("/json/info.json", "{\"show_splash\":\"0\",\"close\":\"1\",\"review\":\"0\",\"url\":\"https://game.example/info\"}")
				.Add("/json/pr_app.json", "{\"is_show\":\"0\"}");
		}

		/// <summary>Boots a player who has finished the tutorial and already had today's
		/// information, tips and login bonus, and runs until Home has started.</summary>
		public static string BootAfterTutorial(string serverUrl, Action<BCSaveData> prepare = null)
		{
			var folder = NewFolder();
			Player.Reset();
			Application.persistentDataPath = folder;
			var save = new BCSaveData();
			save.ChangeName("TorveLix");
			save.LastLogin = DateTime.Now;
			prepare?.Invoke(save);
			save.Save();
			PlayerPrefs.SetString("Key_TutorialScene", TutorialScene.Completed.ToString());
			PlayerPrefs.SetInt("SpecialTutorial" + TutorialScene.LoginBonus, 1);
			SystemManager.SetInformation(true);
			JALRERA.UI.Tip.CanShow = true;
			JALRERA.UI.TextAD.CanShow = true;
			Boot(folder, serverUrl);
			Assert.True(Player.RunUntil(() => HomeScene.Instance != null && SceneName.ActiveNow == SceneName.Home, 10f));
			Player.Run(1f);
			return folder;
		}

		/// <summary>Boots and runs until Home has loaded and started.</summary>
		public static string BootToHome(string dataFolder = null)
		{
			dataFolder = Boot(dataFolder);
			Assert.True(Player.RunUntil(Typing(() => HomeScene.Instance != null && SceneName.ActiveNow == SceneName.Home), 10f));
			Player.Run(1f);
			return dataFolder;
		}

		/// <summary>The condition, checked after an empty name is typed into the input field on
		/// screen, if any (the prologue asks for the player's name).</summary>
		public static Func<bool> Typing(Func<bool> condition) { return () => { Player.Type(""); return condition(); }; }

		static Dictionary<FieldInfo, (object value, object[] items)> initial;

		/// <summary>Records the statics before any test runs.</summary>
		[ModuleInitializer]
		internal static void RecordStatics()
		{
			initial = new Dictionary<FieldInfo, (object, object[])>();
			foreach (var type in new[] { typeof(GameManager).Assembly, typeof(Player).Assembly }.SelectMany(a => a.GetTypes()))
			{
				if (type.ContainsGenericParameters || type.Name.StartsWith("<") || (type.Namespace ?? "").StartsWith("UnityEngine")) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral) continue;
					var v = f.GetValue(null);
					var items = v is IDictionary d ? d.Keys.Cast<object>().Select(k => (object)new DictionaryEntry(k, d[k])).ToArray() : v is IEnumerable e && !(v is string) ? e.Cast<object>().ToArray() : null;
					initial[f] = (v, items);
				}
			}
		}

		/// <summary>Sets every static field of the game's and the stand-ins' own types (the engine's
		/// excepted, which Player.Reset clears) back to its value before the first test, and
		/// collections back to their first contents.</summary>
		static void ResetStatics()
		{
			foreach (var pair in initial)
			{
				var f = pair.Key;
				if (!f.IsInitOnly) f.SetValue(null, pair.Value.value);
				var v = pair.Value.value;
				if (pair.Value.items == null || v is Array) continue;
				v.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(v, null);
				foreach (var item in pair.Value.items)
				{
					if (v is IDictionary d) { var e = (DictionaryEntry)item; d[e.Key] = e.Value; }
					else v.GetType().GetMethod("Add")?.Invoke(v, new[] { item });
				}
			}
		}

		/// <summary>The one active T in the loaded scenes.</summary>
		public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

		public static T Get<T>(object target, string field) { return Example.Build.Get<T>(target, field); }

		/// <summary>Taps the object as the player would, once input is on (not during a scene
		/// transition), then lets a frame pass.</summary>
		public static void Tap(Component c) { Tap(c.gameObject); }
		public static void Tap(GameObject go)
		{
			Assert.True(Player.RunUntil(() => EventSystem.current == null || EventSystem.current.enabled, 5f));
			Player.Tap(go);
			Player.Step();
		}

		/// <summary>Waits for the episode's end menu in the scenario scene, closes it and waits for Home.</summary>
		public static void CloseEpisode()
		{
			Assert.True(Player.RunUntil(() => GameObject.Find("Menu/btnClose") != null, 15f));
			Tap(GameObject.Find("Menu/btnClose"));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home && HomeScene.Instance != null, 10f));
		}

		/// <summary>True while a dialog is up (false before the boot scene has loaded).</summary>
		public static bool DialogShown() { return Find<UIManager>() != null && UIManager.IsDialogShown; }

		/// <summary>The topmost dialog's title.</summary>
		public static string DialogText() { return Get<Text>(UIManager.LastDialog(), "txtTitle").text; }

		/// <summary>Taps the topmost dialog's yes/OK button and waits until it has gone.</summary>
		public static void DialogYes()
		{
			var d = UIManager.LastDialog();
			Tap(Get<Button>(d, "btnYes"));
			Assert.True(Player.RunUntil(() => d == null, 5f));
		}

		public static void NoExceptions() { Assert.Empty(Player.Exceptions); }
	}
}

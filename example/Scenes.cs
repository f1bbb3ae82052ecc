// The scenes the start needs, filled when the engine loads them: the boot scene with the
// persistent managers, the scenario scene and Home.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using JALRERA.Utility;
using static Example.Build;

namespace Example
{
	public static class Scenes
	{
		/// <summary>Scene builders by scene name; tests add the scenes that only other jobs need.</summary>
		public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
		{
			{ SceneName.DontDestroyOnLoad, Boot },
			{ SceneName.TorveLixTalk, Talk },
			{ SceneName.Home, Home },
		};

		/// <summary>Resets the engine, points the data folder, registers the prefabs and loads the
		/// boot scene, as the engine does when the app starts.</summary>
		public static void Start(string dataFolder)
		{
			Player.Reset();
			Application.persistentDataPath = dataFolder;
			Prefabs.Register();
			SceneManager.sceneLoaded += (scene, mode) =>
			{
				Console.WriteLine("Scene loaded: " + scene.name + " (" + mode + ")");
				if (Builders.TryGetValue(scene.name, out var build)) build();
			};
			SceneManager.LoadScene(SceneName.DontDestroyOnLoad);
		}

		/// <summary>The boot scene: the persistent managers under one root, and InitalizeScene.</summary>
		public static void Boot()
		{
			var root = Root("GameManager");
			root.AddComponent<GameManager>();
			Child<TutorialManager>(root.transform);
			Child<AssetsManager>(root.transform);
			Child<PurchaseManager>(root.transform);
			Child<IGAWorksManager>(root.transform);
			Child<SoundManager>(root.transform);
			UIManager(root.transform);
			// Last, as the script execution order has it: its Start raises InitHandler, which
			// starts the game once the other managers have started.
			Fill(Child<SystemManager>(root.transform));
			root.SetActive(true);

			var init = Root("InitalizeScene");
			init.AddComponent<InitalizeScene>();
			init.SetActive(true);
		}

		static void UIManager(Transform parent)
		{
			var ui = Child<UIManager>(parent);
			Set(ui, "_dialogPrefab", Prefabs.Dialog().gameObject);
			Set(ui, "_dialogKeyValueTextPrefab", Prefabs.KeyValueText("DialogKeyValueText"));
			Set(ui, "_dialogStarKeyValueTextPrefab", Prefabs.KeyValueText("DialogStarKeyValueText"));
			Set(ui, "_webViewPanelPrefab", Prefabs.WebViewPanel());
			Set(ui, "_loginBonusPanelPrefab", Prefabs.LoginBonusPanel());
			Set(ui, "_tipsPanelPrefab", Prefabs.TipsPanel());
			Set(ui, "_textADPanelPrefab", Prefabs.TextADPanel());
			Fill(ui, ("_emTransitions", 1));

			var panelTutorial = Get<GameObject>(ui, "_panelTutorial");
			var imageTutorial = Get<Image>(ui, "_imageTutorial");
			imageTutorial.transform.SetParent(panelTutorial.transform, false);
			Click(imageTutorial, ui.OnClickCloseTutorialIllust);
			panelTutorial.SetActive(false);

			var transitionParent = Get<RectTransform>(ui, "_transitionParent");
			foreach (var t in Get<List<EMTransition>>(ui, "_emTransitions"))
			{
				t.transform.SetParent(transitionParent, false);
				t.onTransitionStart.AddListener(ui.OnTransitionStart);
				t.onTransitionComplete.AddListener(ui.OnTransitionComplete);
			}
			var blackFade = Get<Image>(ui, "_blackFadePanel");
			blackFade.transform.SetParent(transitionParent, false);
			blackFade.gameObject.SetActive(false);

			var messagePanel = Get<GameObject>(ui, "_messagePanel");
			var messageBox = Get<MessageBox>(ui, "_messageBox");
			messageBox.transform.SetParent(messagePanel.transform, false);
			var arrow = Get<Button>(messageBox, "_btnNextArrow");
			arrow.gameObject.AddComponent<Image>();
			Click(arrow, messageBox.OnClickNext);
			messagePanel.SetActive(false);

			Get<RectTransform>(ui, "_pickupPanel").gameObject.SetActive(false);
			Get<RectTransform>(ui, "_imgHandArrow").gameObject.SetActive(false);
		}

		static void Talk()
		{
			var engine = Root("AdvEngine").AddComponent<Utage.AdvEngine>();
			// The scenario's parameter sheet: the name the player types in (UtageInputField).
			engine.Param.Declare("player_name", "");

			var menu = Root("Menu");
			var view = Root("MainGame").AddComponent<TorveLixTalkScene>();
			Set(view, "_menu", menu);
			Fill(view, ("_menuContens", 3));
			var contents = Get<List<GameObject>>(view, "_menuContens");
			UnityEngine.Events.UnityAction[] actions = { view.OnClickBeforeStory, view.OnClickRepeat, view.OnClickForwardStory };
			for (int i = 0; i < contents.Count; i++)
			{
				contents[i].transform.SetParent(menu.transform, false);
				Click(contents[i], actions[i]);
			}
			Click(Child<Button>(menu.transform, "btnClose"), view.OnClickClose);
			Click(Get<Button>(view, "_btnEscape"), view.OnClickExit);

			var input = Root("UtageInputField").AddComponent<UtageInputField>();
			input.engine = engine;
			input.ParentObject = Node("InputPanel", input.transform);
			input.inputFiled = Get<InputField>(view, "_inputFiled");
			input.inputFiled.transform.SetParent(input.ParentObject.transform, false);

			foreach (var go in new Component[] { engine, view, input }) go.gameObject.SetActive(true);
			menu.SetActive(true);
		}

		static void Home()
		{
			var root = Root("Home");
			var menus = new Dictionary<HomeMenu.Type, HomeMenu>();
			var footer = Node("Footer", root.transform);
			foreach (HomeMenu.Type type in Enum.GetValues(typeof(HomeMenu.Type)))
			{
				var menu = Child<HomeMenu>(footer.transform, "Menu" + type);
				menu.menu = type;
				menus[type] = menu;
			}

			var scene = root.AddComponent<HomeScene>();
			Set(scene, "_btnMovieAD", menus[HomeMenu.Type.MovieAD].GetComponent<Button>());
			Set(scene, "_btnShare", menus[HomeMenu.Type.ShareSNS].GetComponent<Button>());
			Set(scene, "_txtWork", Child<Text>(menus[HomeMenu.Type.Miyashiro].transform, "txtWork"));
			Set(scene, "_badgeWorks", Fill(Child<Badge>(menus[HomeMenu.Type.Work].transform)));
			Set(scene, "_badgeFriends", Fill(Child<Badge>(menus[HomeMenu.Type.Friends].transform)));
			Set(scene, "_sqAppPrefab", Resources.Load<SQApps>("prefabs/SQApps"));
			Fill(scene);

			var helper = Get<HelpItemContentsPanel>(scene, "_helpItemContents");
			Click(Get<Button>(helper, "_btnUse"), helper.OnClickUse);
			Click(Get<Button>(helper, "_btnToShop"), helper.OnClickToShop);
			Click(Child<Button>(helper.transform, "btnClose"), helper.OnClickClose);
			helper.gameObject.SetActive(false);

			var header = Get<HomeHeader>(scene, "_homeHeader");
			foreach (var hidden in new[] { "_levelUpAnimationParent", "_kiraAnimation", "_txtLevelUpMessage" })
				Build.Object(Get<object>(header, hidden)).SetActive(false);
			foreach (var hidden in new[] { "_spineCameraOver", "_marisAnimationParent", "_marisHelpAnimation", "_workingsAnimation" })
				Build.Object(Get<object>(scene, hidden)).SetActive(false);
			Get<Camera>(scene, "_spineCamera").transform.position = new Vector3(0, 0, -10);
			var yui = Get<AnimationSDYUI>(scene, "_animationYUI");
			yui.transform.position = new Vector3(0, -2, 0);
			Child<BoxCollider2D>(root.transform, "Floor").size = new Vector2(6, 10);

			var homeFooter = Child<HomeFooter>(footer.transform);
			Set(homeFooter, "_menuStudy", menus[HomeMenu.Type.Quiz]);
			Set(homeFooter, "_menuWorks", menus[HomeMenu.Type.Work]);
			Set(homeFooter, "_menuGacha", menus[HomeMenu.Type.Gacha]);
			Set(homeFooter, "_menuFriends", menus[HomeMenu.Type.Friends]);
			Fill(homeFooter);

			var areas = Node("Areas", root.transform);
			for (int i = 0; i < 8; i++)
			{
				var area = Child<ObjectAreaItem>(areas.transform, "Area" + i);
				Set(area, "_index", i);
				area.transform.localPosition = new Vector3(-350 + i * 100, (i % 2) * 200 - 300, 0);
			}
			Node("DustBox", root.transform).transform.localPosition = new Vector3(450, -800, 0);

			var bubble = Child<BubbleEffect>(root.transform);
			bubble.gameObject.AddComponent<Image>();
			Fill(bubble);
			Click(bubble, bubble.OnClickBubble);
			Child<Text>(Child<AdSampleCanvas>(root.transform).transform, "txtAD");

			root.SetActive(true);
		}
	}
}

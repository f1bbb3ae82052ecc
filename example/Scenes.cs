// The scenes the game loads, filled when the engine loads them: the boot scene with the
// persistent managers, the scenario scene, Home and the scenes its menus open.
using System;
using System.Collections.Generic;
using Spine.Unity;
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
	/// <summary>
	/// Builds each scene's objects in code when the engine reports that the scene has loaded.
	/// Builders maps a scene name to its builder. Start hooks SceneManager.sceneLoaded so that
	/// every load runs the builder for that name, then loads the boot scene. Most builders create a
	/// root, add the scene component, fill its fields, wire each button to a handler, hide the
	/// panels that start closed and activate the root last.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Scene builders by scene name.</summary>
		public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
		{
			{ SceneName.DontDestroyOnLoad, Boot },
			{ SceneName.TorveLixTalk, Talk },
			{ SceneName.Home, Home },
			{ SceneName.Quiz, Quiz },
			{ "Work", Work },
			{ "Friends", Friends },
			{ SceneName.Gacha, Gacha },
			{ SceneName.Shop, Shop },
			{ "Option", Option },
			{ "Story", Story },
		};

		/// <summary>Resets the engine, points the data folder, registers the prefabs and loads the
		/// boot scene, as the engine does when the app starts.</summary>
		public static void Start(string dataFolder)
		{
			Player.Reset();
			// The data folder is set and the prefabs are registered before any scene loads,
			// because Home and Option load "prefabs/SQApps" from what Register put in place.
			Application.persistentDataPath = dataFolder;
			Prefabs.Register();
			// The handler is attached before LoadScene, so the boot scene's own load is caught as
			// well.
			SceneManager.sceneLoaded += (scene, mode) =>
			{
				Console.WriteLine("Scene loaded: " + scene.name + " (" + mode + ")");
				// A scene with no entry in Builders is only logged; nothing is built for it.
				if (Builders.TryGetValue(scene.name, out var build)) build();
			};
			SceneManager.LoadScene(SceneName.DontDestroyOnLoad);
		}

		/// <summary>The boot scene: the persistent managers under one root (the asset bundles' among
		/// them, as the shipped game has it), and InitalizeScene.</summary>
		public static void Boot()
		{
			var root = Root("GameManager");
			root.AddComponent<GameManager>();
			Child<TutorialManager>(root.transform);
			Child<AssetsManager>(root.transform);
			Child<PurchaseManager>(root.transform);
			Child<IGAWorksManager>(root.transform);
			Child<SoundManager>(root.transform);
			Child<AssetBundles.AssetBundleManager>(root.transform);
			// Builds the UI manager and its dialog and panel prefabs under the same root, before
			// SystemManager is added.
			UIManager(root.transform);
			// Last, as the script execution order has it: its Start raises InitHandler, which
			// starts the game once the other managers have started.
			Fill(Child<SystemManager>(root.transform));
			// The products the billing plugin's settings name: the game's dia packs.
			foreach (var dia in Google2u.Dias.Instance.Rows)
				AndroidInAppPurchaseManager.Client.AddProduct(dia._Identifier, string.Format("ダイヤ {0}個", dia._Count), dia._Description, dia._Price, "¥" + dia._Price.ToString("N0"), "JPY");
			// The root is activated only after every manager under it is in place and wired.
			root.SetActive(true);

			// InitalizeScene gets its own root, which is created and activated after the managers'
			// root.
			var init = Root("InitalizeScene");
			init.AddComponent<InitalizeScene>();
			init.SetActive(true);
		}

		/// <summary>
		/// Sets the UI manager's prefab fields from the builders in Prefabs, then fills the rest
		/// and arranges its panels: tutorial, transitions, black fade, message box and pickup. Each
		/// panel that starts closed is hidden at the end of its step, after its children have been
		/// parented under it.
		/// </summary>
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
			// The tutorial image sits inside the tutorial panel and closes the illustration when
			// clicked. The panel itself starts hidden.
			imageTutorial.transform.SetParent(panelTutorial.transform, false);
			Click(imageTutorial, ui.OnClickCloseTutorialIllust);
			panelTutorial.SetActive(false);

			var transitionParent = Get<RectTransform>(ui, "_transitionParent");
			foreach (var t in Get<List<EMTransition>>(ui, "_emTransitions"))
			{
				// Every transition is parented under _transitionParent and reports its start and
				// its completion to the UI manager.
				t.transform.SetParent(transitionParent, false);
				t.onTransitionStart.AddListener(ui.OnTransitionStart);
				t.onTransitionComplete.AddListener(ui.OnTransitionComplete);
			}
			var blackFade = Get<Image>(ui, "_blackFadePanel");
			// The black fade shares the transition parent and starts hidden.
			blackFade.transform.SetParent(transitionParent, false);
			blackFade.gameObject.SetActive(false);

			var messagePanel = Get<GameObject>(ui, "_messagePanel");
			var messageBox = Get<MessageBox>(ui, "_messageBox");
			messageBox.transform.SetParent(messagePanel.transform, false);
			var arrow = Get<Button>(messageBox, "_btnNextArrow");
			// The arrow gets an Image before it is wired, the same step the Quiz scene takes for
			// its own message box arrow.
			arrow.gameObject.AddComponent<Image>();
			Click(arrow, messageBox.OnClickNext);
			messagePanel.SetActive(false);

			Get<RectTransform>(ui, "_pickupPanel").gameObject.SetActive(false);
			Get<RectTransform>(ui, "_imgHandArrow").gameObject.SetActive(false);
		}

		static void Talk()
		{
			var engine = Root("AdvEngine").AddComponent<Utage.AdvEngine>();
			// The scenario's parameter sheet: the name the player types in (UtageInputField), which
			// the prologue's page asks for.
			engine.Param.Declare("player_name", "");
			engine.DeclarePage(null, "InputField", "UtageInputField");

			var menu = Root("Menu");
			var view = Root("MainGame").AddComponent<TorveLixTalkScene>();
			Set(view, "_menu", menu);
			Fill(view, ("_menuContens", 3));
			var contents = Get<List<GameObject>>(view, "_menuContens");
			// The three actions line up with _menuContens by index: item 0 goes back a story, item
			// 1 repeats and item 2 goes forward. If the list held more than three items,
			// actions[i] would run out of range.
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
			// The engine reference is set first. The input field taken from the talk view's
			// _inputFiled is then moved into a new InputPanel node, which the UtageInputField
			// holds as ParentObject.
			input.ParentObject = Node("InputPanel", input.transform);
			input.inputFiled = Get<InputField>(view, "_inputFiled");
			input.inputFiled.transform.SetParent(input.ParentObject.transform, false);

			// The engine, view and input are activated through their components' GameObjects; the
			// menu root is activated separately.
			foreach (var component in new Component[] { engine, view, input }) component.gameObject.SetActive(true);
			menu.SetActive(true);
		}

		static void Home()
		{
			var root = Root("Home");
			var menus = new Dictionary<HomeMenu.Type, HomeMenu>();
			var footer = Node("Footer", root.transform);
			// One HomeMenu is made for each enum value, named after it, so Work gives "MenuWork".
			// Each is stored by type, so the lookups below find every type they ask for.
			foreach (HomeMenu.Type type in Enum.GetValues(typeof(HomeMenu.Type)))
			{
				var menu = Child<HomeMenu>(footer.transform, "Menu" + type);
				menu.menu = type;
				menus[type] = menu;
			}

			var scene = root.AddComponent<HomeScene>();
			// The home scene's buttons, work text and badges are taken from the footer menus
			// before Fill runs on the scene.
			Set(scene, "_btnMovieAD", menus[HomeMenu.Type.MovieAD].GetComponent<Button>());
			Set(scene, "_btnShare", menus[HomeMenu.Type.ShareSNS].GetComponent<Button>());
			Set(scene, "_txtWork", Child<Text>(menus[HomeMenu.Type.Miyashiro].transform, "txtWork"));
			Set(scene, "_badgeWorks", Fill(Child<Badge>(menus[HomeMenu.Type.Work].transform)));
			Set(scene, "_badgeFriends", Fill(Child<Badge>(menus[HomeMenu.Type.Friends].transform)));
			// Loads the prefab that Prefabs.Register put under this path, so Register must already
			// have run.
			Set(scene, "_sqAppPrefab", Resources.Load<SQApps>("prefabs/SQApps"));
			Fill(scene);

			var helper = Get<HelpItemContentsPanel>(scene, "_helpItemContents");
			Click(Get<Button>(helper, "_btnUse"), helper.OnClickUse);
			Click(Get<Button>(helper, "_btnToShop"), helper.OnClickToShop);
			Click(Child<Button>(helper.transform, "btnClose"), helper.OnClickClose);
			helper.gameObject.SetActive(false);

			var header = Get<HomeHeader>(scene, "_homeHeader");
			foreach (var hidden in new[] { "_levelUpAnimationParent", "_kiraAnimation", "_txtLevelUpMessage" })
				GameObjectOf(Get<object>(header, hidden)).SetActive(false);
			foreach (var hidden in new[] { "_spineCameraOver", "_marisAnimationParent", "_marisHelpAnimation", "_workingsAnimation" })
				GameObjectOf(Get<object>(scene, hidden)).SetActive(false);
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
			// Places eight areas in two rows. The x position starts at -350 and steps by 100, and
			// y alternates with parity. So area 0 is at (-350, -300), area 1 is at (-250, -100)
			// and area 7 is at (350, -100).
			for (int i = 0; i < 8; i++)
			{
				var area = Child<ObjectAreaItem>(areas.transform, "Area" + i);
				Set(area, "_index", i);
				area.transform.localPosition = new Vector3(-350 + i * 100, (i % 2) * 200 - 300, 0);
			}
			Node("DustBox", root.transform).transform.localPosition = new Vector3(450, -800, 0);

			var bubble = Child<BubbleEffect>(root.transform);
			// The bubble gets an Image and its fields before its click is wired.
			bubble.gameObject.AddComponent<Image>();
			Fill(bubble);
			Click(bubble, bubble.OnClickBubble);
			Child<Text>(Child<AdSampleCanvas>(root.transform).transform, "txtAD");

			root.SetActive(true);
		}

		static void Quiz()
		{
			var root = Root("Quiz");
			// The counts go to Fill with their field names. The four hint items are matched to
			// hint types by index further down.
			var s = Fill(root.AddComponent<QuizScene>(), ("_resultAnimators", 3), ("_quizHintItems", 4), ("_helpContents", 2), ("_helpTabToggles", 2));
			Under(s, "_panelQuizList", "_quizSections");
			// The next-quiz text is placed in a new Next node inside the quiz list panel.
			Get<Text>(s, "_txtNextQuizConditions").transform.SetParent(Node("Next", Get<GameObject>(s, "_panelQuizList").transform).transform, false);
			// All of these sit inside the question panel, so deactivating or activating that panel
			// does the same to them.
			Under(s, "_panelQuizQuestion", "_quizSelections", "_messageBoxQuiz", "_btnSurrender", "_btnHintItem", "_btnTelephoneItem", "_panelQuizHintItems", "_panelQuizResult", "_panelQuizHint", "_panelQuizHintEmpty");
			var box = Get<MessageBox>(s, "_messageBoxQuiz");
			Click(Get<Button>(box, "_btnNextArrow").gameObject.AddComponent<Image>(), box.OnClickNext);
			Click(Get<Text>(s, "_txtStamina"), s.OnClickStaminaRecovery);
			Click(Get<Button>(s, "_btnSurrender"), s.OnClickSurrender);
			Click(Get<Button>(s, "_btnHintItem"), s.OnClickHints);
			Click(Get<Button>(s, "_btnTelephoneItem"), s.ShowTelephoneItem);
			Click(Child<Button>(root.transform, "btnHelp"), s.OnClickHelpShow);
			Node("btnBack", root.transform, typeof(SceneBackHome));
			var hints = Get<List<QuizHintItem>>(s, "_quizHintItems");
			for (int i = 0; i < hints.Count; i++)
			{
				// The hint type comes from the list position: item 0 gets QuizHintType 0, and so
				// on. The list order must therefore follow the enum's values.
				Set(hints[i], "_type", (QuizHintType)i);
				hints[i].transform.SetParent(Get<TweenAnimeObject>(s, "_panelQuizHintItems").transform, false);
				Click(hints[i], hints[i].OnClickHint);
			}
			Share(Get<ShareItems>(s, "_shareAudience"));
			// The foreach variable is a new one on each iteration, so each listener passes its own
			// toggle rather than the last one.
			foreach (var t in Get<List<Toggle>>(s, "_helpTabToggles")) t.onValueChanged.AddListener(on => s.OnClickToggles(t));
			PanelButton(s, "_panelQuizResult", "btnClose", s.OnClickCloseResult);
			PanelButton(s, "_panelQuizHint", "btnClose", s.OnClickHintClose);
			PanelButton(s, "_panelQuizHintEmpty", "btnClose", s.OnClickHintItemEmptyClose);
			PanelButton(s, "_panelQuizHintEmpty", "btnShop", s.OnClickHintItemEmptyToShop);
			PanelButton(s, "_panelQuizHelp", "btnClose", s.OnClickHelpClose);
			PanelButton(s, "_staminaRecoverContents", "btnClose", s.OnClickRecoveryClose);
			PanelButton(s, "_staminaRecoverContents", "btnMovie", s.OnClickRecoveryMovieAd);
			PanelButton(s, "_panelTutorialHint", "btnClose", s.OnClickCloseTutorialPresent);
			// Both lead through the same handler: it uses an item, or opens the shop without one.
			Click(Get<Button>(s, "_btnStaminaRecoverItemUse"), s.OnClickRecoveryItemUse);
			Click(Get<Button>(s, "_btnStaminaRecoverItemToShop"), s.OnClickRecoveryItemUse);
			// Each panel that starts closed is hidden only after its buttons have been created
			// under it.
			foreach (var hidden in new[] { "_panelQuizHintItems", "_panelQuizResult", "_panelQuizHint", "_panelQuizHintEmpty", "_panelQuizHelp", "_staminaRecoverContents", "_panelTutorialHint", "_animationParent" })
				GameObjectOf(Get<object>(s, hidden)).SetActive(false);
			root.SetActive(true);
		}

		/// <summary>
		/// Moves each named field's GameObject under the parent field's GameObject. Passing false
		/// keeps their local position, rotation and scale rather than their world ones.
		/// </summary>
		static void Under(QuizScene s, string parent, params string[] fields)
		{
			foreach (var f in fields) GameObjectOf(Get<object>(s, f)).transform.SetParent(GameObjectOf(Get<object>(s, parent)).transform, false);
		}

		/// <summary>
		/// Makes a child Button with the given name inside the panel field's GameObject and wires
		/// it to the handler.
		/// </summary>
		static void PanelButton(QuizScene s, string panel, string name, UnityEngine.Events.UnityAction handler)
		{
			Click(Child<Button>(GameObjectOf(Get<object>(s, panel)).transform, name), handler);
		}

		/// <summary>The share buttons' inspector wiring.</summary>
		internal static void Share(ShareItems share)
		{
			Click(Get<Button>(share, "btnTwitter"), share.OnClickShareTwitter);
			Click(Get<Button>(share, "btnFacebook"), share.OnClickShareFacebook);
			Click(Get<Button>(share, "btnLINE"), share.OnClickShareLine);
		}

		/// <summary>A list scene: its popup holds the detail fields and a close button; a back button.</summary>
		static T ListScene<T>(T scene, params string[] details) where T : BaseListPopupContentsScene
		{
			Fill(scene, ("_imgBackgrounds", 3), ("_helpTabToggles", 3));
			var popup = Get<TweenAnimeObject>(scene, "_popupContens");
			foreach (var f in details) GameObjectOf(Get<object>(scene, f)).transform.SetParent(popup.transform, false);
			Click(Child<Button>(popup.transform, "btnClose"), scene.OnClickCloseContents);
			popup.gameObject.SetActive(false);
			Child<SceneBackHome>(scene.transform);
			return scene;
		}

		static void Work()
		{
			// Work uses only the shared list layout, with the work's name, tap count, points and
			// image as the popup's details.
			ListScene(Root("Work").AddComponent<WorkScene>(), "_txtWorksName", "_txtWorksTapCount", "_txtWorksPoints", "_imgWork").gameObject.SetActive(true);
		}

		static void Friends()
		{
			var scene = ListScene(Root("Friends").AddComponent<FriendScene>(), "_txtName_Sex", "_txtAnimalType", "_txtWeeklyValue", "_imgCharacter", "_imgCharaShadow");
			// Friends also adds toggle listeners and moves the background images into the popup,
			// which Work does not do.
			foreach (var t in Get<List<Toggle>>(scene, "_helpTabToggles")) t.onValueChanged.AddListener(on => scene.OnClickToggles(t));
			foreach (var image in Get<List<Image>>(scene, "_imgBackgrounds")) image.transform.SetParent(Get<TweenAnimeObject>(scene, "_popupContens").transform, false);
			scene.gameObject.SetActive(true);
		}

		static void Gacha()
		{
			var scene = Fill(Root("Gacha").AddComponent<GachaScene>());
			var panel = Get<GameObject>(scene, "_gachaPanel");
			// The gacha panel is wired to close, receives the effect and result sprite as
			// children, and then starts hidden.
			Click(panel, scene.OnClickGachaClose);
			Get<SkeletonAnimation>(scene, "_gachaEffect").transform.SetParent(panel.transform, false);
			Get<SpriteRenderer>(scene, "_gachaResult").transform.SetParent(panel.transform, false);
			panel.SetActive(false);
			Click(Get<GameObject>(scene, "_objectMaris"), scene.OnClickGacha);
			var popup = Get<TweenAnimeObject>(scene, "_popupContens");
			// The popup gets a shop button and a close button and starts hidden.
			Click(Child<Button>(popup.transform, "btnShop"), scene.OnClickToShop);
			Click(Child<Button>(popup.transform, "btnClose"), scene.OnClickCloseContents);
			popup.gameObject.SetActive(false);
			Child<SceneBackHome>(scene.transform);
			scene.gameObject.SetActive(true);
		}

		/// <summary>The Shop scene: the dia count, the item/dia tabs, the list and a back button.</summary>
		static void Shop()
		{
			var root = Root("Shop");
			var scene = Fill(root.AddComponent<ShopScene>(), ("_toggles", 2));
			// Each tab toggle calls ChangeToggle with itself; because the foreach variable is
			// fresh on each iteration, every listener keeps its own toggle.
			foreach (var t in Get<List<Toggle>>(scene, "_toggles"))
				t.onValueChanged.AddListener(on => scene.ChangeToggle(t));
			// The popup field is read as object because only its GameObject is needed to hide it.
			GameObjectOf(Get<object>(scene, "_popupContens")).SetActive(false);
			Child<SceneBackHome>(root.transform);
			root.SetActive(true);
		}

		/// <summary>The options scene: a button per handler, named after it; the switch labels sit
		/// on their buttons; a back button.</summary>
		static void Option()
		{
			var root = Root("Option");
			var scene = root.AddComponent<OptionScene>();
			// The apps prefab comes from the resource that Prefabs.Register set up, and it is set
			// before Fill runs.
			Set(scene, "AppsItemPrefab", Resources.Load<SQApps>("prefabs/SQApps"));
			Fill(scene);
			UnityEngine.Events.UnityAction[] handlers = { scene.OnClickSEChange, scene.OnClickBGMChange, scene.OnClickTwitter, scene.OnClickNotice,
				scene.OnClickHowToUse, scene.OnClickContuctUs, scene.OnClickSQWeb, scene.OnClickSinarioWriter, scene.OnClickNazoQ,
				scene.OnClickBannerLineStore, scene.OnClickBannerSQLineStore, scene.OnClickBannerSQAppStore };
			// Each button node is named after its handler's method, so scene.OnClickSEChange gives
			// a node named OnClickSEChange. The two Find calls below depend on these names: if a
			// handler is renamed, Find returns null and the label is moved to the scene root
			// instead.
			foreach (var h in handlers) Click(Node(h.Method.Name, root.transform), h);
			Get<Text>(scene, "_txtButtonSE").transform.SetParent(root.transform.Find("OnClickSEChange"), false);
			Get<Text>(scene, "_txtButtonBGM").transform.SetParent(root.transform.Find("OnClickBGMChange"), false);
			Share(Get<ShareItems>(scene, "_shareItems"));
			Child<SceneBackHome>(root.transform);
			root.SetActive(true);
		}

		/// <summary>The Story scene: the prologue and epilogue cells beside the list; a back button.</summary>
		static void Story()
		{
			var scene = Fill(Root("Story").AddComponent<StoryScene>());
			// The prologue and epilogue cells are scene fields rather than list items, so their
			// buttons are wired here, just as the Story cell prefab's button is.
			foreach (var f in new[] { "_prologueItemCell", "_epilogueItemCell" })
			{
				var c = Get<StoryItemCell>(scene, f);
				Click(Get<Button>(c, "_btnStory"), c.OnClick);
			}
			Child<SceneBackHome>(scene.transform);
			scene.gameObject.SetActive(true);
		}
	}
}

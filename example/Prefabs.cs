// The game's prefabs, built as the editor saved them, with their inspector wiring.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.TorveLix;
using static Example.Build;

namespace Example
{
	public static class Prefabs
	{
		/// <summary>Registers the prefabs the game loads by name from "prefabs", and the sounds it
		/// loads from "sounds" (blank clips: the sound files are not here).</summary>
		public static void Register()
		{
			// Reads every public field of SoundCode with GetValue(null), which works only for
			// static fields. It registers a new empty AudioClip under "sounds/" followed by that
			// field's value, so each sound code has a clip to load.
			foreach (var f in typeof(SoundCode).GetFields()) Resources.Register("sounds/" + f.GetValue(null), new AudioClip());
			Prefab(DustItem());
			Prefab(WorkBaloonItem());
			// SQApps returns the component, so its GameObject is what gets registered. Home and
			// Option later load it back through Resources.Load with "prefabs/SQApps".
			Prefab(SQApps().gameObject);
			Prefab(QuizSectionItem());
			Prefab(QuizSelectionItem());
			// Cell names the root after the component type, so this prefab is named WorkItemCell.
			// The lambda picks the handler from the new cell only after the cell exists.
			Prefab(Cell<WorkItemCell>("_btnWork", c => c.OnClick));
			Prefab(Cell<FriendItemCell>("_btnFriend", c => c.OnClick));
			// Both shop prefabs carry a ShopItemCell and differ only in their root name.
			Prefab(ShopCell("ShopItemCell"));
			Prefab(ShopCell("ShopDiaCell"));
			Prefab(Cell<StoryItemCell>("_btnStory", c => c.OnClick));
		}

		public static DefaultDialog Dialog()
		{
			var d = Fill(Root("DefaultDialog").AddComponent<DefaultDialog>());
			var yesNo = Get<GameObject>(d, "YesNoButton").transform;
			// Each button is moved under the YesNoButton container. Its label is found by
			// replacing the "btn" prefix: "btnYes".Substring(3) is "Yes", which gives "txtYes".
			// Both buttons close the dialog through Dismiss.
			foreach (var b in new[] { "btnYes", "btnNo" })
			{
				var button = Get<Button>(d, b);
				button.transform.SetParent(yesNo, false);
				Get<Text>(d, "txt" + b.Substring(3)).transform.SetParent(button.transform, false);
				Click(button, d.Dismiss);
			}
			var events = Get<Button>(d, "btnEvents");
			Child<Text>(events.transform);
			Click(events, d.Dismiss);
			Scenes.Share(Get<ShareItems>(d, "shareItems"));
			// These fields are of different types, so each is read as object and turned into its
			// GameObject before it is hidden.
			foreach (var hidden in new[] { "progressBar", "characterContents", "shareItems", "btnEvents", "rtKeyValuesParent" })
				GameObjectOf(Get<object>(d, hidden)).SetActive(false);
			Player.MakePrefab(d.gameObject);
			return d;
		}

		public static GameObject KeyValueText(string name)
		{
			var root = Root(name);
			Fill(root.AddComponent<DialogKeyValueText>());
			Player.MakePrefab(root);
			return root;
		}

		public static GameObject LoginBonusPanel()
		{
			var panel = Fill(Root("LoginBonusPanel").AddComponent<LoginBonusPanel>(), ("listBonusRows", 7));
			Click(Get<Button>(panel, "btnClose"), panel.OnClickClose).enabled = false;
			Player.MakePrefab(panel.gameObject);
			return panel.gameObject;
		}

		public static GameObject TipsPanel()
		{
			var panel = Fill(Root("TipsPanel").AddComponent<TipsPanel>());
			Click(Get<Image>(panel, "_imgCheckbox"), panel.OnClickCheckBox);
			Click(Child<Button>(panel.transform, "btnClose"), panel.OnClickClose);
			Player.MakePrefab(panel.gameObject);
			return panel.gameObject;
		}

		public static GameObject TextADPanel()
		{
			var panel = Fill(Root("TextADPanel").AddComponent<TextADPanel>());
			Click(Get<Image>(panel, "_imgCheckbox"), panel.OnClickCheckBox);
			Click(Get<Text>(panel, "_txtValue"), panel.OnClickShowAD);
			Click(Child<Button>(panel.transform, "btnClose"), panel.OnClickClose);
			Player.MakePrefab(panel.gameObject);
			return panel.gameObject;
		}

		public static GameObject WebViewPanel()
		{
			var root = Root("WebViewPanel");
			// The UniWebView component goes on the same root before WebViewPanel is added and
			// filled.
			root.AddComponent<UniWebView>();
			var panel = Fill(root.AddComponent<WebViewPanel>());
			Click(Get<Button>(panel, "_btnClose"), panel.OnClickWebClose);
			Player.MakePrefab(root);
			return root;
		}

		public static SQApps SQApps()
		{
			var app = Fill(Root("SQApps").AddComponent<SQApps>());
			Click(app, app.OnClickURL);
			return app;
		}

		static GameObject QuizSectionItem()
		{
			var section = Fill(Root("QuizSectionItem").AddComponent<QuizSectionItem>(), ("_quizLevelItems", 2), ("_clearStars", 3), ("_spriteStars", 2));
			foreach (var level in Get<List<QuizLevelItem>>(section, "_quizLevelItems"))
			{
				// The level's button is on the level object itself (the tutorial points at it).
				UnityEngine.Object.Destroy(Get<Button>(level, "_btnQuiz").gameObject);
				// The field is reset to what Click returns for the level component itself, so no
				// field still points at the destroyed button object.
				Set(level, "_btnQuiz", Click(level, level.OnClickQuiz));
			}
			return section.gameObject;
		}

		static GameObject QuizSelectionItem()
		{
			var answer = Fill(Root("QuizSelectionItem").AddComponent<QuizSelectionItem>());
			// The answer text is placed under _animateContents, the object that takes the click,
			// before that object is wired.
			Get<Text>(answer, "_txtSelectoin").transform.SetParent(Get<GameObject>(answer, "_animateContents").transform, false);
			Click(Get<GameObject>(answer, "_animateContents"), answer.OnClickSelection);
			return answer.gameObject;
		}

		/// <summary>A list cell named after its component, whose button calls its handler.</summary>
		static GameObject Cell<T>(string button, Func<T, UnityEngine.Events.UnityAction> onClick) where T : Component
		{
			var cell = Fill(Root(typeof(T).Name).AddComponent<T>());
			Click(Get<Button>(cell, button), onClick(cell));
			return cell.gameObject;
		}

		static GameObject ShopCell(string name)
		{
			var cell = Fill(Root(name).AddComponent<ShopItemCell>());
			Click(Get<Button>(cell, "_btnBuy"), cell.OnClick);
			Child<Text>(cell.transform, "txtDia");
			return cell.gameObject;
		}

		static GameObject DustItem()
		{
			var dust = Fill(Root("DustItem").AddComponent<DustItem>(), ("_dusts", 3));
			Click(dust, dust.OnClickDust);
			return dust.gameObject;
		}

		static GameObject WorkBaloonItem()
		{
			var root = Root("WorkBaloonItem");
			// The renderer is added first, with one material on the built-in Sprites/Default
			// shader. That order lets the GetComponent lookup below find it when the item's field
			// is set.
			root.AddComponent<ParticleSystemRenderer>().materials = new[] { new Material(Shader.Find("Sprites/Default")) };
			var item = root.AddComponent<WorkBaloonItem>();
			Set(item, "_particleSystemRenderer", root.GetComponent<ParticleSystemRenderer>());
			Fill(item, ("_imgBaloons", 3), ("_rankBaloon1", 5), ("_rankBaloon2", 5), ("_rankBaloon3", 5));
			// Only the work text gets the rich outline component.
			Get<Text>(item, "_txtWork").gameObject.AddComponent<JALRERA.UI.uGUI.uGUIRichOutline>();
			Click(item, item.OnClickWorkBaloon);
			return root;
		}
	}
}

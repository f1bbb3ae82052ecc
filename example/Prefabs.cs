// The game's prefabs, built as the editor saved them, with their inspector wiring.
using UnityEngine;
using UnityEngine.UI;
using JALRERA.UI;
using JALRERA.TorveLix;
using static Example.Build;

namespace Example
{
	public static class Prefabs
	{
		/// <summary>Registers the prefabs the game loads by name from "prefabs".</summary>
		public static void Register()
		{
			Prefab(DustItem());
			Prefab(WorkBaloonItem());
			Prefab(SQApps().gameObject);
		}

		public static DefaultDialog Dialog()
		{
			var d = Fill(Root("DefaultDialog").AddComponent<DefaultDialog>());
			var yesNo = Get<GameObject>(d, "YesNoButton").transform;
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
			var share = Get<ShareItems>(d, "shareItems");
			Click(Get<Button>(share, "btnTwitter"), share.OnClickShareTwitter);
			Click(Get<Button>(share, "btnFacebook"), share.OnClickShareFacebook);
			Click(Get<Button>(share, "btnLINE"), share.OnClickShareLine);
			foreach (var hidden in new[] { "progressBar", "characterContents", "shareItems", "btnEvents", "rtKeyValuesParent" })
				Object(Get<object>(d, hidden)).SetActive(false);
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

		static GameObject DustItem()
		{
			var dust = Fill(Root("DustItem").AddComponent<DustItem>(), ("_dusts", 3));
			Click(dust, dust.OnClickDust);
			return dust.gameObject;
		}

		static GameObject WorkBaloonItem()
		{
			var root = Root("WorkBaloonItem");
			root.AddComponent<ParticleSystemRenderer>().materials = new[] { new Material(Shader.Find("Sprites/Default")) };
			var item = root.AddComponent<WorkBaloonItem>();
			Set(item, "_particleSystemRenderer", root.GetComponent<ParticleSystemRenderer>());
			Fill(item, ("_imgBaloons", 3), ("_rankBaloon1", 5), ("_rankBaloon2", 5), ("_rankBaloon3", 5));
			Get<Text>(item, "_txtWork").gameObject.AddComponent<JALRERA.UI.uGUI.uGUIRichOutline>();
			Click(item, item.OnClickWorkBaloon);
			return root;
		}
	}
}

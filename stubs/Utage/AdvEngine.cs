// Stand-in for the Utage visual-novel engine (AdvEngine and its parameters) in the game's build.
// The scenario files are content that is not here: a started scenario ends at once, and its
// parameters are the ones the host declares. So are its SendMessage pages: a scenario with one
// sends OnDoCommand to the page's target object when it starts, then OnWait every frame while the
// command's IsWait stays true (the scenario is paused meanwhile); while fast-forwarding, each
// OnWait follows an OnAgingInput that asks the receiver to end the command early.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
	/// <summary>The scenario's parameters; only the ones the scenario defines can be set.</summary>
	public class AdvParamManager
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>Host: defines a parameter with its starting value, as a row of the scenario's
		/// parameter sheet does (not a Utage API).</summary>
		public void Declare(string name, object value)
		{
			values[name] = value;
		}

		/// <summary>Stores the value when the scenario defines the parameter.</summary>
		public bool TrySetParameter(string name, object value)
		{
			if (name == null || !values.ContainsKey(name)) return false;
			values[name] = value;
			return true;
		}

		public bool TryGetParameter(string name, out object value)
		{
			value = null;
			return name != null && values.TryGetValue(name, out value);
		}

		/// <summary>The parameter's value, or null when the scenario does not define it.</summary>
		public object GetParameter(string name)
		{
			object value;
			return TryGetParameter(name, out value) ? value : null;
		}
	}

	/// <summary>A SendMessage command of a scenario page, as the receiving object sees it.</summary>
	public class AdvCommandSendMessage
	{
		public AdvCommandSendMessage(string name)
		{
			Name = name;
		}

		/// <summary>The command name the page gives (e.g. "InputField").</summary>
		public string Name { get; private set; }

		/// <summary>Set by the receiver's OnWait: true keeps the scenario paused on this command.</summary>
		public bool IsWait { get; set; }
	}

	public class AdvEngine : MonoBehaviour
	{
		readonly AdvParamManager param = new AdvParamManager();
		readonly Dictionary<string, (string command, string target)> pages = new Dictionary<string, (string, string)>();
		bool scenarioStarted;
		AdvCommandSendMessage command;
		GameObject commandTarget;

		public AdvParamManager Param { get { return param; } }

		/// <summary>Nothing is loaded: the scenario content is not here.</summary>
		public bool IsLoading { get { return false; } }

		/// <summary>A started scenario is over when no command holds it.</summary>
		public bool IsEndScenario { get { return scenarioStarted && command == null; } }

		/// <summary>The label the last scenario was started at (null for the start of the game).</summary>
		public string StartedLabel { get; private set; }

		/// <summary>When true, commands are fast-forwarded: they get OnAgingInput before each OnWait.</summary>
		public bool IsFastForward { get; set; }

		/// <summary>Starts the scenario from the beginning of the game.</summary>
		public void StartGame()
		{
			StartScenario(null);
		}

		/// <summary>Starts the scenario at the label.</summary>
		public void JumpScenario(string label)
		{
			StartScenario(label);
		}

		/// <summary>Host: gives the scenario at the label (null for the start of the game) a page
		/// that sends the command to the object of that name, as a row of the scenario sheet does
		/// (not a Utage API).</summary>
		public void DeclarePage(string label, string command, string target)
		{
			pages[label ?? ""] = (command, target);
		}

		void StartScenario(string label)
		{
			StartedLabel = label;
			scenarioStarted = true;
			if (pages.TryGetValue(label ?? "", out var page))
				RunSendMessageCommand(page.command, GameObject.Find(page.target));
			else
				Debug.Log("AdvEngine: scenario " + (label ?? "(start)") + " has no pages here and ends");
		}

		/// <summary>Ends the scenario now, dropping a command it was paused on.</summary>
		public void EndScenario()
		{
			scenarioStarted = true;
			FinishCommand();
		}

		/// <summary>
		/// Runs a SendMessage command of a scenario page against the target object, as the engine
		/// does when a page reaches one. The command holds the scenario until its OnWait leaves
		/// IsWait false (checked every frame).
		/// </summary>
		void RunSendMessageCommand(string name, GameObject target)
		{
			FinishCommand();
			command = new AdvCommandSendMessage(name);
			commandTarget = target;
			Send("OnDoCommand");
		}

		void Update()
		{
			if (command == null) return;
			if (IsFastForward) Send("OnAgingInput");
			command.IsWait = false;
			Send("OnWait");
			if (command != null && !command.IsWait) FinishCommand();
		}

		void Send(string message)
		{
			if (command != null && commandTarget != null)
				commandTarget.SendMessage(message, command, SendMessageOptions.DontRequireReceiver);
		}

		void FinishCommand()
		{
			command = null;
			commandTarget = null;
		}
	}
}

using UnityEngine;

public class UtageInputField : MonoBehaviour
{
	public Utage.AdvEngine engine;

	public GameObject ParentObject;
	public UnityEngine.UI.InputField inputFiled;
	// ポーズ中かどうか取得する
	// Get paused
	bool _isWait = false;

	
	void Awake()
	{

		// The other handlers use ParentObject without a null check.
		if (ParentObject != null)
		{
			ParentObject.gameObject.SetActive(false);
		}
	}

	//ユーザー独自の処理で拡張の高いコマンドを実行する
	//Execute highly flexible commands using original processing of the user
	void OnDoCommand(Utage.AdvCommandSendMessage command)
	{
		// Utage calls this method, OnWait and OnAgingInput by name, so they must keep these names.
		switch (command.Name)
		{
			case "InputField":	//カスタムコマンド「InputField」を実行 / Execute custom command "InputField"
				InputFileld(command);
				break;
			default:
				Debug.Log("Unknown Message:" + command.Name);
				break;
		}
	}

	void OnWait(Utage.AdvCommandSendMessage command)
	{
		switch (command.Name)
		{
			case "InputField":	// カスタムコマンド「InputField」は、StartしてもEndするまでがポーズ中 You can use cancel of skip during the command is paused
				// The scenario stays paused while _isWait is true, which lasts until editing ends.
				command.IsWait = _isWait;
				break;
			default:
				command.IsWait = false;	// 他の操作ならスキップするかキャンセルが行なえる You can use cancel of skip

				break;
		}
	}

	void OnAgingInput(Utage.AdvCommandSendMessage command)
	{
		switch (command.Name)
		{
			case "InputField":	// カスタムコマンド「InputField」は、早送り中にコマンドを実行したはそのコマンドをすぐに終了 Finish if fast-forward is done and command is complete

				ParentObject.gameObject.SetActive(false);
				_isWait = false;
				break;
			default:
				
				break;
		}
	}

	//初回起動
	//Startup on a first time
	void InputFileld(Utage.AdvCommandSendMessage command)
	{
		_isWait = true;

		ParentObject.gameObject.SetActive(true);
		// Clearing the old listener first stops repeated commands from stacking handlers and
		// setting the parameter more than once.
		this.inputFiled.onEndEdit.RemoveAllListeners();
		this.inputFiled.onEndEdit.AddListener((text) =>
		{
			// エディット終了 End edit
			this.OnEndEditInputFiled("player_name", text);
		});	
	}

	// 入力
	// Input
	void OnEndEditInputFiled(string paramName, string text)
	{
		Debug.Log(paramName + " : "+ text);
		// パラメータ「player_name」に名前をセットする Set the name to the parameter "player_name"
		if (!engine.Param.TrySetParameter(paramName, text))
		{
			//失敗することは無いと思うが、目印として入れておく
			//It seems that's not giving you a mistake, but put it as a landmark
			Debug.LogError(paramName + "is not found");
		}
		//終了 finish

		ParentObject.gameObject.SetActive(false);
		// Clearing this lets OnWait release the scenario. It happens even when TrySetParameter
		// fails.
		_isWait = false;
	}
}

/*
 * Runs a scenario in the Utage engine and, when it ends, either sends the player home or shows a
 * menu for moving between scenarios. Start opens the label of GameManager.ScenarioLevelsRow when
 * save data is registered; otherwise it opens the engine's start game and marks the run as the
 * prologue. Update shows a loading indicator while the engine loads and calls Close once the
 * scenario ends. The menu handlers move that shared row one ID back or forward and start again,
 * and IsStoryExist decides which directions the menu offers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Utage;
using Google2u;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.Utility;

public class TorveLixTalkScene : UtageUguiMainGame 
{
	[SerializeField]
	Button _btnEscape;

	[SerializeField]
	InputField _inputFiled;

	[SerializeField]
	GameObject _menu;

	[SerializeField]
	List<GameObject> _menuContens;

	/// <summary>
	/// Set only in Start when no save data is registered; it makes Close reset and save the data,
	/// reset the login, then go home instead of showing the menu.
	/// </summary>
	bool _isPrologue;

	void Start()
	{
		// Without a SystemManager the DontDestroyOnLoad scene is loaded additively, and the rest
		// of setup is skipped for this run of Start.
		if(GameObject.FindObjectOfType<SystemManager>() == null)
		{
			SceneManager.LoadScene(SceneName.DontDestroyOnLoad, LoadSceneMode.Additive);
			return;
		}

		_menu.SetActive(false);
		SystemManager.ShowHeaderAD(false);
		title.gameObject.SetActive(false);

		if(GameManager.IsSaveDataRegister)
		{
			StartScenario();

			if(Debug.isDebugBuild)
			{
				_btnEscape.gameObject.SetActive(true);
			}
			else
			{
				// Outside debug builds the escape button appears only in playback mode.
				_btnEscape.gameObject.SetActive(GameManager.IsScenarioPlayBackMode);
			}
		}
		else
		{
			_btnEscape.gameObject.SetActive(Debug.isDebugBuild);
			_isPrologue = true;
			OpenStartGame();
		}

		_btnEscape.transform.localScale = Vector3.one;
	}

	void Update()
	{
		if (!this.isInit)
			return;

		if(SystemUi.GetInstance())
		{
			if(Engine.IsLoading)
			{
				SystemUi.GetInstance().StartIndicator(this);
			}
			else
			{
				SystemUi.GetInstance().StopIndicator(this);
			}
		}

		if(Engine.IsEndScenario)
		{
			Close();
		}
	}

	public override void Close()
	{
		base.Close();

		if(_isPrologue)
		{
			GameManager.SaveData.Reset();
			GameManager.SaveData.Save();
			GameManager.SaveData.LoginReset();
			GameManager.LoadHomeScene();
		}
		else if(!GameManager.IsScenarioPlayBackMode)
		{
			// A non-playback session goes straight home when no scenario row is set; otherwise
			// the navigation menu opens for that row.
			if(GameManager.ScenarioLevelsRow == null)
			{
				GameManager.LoadHomeScene();
			}
			else
			{
				_menuContens.ForEach(
					delegate(GameObject obj) 
					{ 
						obj.transform.localScale = Vector3.one;
					}
				);
				_menu.SetActive(true);
				// Entry 0 shows only when an earlier scenario can be reached, and entry 2 only
				// when a later one can.
				_menuContens[0].SetActive(IsStoryExist());
				_menuContens[2].SetActive(IsStoryExist(isForward: true));
			}
		}
		else
		{
			_menuContens.ForEach(
				delegate(GameObject obj) 
				{ 
					obj.transform.localScale = Vector3.one;
				}
			);
			_menu.SetActive(true);
			_menuContens[0].SetActive(IsStoryExist());
			_menuContens[2].SetActive(IsStoryExist(isForward: true));
		}
	}

	/// <summary>
	/// シナリオがあるかどうか.
	/// </summary>
	/// <returns><c>true</c>, if story exsit was ised, <c>false</c> otherwise.</returns>
	/// <param name="isForward">If set to <c>true</c> forward.</param>
	bool IsStoryExist(bool isForward = false)
	{
		// Treats ID 1 as the first story and the row count as the last. Example with 5 rows and
		// saved ScenarioLevel 3: at ID 1, backward is false and forward true; at ID 3, forward is
		// false because it equals the saved level; at ID 5, only backward is true.
		var first = 1;
		var last = ScenarioLevels.Instance.Rows.Count;

		if(GameManager.ScenarioLevelsRow._ScenariolID == first)
		{
			if(!isForward)
			{
				// 前の話は無い
				return false;
			}
			else if(GameManager.ScenarioLevelsRow._ScenariolID == GameManager.SaveData.ScenarioLevel)
			{
				// 今より後の話は読めない
				return false;
			}
		}
		else if(GameManager.ScenarioLevelsRow._ScenariolID == last)
		{
			if(isForward)
			{
				// 次の話は無い
				return false;
			}
		}
		else
		{
			if(isForward)
			{
				// 今より後の話は読めない
				if(GameManager.ScenarioLevelsRow._ScenariolID == GameManager.SaveData.ScenarioLevel)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// 前の話を見ようとした時.
	/// </summary>
	public void OnClickBeforeStory()
	{
		SoundManager.PlaySE("system_ok");
		_menu.SetActive(false);

		// Find gives null when no row has the lower ID, and StartScenario then starts nothing.
		GameManager.ScenarioLevelsRow = ScenarioLevels.Instance.Rows.Find(row => { return row._ScenariolID == GameManager.ScenarioLevelsRow._ScenariolID - 1; });

		StartScenario();
	}

	/// <summary>
	/// 今のレベルを見ようとした時.
	/// </summary>
	public void OnClickRepeat()
	{
		SoundManager.PlaySE("system_ok");
		_menu.SetActive(false);

		StartScenario();
	}

	/// <summary>
	/// 後の話を見ようとした時.
	/// </summary>
	public void OnClickForwardStory()
	{
		SoundManager.PlaySE("system_ok");
		_menu.SetActive(false);
		
		GameManager.ScenarioLevelsRow = ScenarioLevels.Instance.Rows.Find(row => { return row._ScenariolID == GameManager.ScenarioLevelsRow._ScenariolID + 1; });
		
		StartScenario();
	}

	/// <summary>
	/// 戻るを押した時.
	/// </summary>
	public void OnClickClose()
	{
		SoundManager.PlaySE("system_cancel");
		GameManager.LoadHomeScene();
	}

	/// <summary>
	/// 強制シナリオ終了ボタンを押した時.
	/// </summary>
	public void OnClickExit()
	{
		// Ending the scenario lets Update see IsEndScenario and call Close.
		Engine.EndScenario();
	}

	/// <summary>
	/// シナリオを開始する.
	/// </summary>
	void StartScenario()
	{
		if(GameManager.ScenarioLevelsRow != null)
		{
			OpenStartLabel(GameManager.ScenarioLevelsRow._Label);
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message box.
/// </summary>
public class MessageBox : MonoBehaviour
{

	[SerializeField] Text _txtCharacterName;
	[SerializeField] Text _txtMessage;
	[SerializeField] Button _btnNextArrow;
	[SerializeField] RawImage _imgNavigater;

	List<TutorialsRow> tutorialData = new List<TutorialsRow>();
	int _tutorialIndex = 0;
	bool _onSkip = false;

	string _messageText;
	Action _messageFinished;
	Action _messageTextStart;
	Action _messageTextEnd;

	private const string NavigaterName = "お父さん";

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// Loops the arrow alpha between 1 and 0 every second for the object's whole life.
		iTween.ValueTo(_btnNextArrow.gameObject,iTween.Hash(
			"from",1f,
			"to",0f,
			"islocal",true,
			"time",1f, 
			"onupdate","ArrowAnimation",
			"onupdatetarget",gameObject,
			"looptype",iTween.LoopType.pingPong
		));
	}

	/// <summary>
	/// Show the specified messageFinished, messageTextStart and messageTextEnd.
	/// </summary>
	/// <param name="messageFinished">Message finished.</param>
	/// <param name="messageTextStart">Message text start.</param>
	/// <param name="messageTextEnd">Message text end.</param>
	private void Show(Action messageFinished = null,Action messageTextStart = null,Action messageTextEnd = null){
		
		// Each Show restarts from the first tutorial line and replaces all callbacks.
		_tutorialIndex = 0;
		_messageFinished = messageFinished;
		_messageTextStart = messageTextStart;
		_messageTextEnd = messageTextEnd;

		_btnNextArrow.gameObject.SetActive(false);
		_txtMessage.text = string.Empty;

		if (_imgNavigater != null){
			_imgNavigater.color = Color.white;
		}

		StartCoroutine(StartMessage());
	}

	/// <summary>
	/// Show the specified message, messageFinished, messageTextStart and messageTextEnd.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="messageFinished">Message finished.</param>
	/// <param name="messageTextStart">Message text start.</param>
	/// <param name="messageTextEnd">Message text end.</param>
	public void Show(string message,Action messageFinished = null,Action messageTextStart = null,Action messageTextEnd = null, bool isBoy = true)
	{
		// A null list marks single-message mode, which Message and OnClickNext branch on.
		tutorialData = null;

		if (_txtCharacterName != null){
			_txtCharacterName.text = NavigaterName;
		}
		_messageText = message;
		Show(messageFinished,messageTextStart,messageTextEnd);
	}
	/// <summary>
	/// Show the specified startTutorial, messageFinished, messageTextStart and messageTextEnd.
	/// </summary>
	/// <param name="startTutorial">Start tutorial.</param>
	/// <param name="messageFinished">Message finished.</param>
	/// <param name="messageTextStart">Message text start.</param>
	/// <param name="messageTextEnd">Message text end.</param>
	public void Show(TutorialsRow startTutorial,Action messageFinished, Action messageTextStart = null,Action messageTextEnd = null)
	{
		// Loads every tutorial row with the same scene as the given row, so the sequence always
		// begins at the scene's first row, not at startTutorial.
		tutorialData = Tutorials.Instance.Rows.FindAll(t=>{ return t._Scene == startTutorial._Scene;});

		Show(messageFinished,messageTextStart,messageTextEnd);
	}
						
	/// <summary>
	/// Arrows the animation.
	/// </summary>
	/// <param name="value">Value.</param>
	void ArrowAnimation(float value)
	{
		Color c = _btnNextArrow.GetComponent<Image>().color;
		c.a = value;
		_btnNextArrow.GetComponent<Image>().color = c;
	}

	/// <summary>
	/// Starts the message.
	/// </summary>
	/// <returns>The message.</returns>
	IEnumerator StartMessage()
	{
		// The arrow is shown one frame later, after Show hid it.
		JALRERA.Manager.SystemManager.CallWaitForOneFrame(()=>{ 
			_btnNextArrow.gameObject.SetActive(true);
		});
		yield return Message();
	}

	/// <summary>
	/// Message this instance.
	/// </summary>
	IEnumerator Message()
	{
		_txtMessage.text = string.Empty;

		if (tutorialData != null && _tutorialIndex < tutorialData.Count){
			_messageText = tutorialData[_tutorialIndex]._Text;
			if (_txtCharacterName != null && _imgNavigater != null){

				// The navigator image stays white for the navigator's own lines and is greyed when
				// another character speaks.
				bool isNavigater = tutorialData[_tutorialIndex]._Name == NavigaterName;
				_imgNavigater.color = isNavigater ? Color.white : Color.gray;
			}
		}

		if (_messageTextStart != null){
			_messageTextStart();
		}

		_onSkip = false;

		int messageIndex = 0;
		// Types one character every 0.1 s; a press sets _onSkip and the full text is then shown at
		// once.
		while (_txtMessage.text != _messageText && !_onSkip){
			JALRERA.Manager.SoundManager.PlaySE("text_key_type");
			if (messageIndex < _messageText.Length){ 
				_txtMessage.text += _messageText[messageIndex];
				messageIndex++;
			}else break;
			yield return new WaitForSeconds(0.1f);
		}

		_txtMessage.text = _messageText;
		// In single-message mode with an end callback, the arrow is hidden when typing ends.
		if (tutorialData == null  && _messageTextEnd != null) _btnNextArrow.gameObject.SetActive(false);
		if (_messageTextEnd != null) _messageTextEnd();
		// From here a press counts as "next" rather than "skip".
		_onSkip = true;
	}

	/// <summary>
	/// Raises the click next event.
	/// </summary>
	public void OnClickNext()
	{
		if (tutorialData != null){
			
			// A first press while typing only skips to the full text; a second press advances or
			// finishes.
			if (!_onSkip){ _onSkip = true;}
			else{
				if (tutorialData.Count == _tutorialIndex+1){
					JALRERA.Manager.SoundManager.PlaySE("system_ok");
					_btnNextArrow.gameObject.SetActive(false); 
					if (_messageFinished != null) _messageFinished();
				}else{
					_tutorialIndex++;
					JALRERA.Manager.SoundManager.PlaySE("system_ok");
					// The previous line may still be waiting to type its next character.
					StopAllCoroutines();
					StartCoroutine(Message());
				}
			}
		}else{
			if (!_onSkip){ _onSkip = true;}
			else{
				JALRERA.Manager.SoundManager.PlaySE("system_ok");
				_btnNextArrow.gameObject.SetActive(false); 
				if (_messageFinished != null) _messageFinished();}
		}
	}
}

/*
 * Builds one key/value row for dialogs. Create instantiates either the star-key or the plain row
 * prefab held by UIManager, fills both labels, and sets the row's minimum layout width, which
 * defaults to 800.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogKeyValueText : JALRERA.UI.ContentChildren
{
	[SerializeField] Text _txtKey,_txtValue;
	[SerializeField] LayoutElement _layoutElement;

	/// <summary>
	/// Create the specified key and value.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static DialogKeyValueText Create(string key,string value , int width = 800 , bool keyStar = false){
		// keyStar only chooses which prefab to copy; the rest of the setup is the same for both.
		GameObject obj = GameObject.Instantiate(keyStar ? JALRERA.Manager.UIManager.DialogStarKeyValueTextPrefab : JALRERA.Manager.UIManager.DialogKeyValueTextPrefab);
		DialogKeyValueText d = obj.GetComponent<DialogKeyValueText>();
		d._txtKey.text = key;
		d._txtValue.text = value;
		d._layoutElement.minWidth = width;
		return d;
	}
}

namespace JALRERA.UI.uGUI
{
	/// <summary>
	/// テキストの縁取り (effectColor).
	/// </summary>
	public class uGUIRichOutline : UnityEngine.UI.Outline
	{
	}
}

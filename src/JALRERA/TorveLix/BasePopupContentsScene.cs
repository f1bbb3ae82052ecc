/*
 * Base for scenes with a popup panel. ShowContents opens the panel; the close button plays the
 * cancel sound, and once the close animation has finished it calls _onCloseContents, if a subclass
 * has set it.
 */
using UnityEngine;
using JALRERA.Manager;
using JALRERA.UI;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// ポップアップを持つシーンの基底.
	/// </summary>
	public class BasePopupContentsScene : BaseScene
	{
		[SerializeField] protected TweenAnimeObject _popupContens;

		protected System.Action _onCloseContents;

		/// <summary>
		/// ポップアップを開く.
		/// </summary>
		public void ShowContents()
		{
			_popupContens.Show();
		}

		/// <summary>
		/// ポップアップの閉じるボタン.
		/// </summary>
		public void OnClickCloseContents()
		{
			SoundManager.PlaySE(SoundCode.SE_System_Cancel);
			_popupContens.Close(() =>
			{
				if (_onCloseContents != null) _onCloseContents();
			});
		}
	}
}

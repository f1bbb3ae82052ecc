/*
 * Base for scenes that fill a list. Start loads the prefab named by _prefabName from the "prefabs"
 * assets and then calls ContentsUpdate, which empties _rectContentsParent, so overrides that call
 * the base begin from an empty list.
 */
using UnityEngine;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// リストを持つシーンの基底. _prefabName は base.Start の前に設定する.
	/// </summary>
	public class BaseListScene : BaseScene
	{
		[SerializeField] protected RectTransform _rectContentsParent;

		protected string _prefabName;
		protected GameObject _prefabObject;

		protected virtual void Start()
		{
			_prefabObject = AssetsManager.LoadingAsset<GameObject>("prefabs", _prefabName);
			ContentsUpdate();
		}

		/// <summary>
		/// コンテンツ更新.
		/// </summary>
		protected virtual void ContentsUpdate()
		{
			_rectContentsParent.RemoveChildrens();
		}
	}
}

using UnityEngine;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// リストを持つシーンの基底.
	/// Start loads the cell prefab named _prefabName (set it before base.Start) and builds the
	/// list; ContentsUpdate clears it, and a subclass then adds its cells.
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

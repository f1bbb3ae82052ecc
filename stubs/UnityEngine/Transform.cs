// Stand-in for the Unity engine: Transform and RectTransform (position and scale, no rotation).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Vector3 m_LocalScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { var t = this; while (!ReferenceEquals(t._parent, null)) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
		/// <summary>
		/// Always the world forward axis in this stub, which has no rotation, unlike Unity, where
		/// forward follows the transform's rotation.
		/// </summary>
		public Vector3 forward { get { return Vector3.forward; } }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 lossyScale { get { return ReferenceEquals(_parent, null) ? m_LocalScale : Vector3.Scale(_parent.lossyScale, m_LocalScale); } }
		public Vector3 position
		{
			get { return ReferenceEquals(_parent, null) ? m_LocalPosition : _parent.position + Vector3.Scale(_parent.lossyScale, m_LocalPosition); }
			set
			{
				if (ReferenceEquals(_parent, null)) { m_LocalPosition = value; return; }
				var s = _parent.lossyScale;
				var d = value - _parent.position;
				m_LocalPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Reparents; with worldPositionStays the world position and scale are kept.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(newParent, _parent)) return;
			var worldPos = position;
			var worldScale = lossyScale;
			Engine.ChangeHierarchy(gameObject, () =>
			{
				var oldRootScene = root.gameObject.scene_;
				if (!ReferenceEquals(_parent, null)) _parent._children.Remove(this);
				else SceneManager.RemoveRoot(gameObject);
				_parent = newParent;
				if (!ReferenceEquals(newParent, null)) newParent._children.Add(this);
				else SceneManager.AddRoot(gameObject, oldRootScene ?? SceneManager.CreationScene());
			});
			if (worldPositionStays)
			{
				position = worldPos;
				var ps = ReferenceEquals(_parent, null) ? Vector3.one : _parent.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
		}

		/// <summary>A direct child by name, or a descendant by "a/b" path.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t._children.FirstOrDefault(c => c.gameObject.m_Name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return gameObject;
			foreach (var c in _children.ToList())
				foreach (var g in c.SelfAndDescendants()) yield return g;
		}
	}

	public class RectTransform : Transform
	{
		[SerializeField] internal Vector2 m_SizeDelta = new Vector2(100, 100);
		[SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		/// <summary>The rectangle in local space around the pivot.</summary>
		public Rect rect { get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); } }
	}
}

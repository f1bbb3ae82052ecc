using System;
using UnityEngine;

namespace JALRERA.Utility
{
	/// <summary>
	/// デバッグ用.
	/// </summary>
	public static class DebugEx
	{
		/// <summary>
		/// エディタ上でだけ実行する.
		/// </summary>
		public static void EditorCode(Action code)
		{
			if (Application.isEditor)
			{
				code();
			}
		}
	}
}

using System;

namespace JALRERA.Utility
{
	/// <summary>
	/// 汎用処理.
	/// </summary>
	public static class Logic
	{
		/// <summary>
		/// count 回実行する.
		/// </summary>
		public static void Loop(int count, Action action)
		{
			for (int i = 0; i < count; i++)
			{
				action();
			}
		}

		/// <summary>
		/// percent パーセントの確率で当たり.
		/// </summary>
		public static bool RandomHit(int percent)
		{
			return UnityEngine.Random.Range(0, 100) < percent;
		}
	}
}

/*
 * Gives the folder where the game saves its data, which is Unity's persistent data path.
 */
using UnityEngine;

namespace JALRERA.Utility
{
	/// <summary>
	/// データの保存先.
	/// </summary>
	public static class DataPath
	{
		public static string BaseDirectory()
		{
			return Application.persistentDataPath;
		}
	}
}

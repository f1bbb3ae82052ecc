using Google2u;
using JALRERA.Manager;
using JALRERA.Utility;
using UnityEngine;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// ID取得.
		/// </summary>
		/// <returns>The I.</returns>
		/// <param name="id">Identifier.</param>
		public static string ID(this int id)
		{
			// Every save-data key uses this "ID_" prefix plus the decimal number, e.g. 7 becomes
			// "ID_7".
			return "ID_" + id.ToString("D");
		}

		/// <summary>
		/// ダイヤを追加する.
		/// </summary>
		/// <param name="dia">Dia.</param>
		public static void Add(this DiasRow dia)
		{
			GameManager.SaveData.AddDia(dia._Count);
		}
	}
}

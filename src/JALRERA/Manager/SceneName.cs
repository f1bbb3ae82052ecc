using UnityEngine.SceneManagement;

namespace JALRERA.Manager
{
	/// <summary>
	/// シーン名 (HomeMenuのType名と同じ).
	/// </summary>
	public static class SceneName
	{
		public const string Home = "Home";
		public const string Quiz = "Quiz";
		public const string Shop = "Shop";
		public const string Gacha = "Gacha";

		/// <summary>
		/// シナリオ.
		/// </summary>
		public const string TorveLixTalk = "TorveLixTalk";

		/// <summary>
		/// 常駐マネージャーを持つ起動シーン.
		/// </summary>
		public const string DontDestroyOnLoad = "DontDestroyOnLoad";

		/// <summary>
		/// アクティブなシーンの名前.
		/// </summary>
		public static string ActiveNow
		{
			get { return SceneManager.GetActiveScene().name; }
		}
	}
}

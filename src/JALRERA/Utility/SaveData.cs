using System;
using System.IO;
using LitJson;

namespace JALRERA.Utility
{
	/// <summary>
	/// プレイヤーの基本セーブデータ.
	/// </summary>
	public class SaveData
	{
		/// <summary>
		/// 名前. 登録前は空.
		/// </summary>
		public string Name;

		public int Money;

		public int Dia;

		public int Exp;

		/// <summary>
		/// メイドレベル.
		/// </summary>
		public int Level;

		/// <summary>
		/// ログインボーナスを受け取った日時.
		/// </summary>
		public DateTime LastLogin;

		/// <summary>
		/// ログインボーナスの日 (1〜7、初回の前は0).
		/// </summary>
		public int CurrentLoginDay;

		/// <summary>
		/// 連続ログイン日数.
		/// </summary>
		public int SerialLoginDays;

		/// <summary>
		/// シェア報酬を受け取った日時.
		/// </summary>
		public DateTime LastShareReward;

		/// <summary>
		/// 動画報酬を受け取った日時.
		/// </summary>
		public DateTime LastMovieReward;

		public DateTime LastSpecialReward;

		/// <summary>
		/// ログインボーナスの日数.
		/// </summary>
		static readonly int LoginBonusDays = 7;

		static readonly string FileName = "savedata.json";

		public SaveData()
		{
			Init();
		}

		static string FilePath
		{
			get { return Path.Combine(DataPath.BaseDirectory(), FileName); }
		}

		/// <summary>
		/// セーブデータが存在するか.
		/// </summary>
		public static bool IsExist
		{
			get { return File.Exists(FilePath); }
		}

		/// <summary>
		/// 新規データの値.
		/// </summary>
		protected virtual void Init()
		{
			Name = string.Empty;
			Money = 0;
			Dia = 0;
			Exp = 0;
			Level = 1;
			LastLogin = DateTime.MinValue;
			CurrentLoginDay = 0;
			SerialLoginDays = 0;
			LastShareReward = DateTime.MinValue;
			LastMovieReward = DateTime.MinValue;
			LastSpecialReward = DateTime.MinValue;
		}

		/// <summary>
		/// セーブファイルのJSONを返す. ファイルが無ければ空.
		/// </summary>
		public virtual string Load()
		{
			if (!IsExist)
			{
				return string.Empty;
			}
			return File.ReadAllText(FilePath);
		}

		/// <summary>
		/// JSONで保存する.
		/// </summary>
		public void Save()
		{
			File.WriteAllText(FilePath, JsonMapper.ToJson(this));
		}

		/// <summary>
		/// 名前が登録済みか.
		/// </summary>
		public bool IsRegister()
		{
			return !string.IsNullOrEmpty(Name);
		}

		/// <summary>
		/// 新規データに戻す.
		/// </summary>
		public void Reset()
		{
			Init();
		}

		public void ChangeName(string name)
		{
			Name = name;
		}

		public void LevelUp(int level)
		{
			Level = level;
		}

		public void AddDia(int dia)
		{
			Dia += dia;
		}

		/// <summary>
		/// ダイヤを使う. 足りなければ使わずにfalse.
		/// </summary>
		public bool UseDia(int dia)
		{
			if (dia <= Dia)
			{
				Dia -= dia;
				return true;
			}
			return false;
		}

		/// <summary>
		/// ログインボーナス. 1日1回、7日周期の次の日を渡す. 受け取り済みの日は-1.
		/// </summary>
		public void ProvideLoginBonus(Action<int> onProvide)
		{
			DateTime today = DateTime.Today;
			if (LastLogin.Date < today)
			{
				bool serial = LastLogin.Date == today.AddDays(-1);
				SerialLoginDays = serial ? SerialLoginDays + 1 : 1;
				CurrentLoginDay = serial ? CurrentLoginDay % LoginBonusDays + 1 : 1;
				LastLogin = DateTime.Now;
				onProvide(CurrentLoginDay);
			}
			else
			{
				onProvide(-1);
			}
		}

		/// <summary>
		/// 次のログインボーナスを1日目から、今日でも受け取れるようにする.
		/// </summary>
		public void LoginReset()
		{
			LastLogin = DateTime.MinValue;
			CurrentLoginDay = 0;
			SerialLoginDays = 0;
		}

		/// <summary>
		/// 今日のシェア報酬を受け取れるか.
		/// </summary>
		public bool CanShareReward()
		{
			return LastShareReward.Date < DateTime.Today;
		}

		/// <summary>
		/// シェア報酬.
		/// </summary>
		public void ProvideShareReward(Action onProvide)
		{
			if (CanShareReward())
			{
				LastShareReward = DateTime.Now;
				onProvide();
			}
		}

		/// <summary>
		/// 今日の動画報酬を受け取れるか.
		/// </summary>
		public bool CanMovieReward()
		{
			return LastMovieReward.Date < DateTime.Today;
		}

		/// <summary>
		/// 動画報酬.
		/// </summary>
		public void ProvideMovieReward(Action onProvide)
		{
			if (CanMovieReward())
			{
				LastMovieReward = DateTime.Now;
				onProvide();
			}
		}
	}
}

/*
 * Plays background music and sound effects through two AudioSources that the singleton adds to its
 * own object in Awake, with only the music source set to loop. Loading fills a shared name-to-clip
 * dictionary from the "sounds" assets and then calls back, so Awake must run and loading must
 * finish before play calls can find their clips. Music and effects each have an on/off switch kept
 * in PlayerPrefs, and the switch is read again on every play call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALRERA.Manager
{
	/// <summary>
	/// BGMとSEの再生.
	/// </summary>
	public class SoundManager : SingletonMonoBehaviour<SoundManager>
	{
		const string PrefKeySound = "PrefKey.Sound";
		const string PrefKeyBGM = "PrefKey.BGM";

		AudioSource _bgmSource;
		AudioSource _seSource;

		Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

		string _bgmName = string.Empty;
		float _bgmVolume = 1f;

		/// <summary>
		/// SEが有効か.
		/// </summary>
		public static bool IsSoundOn
		{
			// Stored as 1 or 0; a key that was never set counts as on.
			get { return PlayerPrefs.GetInt(PrefKeySound, 1) == 1; }
		}

		/// <summary>
		/// BGMが有効か.
		/// </summary>
		public static bool IsBGMOn
		{
			get { return PlayerPrefs.GetInt(PrefKeyBGM, 1) == 1; }
		}

		protected override void Awake()
		{
			base.Awake();

			_bgmSource = gameObject.AddComponent<AudioSource>();
			_bgmSource.loop = true;
			_seSource = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>
		/// サウンドを読み込む.
		/// </summary>
		public static void Loading(Action onComplete)
		{
			AssetsManager.LoadingAllAssets<AudioClip>("sounds", (List<AudioClip> clips) =>
			{
				// Clips are keyed by name, so a later clip with the same name replaces an earlier
				// one.
				clips.ForEach(clip => { Instance._clips[clip.name] = clip; });
				onComplete();
			});
		}

		/// <summary>
		/// BGMを再生する.
		/// </summary>
		public static void PlayBGM(string name, float volume = 1f)
		{
			// Saved before the on/off check, so ReStartBGM can start this track once music is
			// switched back on.
			Instance._bgmName = name;
			Instance._bgmVolume = volume;

			if (!IsBGMOn)
			{
				return;
			}

			AudioSource source = Instance._bgmSource;
			AudioClip clip = Instance.GetClip(name);
			source.volume = volume;
			// If the same clip is already playing, it only takes the new volume and does not start
			// over.
			if (source.isPlaying && source.clip == clip)
			{
				return;
			}
			source.clip = clip;
			source.Play();
		}

		public static void StopBGM()
		{
			Instance._bgmSource.Stop();
		}

		/// <summary>
		/// 最後のBGMを再生し直す.
		/// </summary>
		public static void ReStartBGM()
		{
			PlayBGM(Instance._bgmName, Instance._bgmVolume);
		}

		/// <summary>
		/// SEを再生する.
		/// </summary>
		public static void PlaySE(string name, float delay = 0f)
		{
			if (!IsSoundOn)
			{
				return;
			}

			Instance._seSource.PlayOneShot(Instance.GetClip(name));
		}

		/// <summary>
		/// SEのON/OFFを切り替える.
		/// </summary>
		public static void SwitchSound()
		{
			PlayerPrefs.SetInt(PrefKeySound, IsSoundOn ? 0 : 1);
		}

		/// <summary>
		/// BGMのON/OFFを切り替える.
		/// </summary>
		public static void SwitchBGM()
		{
			// Only flips the stored setting; music that is already playing keeps playing until
			// StopBGM is called.
			PlayerPrefs.SetInt(PrefKeyBGM, IsBGMOn ? 0 : 1);
		}

		AudioClip GetClip(string name)
		{
			AudioClip clip;
			// A name that was never loaded gives a null clip.
			_clips.TryGetValue(name, out clip);
			return clip;
		}
	}
}

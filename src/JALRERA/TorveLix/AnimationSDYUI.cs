/*
 * Drives a Spine character that has two skeletons, showing one at a time: a front view for the
 * idle, jump and get animations and a side view for run and attack. SetPotision turns the side
 * view toward a target. If the target is 0.5 units or more away it runs there with iTween, and
 * MoveComplete then attacks; if it is closer it attacks in place. Track-event handlers on the
 * front skeleton set and clear _isAnimationLock, so position taps are ignored during jump and get.
 * A finished get or side attack returns the character to Waiting.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using Spine;
	using JALRERA.Manager;

	public class AnimationSDYUI : MonoBehaviour {

		// Serialize.
		[SerializeField] Spine.Unity.SkeletonAnimation _animeFront = null;
		[SerializeField] Spine.Unity.SkeletonAnimation _animeSide = null;

		// AnimationTrackIndex.
		enum AnimationTrackIndex {
			/// <summary>
			/// These values are passed to Spine as track indices, and the event handlers cast
			/// trackIndex back to them to tell which animation started or finished.
			/// </summary>
			Wait = 0,
			Run = 1,
			Attack = 2,
			Jump = 3,
			Get = 4
		}

		/// <summary>
		/// Set when a Jump or Get track starts on the front skeleton. Only a completed Get clears
		/// it, so after Pleasure the lock stays until GetTicket's animation finishes.
		/// </summary>
		bool _isAnimationLock = false;	// アニメ中は他の則時仕様を防ぐ.

		#region MonoBehaviour function
		void Start() {
			this.Waiting();	// 待機.

			#region AnimationHandler.
			// Fires on every track start of the front skeleton. Only Jump and Get lock input, and
			// the ClearTracks call in Waiting does not release the lock.
			this._animeFront.state.Start += (Spine.AnimationState state, int trackIndex) => {
				var index = (AnimationTrackIndex)trackIndex;
				switch (index) {
					case AnimationTrackIndex.Jump: {
						this._isAnimationLock = true;
						break;
					}
					case AnimationTrackIndex.Get: {
						this._isAnimationLock = true;
						break;
					}
				}
			};

			// Completion of a Get track unlocks input and returns to idle. A completed Jump is not
			// handled, so the lock stays set.
			this._animeFront.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) => {
				var index = (AnimationTrackIndex)trackIndex;
				switch (index) {
					case AnimationTrackIndex.Get: {
						this._isAnimationLock = false;
						this.Waiting();	// 待機に戻す.
						break;
					}
				}
			};

			this._animeSide.state.Start += (Spine.AnimationState state, int trackIndex) => {
			};

			// The side attack does not loop, so its completion returns the character to the front
			// idle pose.
			this._animeSide.state.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) => {
				var index = (AnimationTrackIndex)trackIndex;
				switch (index) {
					case AnimationTrackIndex.Attack: {
						this.Waiting();	// 待機に戻す.
						break;
					}
				}
			};
			#endregion
		}
		#endregion

		/// <summary>
		/// 待機.
		/// </summary>
		void Waiting() {
			this._animeFront.gameObject.SetActive(true);
			this._animeSide.gameObject.SetActive(false);

			// 現在のアニメーションをクリア.
			this._animeFront.state.ClearTracks();
			// トラックと、アニメーション名、ループ設定.
			this._animeFront.state.SetAnimation((int)AnimationTrackIndex.Wait, "wait", true);
		}

		/// <summary>
		/// ポジションを指定、いる場所に向かう、近くなら攻撃.
		/// </summary>
		public void SetPotision(Vector3 pos) {
			// While a jump or get is playing, position requests are dropped entirely.
			if (this._isAnimationLock == true) {
				return;
			}

			this._animeFront.gameObject.SetActive(false);
			this._animeSide.gameObject.SetActive(true);

			var addPos = pos;
			// A target left of the side skeleton means the character faces the other way. The goal
			// is then offset 0.75 down and 0.75 back toward the character: target (2,1) with the
			// skeleton at x 3 becomes (2.75, 0.25).
			var isReverse = addPos.x < this._animeSide.transform.position.x;
			addPos.y += -0.75f;
			addPos.x += isReverse ? 0.75f : -0.75f;

			// 回転向き反.
			var afterScale = this._animeSide.transform.localScale;
			// Flips the side skeleton with a fixed magnitude of 0.15: +0.15 when the target is to
			// the left, -0.15 otherwise.
			afterScale.x = 0.15f * (isReverse ? 1 : -1);
			this._animeSide.transform.localScale = afterScale;

			// At a distance of 0.5 or more the character runs, and the tween lasts distance × 0.25
			// seconds, so 2 units take 0.5 seconds.
			var distance = Vector3.Distance(this.transform.position, addPos);
			if (0.5f <= distance) {
				// 少し遠い場合は走る.
				this._animeSide.state.ClearTracks();
				this._animeSide.state.SetAnimation((int)AnimationTrackIndex.Run, "run", true);

				// When the tween ends, iTween calls MoveComplete on this GameObject and passes
				// addPos.
				iTween.MoveTo(this.gameObject, iTween.Hash(
					"position", addPos,
					"islocal", true,
					"time", distance * 0.25f,
					"easetype", iTween.EaseType.easeOutQuad,
					"oncomplete", "MoveComplete",
					"oncompleteparams", addPos,
					"oncompletetarget", this.gameObject
				));
			} else {
				SoundManager.PlaySE("duster");
				// 近い場合はペン捕捉.
				this._animeSide.state.ClearTracks();
				// With the tracks just cleared, a delay of 0 makes the attack start at once.
				this._animeSide.state.AddAnimation((int)AnimationTrackIndex.Attack, "attack", false, 0);
			}
		}

		/// <summary>
		/// 移動完了イベント.
		/// </summary>
		void MoveComplete(Vector3 pos) {
			SoundManager.PlaySE("duster");
			// Snaps to the exact goal before the attack starts.
			this.transform.position = pos;
			// アニメーション
			this._animeSide.state.AddAnimation((int)AnimationTrackIndex.Attack, "attack", false, 0);
		}

		/// <summary>
		/// 成功した時の動き.
		/// </summary>
		public void Pleasure() {
			// Plays a looping jump on the front view. Its Start handler sets the lock, and only a
			// completed Get clears it.
			this._animeFront.gameObject.SetActive(true);
			this._animeSide.gameObject.SetActive(false);

			// 現在のアニメーションをクリア.
			this._animeFront.state.ClearTracks();
			// トラックと、アニメーション名、ループ設定.
			this._animeFront.state.SetAnimation((int)AnimationTrackIndex.Jump, "jump", true);
		}
		/// <summary>
		/// チケット 入手.
		/// </summary>
		public void GetTicket() {
			// Plays a non-looping get. When it finishes, the Complete handler clears the lock and
			// calls Waiting.
			this._animeFront.gameObject.SetActive(true);
			this._animeSide.gameObject.SetActive(false);

			// 現在のアニメーションをクリア.
			this._animeFront.state.ClearTracks();
			// トラックと、アニメーション名、ループ設定.
			this._animeFront.state.SetAnimation((int)AnimationTrackIndex.Get, "get", false);
		}
	}
}

/*
 * A collectible dust item shows one random image variant and, once collected, flies to the object
 * named "DustBox" and then invokes DustCompleted. Awake caches that box's transform in a static
 * field shared by every instance, so the Find runs only while the field is null. Complete can be
 * called from a click or directly by other code. It sets the animator flag, reparents the item
 * beside the box and tweens it there, and iTween calls OnCompletion when the move ends.
 */
namespace JALRERA.TorveLix
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using JALRERA.UI;
    using JALRERA.Utility;

    /// <summary>
    /// タッチアイテム（ホバーリング）
    /// </summary>
    public class DustItem : ContentChildren
    {
        #region Inspecter Field

        [SerializeField]
        private List<Image> _dusts;

        [SerializeField]
        private Animator _animator;

        #endregion Inspecter Field

        private static Transform _target;

        public Action DustCompleted;

        protected override void Awake()
        {
            base.Awake();

            if (_target == null)
            {
                _target = GameObject.Find("DustBox").transform;
            }
        }

        private void Start()
        {
            // Range(0, 3) yields 0, 1 or 2, and only the image at that index stays active. With
            // fewer than three entries in _dusts, a roll can hide them all.
            int randomIndex = UnityEngine.Random.Range(0, 3);

            this._dusts.ForEach((img) =>
            {
                img.gameObject.SetActive(this._dusts.IndexOf(img) == randomIndex);
            });
        }

        /// <summary>
        /// ハタキを取る
        /// </summary>
        public void OnClickDust()
        {
            this.Complete();
        }

        /// <summary>
        /// 既に画面上にあるのを取る
        /// </summary>
        public void Complete()
        {
            this._animator.SetBool("isGet", true);

            // Reparenting to the box's parent puts this object in the same local space as _target,
            // so the box's localPosition is a valid goal for the islocal tween.
            this.transform.SetParent(_target.parent);

            iTween.MoveTo(this.gameObject, iTween.Hash(
                "position",        _target.localPosition,
                "islocal",         true,
                "easeType",        iTween.EaseType.easeInQuint,
                "time",            0.5f,
                "oncomplete",      "OnCompletion",
                "oncompletetarget", this.gameObject
            ));
        }

        /// <summary>
        /// Reached by name through iTween's oncomplete message on this same GameObject, not by a
        /// direct call.
        /// </summary>
        private void OnCompletion()
        {
            if (this.DustCompleted != null)
            {
                this.DustCompleted();
            }
        }
    }
}

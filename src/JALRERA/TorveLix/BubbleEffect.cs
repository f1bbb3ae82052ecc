/*
 * Animates a tappable bubble that grows from a tenth of its size while moving from a fixed local
 * point up to a random spot high on the screen. When tapped it bursts into a particle effect;
 * otherwise it is destroyed after six seconds. Start launches both iTween tweens and the timed
 * destroy. OnClickBubble invokes the Selected callback, removes the tweens and hides the bubble so
 * the particle can play for one second before the object goes.
 */
namespace JALRERA.TorveLix
{
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using JALRERA.UI;

    /// <summary>
    /// タッチバブル
    /// </summary>
    public class BubbleEffect : JALRERA.UI.ContentChildren
    {
        #region Inspecter Field

        [SerializeField]
        private ParticleSystem _particleEffect;

        private System.Action _selected;

        #endregion Inspecter Field

        public System.Action Selected
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
            }
        }

        /// <summary>
        /// バブルをタップした時の処理
        /// </summary>
        public void OnClickBubble()
        {
            if (this._selected != null)
            {
                this._selected();
            }

            // Removing the iTween components stops the bubble from moving and scaling while the
            // burst plays.
            var itweens = this.GetComponents<iTween>().ToList();

            itweens.ForEach((itween) =>
            {
                GameObject.Destroy(itween);
            });

            // Hiding the image and disabling the button leaves only the particle visible and
            // blocks a second tap from firing Selected again.
            this.GetComponent<Image>().enabled  = false;
            this.GetComponent<Button>().enabled = false;

            this._particleEffect.Play();
            Destroy(this.gameObject, 1f /* 消えるエフェクトの時間 */);
        }

        private void Start()
        {
            // Random.Range with integer arguments excludes the upper bound, so x falls between
            // -500 and 499. This is the end point of the move, because MoveFrom below starts at
            // (-90, 198) and travels here.
            this.transform.localPosition = new Vector2(UnityEngine.Random.Range(-500, 500), 2000f);
            this.transform.localScale    = Vector3.one * 0.1f;

            iTween.ScaleTo(this.gameObject, iTween.Hash(
                "x",        1,
                "y",        1,
                "z",        1,
                "islocal"  , true,
                "easetype" , iTween.EaseType.easeOutQuad,
                "time"     , 5
            ));

            iTween.MoveFrom(this.gameObject, iTween.Hash(
                "x",        -90,
                "y",        198,
                "islocal"  , true,
                "easetype" , iTween.EaseType.easeInQuad,
                "time"     , 5
            ));

            // Six seconds leaves one second after the five-second tweens, and an untapped bubble
            // is removed here.
            Destroy(this.gameObject, 6f);
        }
    }
}

/*
 * A grid cell for one works row. A completed work shows its image, which arrives through a load
 * callback, and gets an enabled button. An incomplete work shows the empty placeholder and a
 * disabled button. The new marker follows IsNew, and clicking plays a sound and hands the row to
 * SelectedWorkItemCell.
 */
namespace JALRERA.TorveLix
{
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using JALRERA.UI;
    using JALRERA.Manager;

    /// <summary>
    /// ワークスアイテムセル
    /// </summary>
    public class WorkItemCell : JALRERA.UI.ContentChildren
    {
        [SerializeField]
        private Image _imgEmpty;

        [SerializeField]
        private Image _imgWork;

        [SerializeField]
        private Button _btnWork;

        [SerializeField]
        private GameObject _newIcon;

        private Google2u.WorksRow _item = null;

        public System.Action<Google2u.WorksRow> SelectedWorkItemCell;

        public Google2u.WorksRow Item
        {
            get
            {
                return this._item;
            }
            set
            {
                this._item = value;

                // The work image stays hidden until the sprite callback turns it on, so an
                // incomplete row or a pending load shows no image.
                this._imgWork.enabled = false;

                if (this._item.IsComplete())
                {
                    this._imgEmpty.enabled = false;
                    this._btnWork.enabled  = true;

                    this._item.LoadSprite((sprite) =>
                    {
                        // If the cell has been destroyed before the callback runs, Unity's null
                        // comparison on the destroyed Image is true and the update is skipped.
                        if (this._imgWork != null)
                        {
                            this._imgWork.enabled = true;
                            this._imgWork.sprite  = sprite;
                        }
                    });
                }
                else
                {
                    this._imgEmpty.enabled = true;
                    // With the Button component disabled, its click event no longer fires for
                    // incomplete works.
                    this._btnWork.enabled  = false;
                }

                this._newIcon.SetActive(this._item.IsNew());
            }
        }

        public void OnClick()
        {
            JALRERA.Manager.SoundManager.PlaySE("system_ok");

            if (this.SelectedWorkItemCell != null)
            {
                this.SelectedWorkItemCell(this._item);
            }
        }
    }
}

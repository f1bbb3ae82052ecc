/*
 * Shows the collection of friend animals, grouped by animal type under tabs, and a detail panel
 * for one selected friend. Start counts completed rows per type for the tab labels. Changing tab
 * sets _animalType and rebuilds the list with ContentsUpdate, which makes one cell per Friends row
 * of that type. Each cell calls SelectedFriendItemCell when chosen, which fills the panel and, for
 * a new row, sets the list to be rebuilt when the contents close.
 */
using System.Collections.Generic;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

namespace JALRERA.TorveLix
{
    /// <summary>
    /// Friend シーン.
    /// </summary>
    public class FriendScene : BaseListPopupContentsScene
    {
        // ========================================
        #region Fields
        /// <summary> 現在の動物のタイプ </summary>
        AnimalType _animalType;

        [Header("PopupContens")]
        /// <summary> 名前と性別 </summary>
        [SerializeField] Text _txtName_Sex;
        /// <summary> 動物のタイプ </summary>
        [SerializeField] Text _txtAnimalType;
        /// <summary> 出会いやすい曜日 </summary>
        [SerializeField] Text _txtWeeklyValue;
        /// <summary> キャラクター </summary>
        [SerializeField] Image _imgCharacter;
        /// <summary> キャラクター影 </summary>
        [SerializeField] Image _imgCharaShadow;
        /// <summary> 背景 </summary>
        [SerializeField] List<Image> _imgBackgrounds;

        [Header("ContentsTab")]
        /// <summary> タブトグルリスト </summary>
        [SerializeField] List<Toggle> _helpTabToggles;
        /// <summary> 猫タブの達成数 </summary>
        [SerializeField] Text _txtTabCatsCount;
        /// <summary> 犬タブの達成数 </summary>
        [SerializeField] Text _txtTabDogsCount;
        /// <summary> 小動物タブの達成数 </summary>
        [SerializeField] Text _txtTabSmallsCount;
        #endregion // Fields
        // ========================================
        #region MonoBehaviour functions
        protected override void Start()
        {
            // The cell type's class name is stored as the prefab name before base.Start() runs, so
            // it is already set during the base start-up.
            _prefabName = typeof(FriendItemCell).Name;
            base.Start();
        
            // Each tab label is filled once here; the counts are not refreshed in this class when
            // a row later changes.
            SetTabCounts(_txtTabCatsCount, AnimalType.Cats);
            SetTabCounts(_txtTabDogsCount, AnimalType.Dogs);
            SetTabCounts(_txtTabSmallsCount, AnimalType.Smalls);
        }
        #endregion // MonoBehaviour functions
        // ========================================
        #region Private functions
        /// <summary>
        /// Contentsの更新.
        /// </summary>
        protected override void ContentsUpdate()
        {
            base.ContentsUpdate();

            // 列リストを取得して作る
            var arrayRows = Friends.Instance.Rows.FindAll(row => row._Type == _animalType.ToString("G"));
            arrayRows.ForEach(row => 
            {
                // A new cell is instantiated for every matching row; each one gets the row, the
                // selection callback and the list parent.
                var item = Instantiate<GameObject>(_prefabObject).GetComponent<FriendItemCell>();
                item.Item = row;
                item.SelectedFriendItemCell = SelectedFriendItemCell;
                item.SetParent(_rectContentsParent);
            });
        } // func

        /// <summary>
        /// 達成カウントを表示する.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="type">Type.</param>
        void SetTabCounts(Text text, AnimalType type)
        {
            var arrayRows = Friends.Instance.Rows.FindAll(row => row._Type == type.ToString("G"));
            // 達成数を表示する
            text.text = string.Format("{0} / {1}", arrayRows.FindAll(row => row.IsComplete() == true).Count, arrayRows.Count);
        }

        /// <summary>
        /// フレンズ項目セルが選ばれた.
        /// </summary>
        /// <param name="friendsRow">Friends row.</param>
        void SelectedFriendItemCell(Google2u.FriendsRow friendsRow)
        {
            // 登録してなければ登録する
            if (friendsRow.IsNew() == true)
            {
                // IsNew is tested before Show() below, so only a row not yet registered sets
                // ContentsUpdate as the close callback to rebuild the list; otherwise the callback
                // is cleared.
                _onCloseContents = ContentsUpdate;
            }
            else
            {
                _onCloseContents = null;
            }
            // 表示済の登録
            friendsRow.Show();

            // 名前と種族
            _imgCharacter.color = Color.clear;
            // The old image is hidden before the sprite loads, so the previous friend does not
            // stay visible until the load callback runs.
            _imgCharaShadow.enabled = false;

            if (friendsRow.IsComplete() == true)
            {
                // The hex colour and the sex symbol are both picked by IsMale.
                _txtName_Sex.text = string.Format("{0} <color=#{1}>{2}</color>", friendsRow._Name, (friendsRow.IsMale() == true ? "0606FFFF" : "FF9CDCFF"), (friendsRow.IsMale() == true ? "♂" : "♀"));
                _txtAnimalType.text = string.Format("{0}：{1}", friendsRow.AnimalTypes(), friendsRow._Breed);
                _txtWeeklyValue.text = string.Format("出会いやすい日：{0}", friendsRow.DayOfWeeksToJanpanese());

                // 画像
                friendsRow.LoadSprite(sprite =>
                    {
                        _imgCharaShadow.enabled = true;
                        _imgCharacter.sprite = sprite;
                        // A complete friend is shown in full colour with its shadow.
                        _imgCharacter.color = Color.white;
                    });

                // 背景
                _imgBackgrounds.ForEach(image => 
                    {
                        // Only the background whose list index equals the current type number
                        // stays active; IndexOf returns the first match, so a duplicate entry
                        // would match only its first position.
                        image.gameObject.SetActive(_imgBackgrounds.IndexOf(image) == (int)_animalType);
                    });
            }
            else
            {
                _txtName_Sex.text = "？？？";
                _txtAnimalType.text = string.Format("{0}：{1}", friendsRow.AnimalTypes(), "？？？");
                _txtWeeklyValue.text = string.Format("出会いやすい日：{0}", friendsRow.DayOfWeeksToJanpanese());

                // 画像
                friendsRow.LoadSprite(sprite =>
                    {
                        _imgCharacter.sprite = sprite;
                        // An incomplete friend is drawn as a black silhouette, and its shadow
                        // stays off.
                        _imgCharacter.color = Color.black;
                    });

                // 背景
                _imgBackgrounds.ForEach(image => 
                    {
                        // An incomplete friend shows no background.
                        image.gameObject.SetActive(false);
                    });
            }

            ShowContents();
            HomeScene.HomeBadgeStateUpdate();
        }
        #endregion // Private functions
        // ========================================
        #region UI EventListener
        /// <summary>
        /// クリックしたときのトグル.
        /// </summary>
        /// <param name="toggle">Toggle.</param>
        public void OnClickToggles(Toggle toggle)
        {
            JALRERA.Manager.SoundManager.PlaySE("system_ok");
            _helpTabToggles.ForEach(t => 
                {
                    // The clicked tab is made non-interactable and all the others interactable, so
                    // the open tab cannot be clicked again.
                    t.interactable = t != toggle;
                });

            // The toggle's position in the list is cast to AnimalType, so the list order must
            // follow the enum order.
            _animalType = (AnimalType)_helpTabToggles.IndexOf(toggle);
            ContentsUpdate();
        }
        #endregion // UI EventListener
    }
} // namespace JALRERA.TorveLix

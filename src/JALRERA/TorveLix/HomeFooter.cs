/*
 * The home menu footer shows the stamina state and its recovery time from the save data. Start
 * fills both texts immediately, and Update accumulates frame time and refreshes them once more
 * than a second has gathered.
 */
namespace JALRERA.TorveLix
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using JALRERA.Manager;
    using JALRERA.UI;

    /// <summary>
    /// ホームメニューのフッター
    /// </summary>
    public class HomeFooter : MonoBehaviour
    {
        #region Inspecter Field

        [SerializeField]
        private Text _txtStamina;

        [SerializeField]
        private Text _txtStaminaRecoveryTime;

        [SerializeField]
        private HomeMenu _menuStudy;

        [SerializeField]
        private HomeMenu _menuWorks;

        [SerializeField]
        private HomeMenu _menuGacha;

        [SerializeField]
        private HomeMenu _menuFriends;

        #endregion Inspecter Field

        /// <summary>
        /// Starts at 1 so the first Update with any positive frame time passes the strict
        /// greater-than test and refreshes at once.
        /// </summary>
        private float _staminaTimeStamp = 1f;

        private void Start()
        {
            this._txtStamina.text             = GameManager.SaveData.StaminaState();
            this._txtStaminaRecoveryTime.text = GameManager.SaveData.StaminaRecoverTime();
        }

        private void Update()
        {
            this._staminaTimeStamp += Time.deltaTime;

            if (1 < this._staminaTimeStamp)
            {
                // Resetting to 0 drops leftover time. With 0.3-second frames, the sums reach 0.3,
                // 0.6, 0.9 and then 1.2, so refreshes come every 1.2 seconds.
                this._staminaTimeStamp            = 0;
                this._txtStamina.text             = GameManager.SaveData.StaminaState();
                this._txtStaminaRecoveryTime.text = GameManager.SaveData.StaminaRecoverTime();
            }
        }
    }
}

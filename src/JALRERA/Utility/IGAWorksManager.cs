/*
 * Forwards app lifecycle and analytics events to the IGAWorks Android plugin. Awake initializes
 * the plugin and reports the application start before Start opens the first session. Going to the
 * background ends the session and returning starts a new one. The static helpers pass their
 * arguments unchanged to Adbrix calls.
 */
using IgaworksUnityAOS;
using UnityEngine;

namespace JALRERA.Utility
{
    public class IGAWorksManager : SingletonMonoBehaviour<IGAWorksManager>
    {

        protected override void Awake ()
        {
            base.Awake ();

            // The plugin is initialized in Awake so that it is ready before the startSession call
            // in Start.
            IgaworksUnityPluginAOS.InitPlugin ();
            IgaworksUnityPluginAOS.Common.startApplication ();
        }

        void Start ()
        {
            IgaworksUnityPluginAOS.Common.startSession ();
        }

        /// <summary>
        /// アプリのバックグラウンド移行時処理
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            // Ends the session on background and starts one on return, so each foreground period
            // counts as a separate session.
            if (pauseStatus)
            {
                // バックグラウンド移行時
                Debug.Log("go to Background");
                IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                // フォアグラウンド戻る時
                Debug.Log("go to Foreground");
                IgaworksUnityPluginAOS.Common.startSession();
            }
        }

        /// <summary> IGAWorksに初回到達を送る </summary>
        public static void FirstTimeExp(string name)
        {
            IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
        }

        /// <summary> IGAWorksにリテンションを送る </summary>
        public static void Retention(string name)
        {
            IgaworksUnityPluginAOS.Adbrix.retention(name);
        }

        /// <summary> IGAWorksにリテンションを送る </summary>
        public static void Retention(string name, string param)
        {
            IgaworksUnityPluginAOS.Adbrix.retention(name, param);
        }

        /// <summary> IGAWorksに購入を送る </summary>
        public static void Buy(string name)
        {
            IgaworksUnityPluginAOS.Adbrix.buy(name);
        }

        /// <summary> IGAWorksに購入を送る </summary>
        public static void Buy(string name, string param)
        {
            IgaworksUnityPluginAOS.Adbrix.buy(name, param);
        }

        /// <summary> IGAWorksに支払い完了を送る </summary>
        public static void Purchase(string orderId, string productId, string productName,
                                    double price, int quantity, string currencyString, string category)
        {
            IgaworksUnityPluginAOS.Adbrix.purchase(orderId, productId, productName, price, quantity, currencyString, category);
        }

        /// <summary>
        /// Lets callers start or end a session directly, apart from the automatic pause handling.
        /// </summary>
        public static void Session(bool isOn)
        {
            if(isOn)
            {
                IgaworksUnityPluginAOS.Common.startSession();
            }
            else
            {
                IgaworksUnityPluginAOS.Common.endSession();
            }
        }
    }
}

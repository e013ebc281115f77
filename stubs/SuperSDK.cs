// Stand-in for the ad SDK (com.apptutti.ad): it shows no ads. It answers through the named object's
// callbacks with the JSON they read; the host and tests set the answers.
using UnityEngine;

namespace com.apptutti.ad
{
    public class SuperSDK
    {
        static readonly SuperSDK instance = new SuperSDK();

        /// <summary>
        /// The display status that start-up answers, and the state of the next ad's answer.
        /// </summary>
        public static string initType = "0";
        public static string adState = "show";
        public static bool exited;

        public static SuperSDK getInstance() => instance;

        public void initAd(string name) => Answer(name, "FzInitResult", "{\"result\":\"success\",\"type\":\"" + initType + "\"}");

        public void instl(string name)
        {
            Debug.Log("ad: interstitial for " + name);
            Answer(name, "FzInertADResult", "{\"result\":true,\"state\":\"" + adState + "\"}");
        }

        /// <summary>
        /// Quitting: the host ends once this is set.
        /// </summary>
        public void exit()
        {
            Debug.Log("exit");
            exited = true;
        }

        static void Answer(string name, string method, string json) => GameObject.Find(name)?.SendMessage(method, json);
    }
}

/*
 * Logs which of the three NetworkReachability states the device reports; nothing is returned, so
 * the result shows only in the console.
 */
using UnityEngine;

public class ConectCheck : MonoBehaviour
{
    public static void Check()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                Debug.Log("ネットワークには到達不可");
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                Debug.Log("キャリアデータネットワーク経由で到達可能");
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                Debug.Log("Wifiまたはケーブル経由で到達可能");
                break;
        }
    }
}

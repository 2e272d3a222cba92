/*
 * Holds game state in two forms: static fields that live only in memory while the app runs, and
 * values saved through Unity PlayerPrefs. Each saved accessor builds a string key from a fixed
 * prefix plus a number, and the private GetBool and SetBool helpers store booleans as the integers
 * 1 and 0. A key that was never written reads back as 0 or false, so on a fresh install every
 * saved answer, item slot, flag and play count starts at zero.
 */
using UnityEngine;

public class UserData : MonoBehaviour {
    /// <summary>
    /// These statics are never saved here, so they go back to 0 and false whenever the app
    /// restarts, unlike the PlayerPrefs values below.
    /// </summary>
    public static int selectedItem = 0;
    public static bool isDetail = false;
    public static bool isDetail2 = false;

    public static bool showPopup = false;
    public static bool isAnimation = false;


    public static int nowRoomNumber;
    public static int tableNumber;
    public static int hangarNumber;

    /// <summary>
    /// Flag names share one key space with every other key in this class, so a name such as
    /// "PlayCount" or "Item3" would read that stored integer as a flag.
    /// </summary>
    public static bool GetFlag(string progress) {
        return GetBool("" + progress, false);
    }
    public static void SetFlag(string progress, bool flag = true) {
        SetBool("" + progress, flag);
    }

    public static int GetInt(string name) {
        return PlayerPrefs.GetInt(name);
    }
    public static void SetInt(string name, int number) {
        PlayerPrefs.SetInt(name, number);
    }
    public static int GetItemNumber(int itemBagNumber) {
        return PlayerPrefs.GetInt("Item" + itemBagNumber);
    }
    public static void SetItemNumber(int itemBagNumber, int itemNumber) {
        PlayerPrefs.SetInt("Item" + itemBagNumber, itemNumber);
    }
    public static int GetPlayCount() {
        return PlayerPrefs.GetInt("PlayCount");
    }
    /// <summary>
    /// Read then write: on the first call GetPlayCount returns 0, so the stored count becomes 1.
    /// </summary>
    public static void SetPlayCount() {
        int playCount = GetPlayCount();
        PlayerPrefs.SetInt("PlayCount", playCount + 1);
    }

    public static bool IsGetNoReviewPopup() {
        return GetBool("GetNoReviewPopup", false);
    }
    public static void SetGetNoReviewPopup(bool flag = true) {
        SetBool("GetNoReviewPopup", flag);
    }
    /// <summary>
    /// The key is the prefix plus the number; for example, number 2 reads "FloorColorQuestNumber2".
    /// </summary>
    public static int GetFloorColorQuestAnswer(int number) {
        return PlayerPrefs.GetInt("FloorColorQuestNumber" + number);
    }
    public static void SetFloorColorQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("FloorColorQuestNumber" + number, count);
    }
    public static int GetExperimentQuestAnswer(int number) {
        return PlayerPrefs.GetInt("ExperimentQuestNumber" + number);
    }
    public static void SetExperimentQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("ExperimentQuestNumber" + number, count);
    }
    public static bool GetBedQuestAnswer(int number) {
        return GetBool("BedQuestAnswer" + number, false);
    }
    public static void SetBedQuestAnswer(int number, bool flag) {
        SetBool("BedQuestAnswer" + number, flag);
    }
    public static int GetSaturnQuestAnswer(int number) {
        return PlayerPrefs.GetInt("SaturnQuestNumber" + number);
    }
    public static void SetSaturnQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("SaturnQuestNumber" + number, count);
    }

    public static int GetMisteryCircleQuestAnswer(int number) {
        return PlayerPrefs.GetInt("MisteryCircleQuestNumber" + number);
    }
    public static void SetMisteryCircleQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("MisteryCircleQuestNumber" + number, count);
    }

    public static int GetMemoQuestAnswer(int number) {
        return PlayerPrefs.GetInt("MemoQuestNumber" + number);
    }
    public static void SetMemoQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("MemoQuestNumber" + number, count);
    }

    public static int GetBackDoorQuestAnswer(int number) {
        return PlayerPrefs.GetInt("BackDoorQuestNumber" + number);
    }
    public static void SetBackDoorQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("BackDoorQuestNumber" + number, count);
    }

    public static int GetCapsuleQuestAnswer(int number) {
        return PlayerPrefs.GetInt("CapsuleQuestNumber" + number);
    }
    public static void SetCapsuleQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("CapsuleQuestNumber" + number, count);
    }

    //BOOL
    static bool GetBool(string key, bool defalutValue) {
        // Only a stored 1 counts as true, so a key holding 2 reads as false. The default is turned
        // into 1 or 0 so that a missing key returns defalutValue itself.
        return PlayerPrefs.GetInt(key, defalutValue ? 1 : 0) == 1;
    }
    static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}

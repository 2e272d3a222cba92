using UnityEngine;

/// <summary>
/// Thin wrapper over PlayerPrefs. The static fields that follow hold per-session UI state and are
/// never written to storage here. Everything that is saved goes through the methods below.
/// </summary>
public class UserData : MonoBehaviour {
    public static int selectedItem = 0;
    public static bool isDetail = false;
    public static bool isDetail2 = false;

    public static bool showPopup = false;
    public static bool isAnimation = false;


    public static int nowRoomNumber;
    public static int tableNumber;
    public static int hangarNumber;

    /// <summary>
    /// Flags share the one PlayerPrefs key space with every other key here. A progress name such as
    /// "PlayCount" would read and overwrite that counter.
    /// </summary>
    public static bool GetFlag(string progress) {
        bool flag = GetBool("" + progress, false);
        return flag;
    }
    public static void SetFlag(string progress, bool flag = true) {
        SetBool("" + progress, flag);
    }

    public static int GetInt(string name) {
        int value;

        // PlayerPrefs.GetInt returns 0 for a key that was never written, so a missing value and a
        // stored 0 look the same.
        value = PlayerPrefs.GetInt(name);

        return value;
    }
    public static void SetInt(string name, int number) {
        PlayerPrefs.SetInt(name, number);
    }
    public static int GetItemNumber(int itemBagNumber) {
        int value;

        // The key is "Item" plus the slot. For example, slot 3 reads "Item3", and a slot never
        // written reads 0.
        value = PlayerPrefs.GetInt("Item" + itemBagNumber);

        return value;
    }
    public static void SetItemNumber(int itemBagNumber, int itemNumber) {
        PlayerPrefs.SetInt("Item" + itemBagNumber, itemNumber);
    }
    public static int GetPlayCount() {
        int playCount;

        playCount = PlayerPrefs.GetInt("PlayCount");

        return playCount;
    }
    public static void SetPlayCount() {
        // Read, add one, write. With nothing stored, the first call saves 1. As with every setter
        // here, the change sits in memory until Unity saves PlayerPrefs.
        int playCount = GetPlayCount();
        PlayerPrefs.SetInt("PlayCount", playCount + 1);
    }

    public static bool IsGetNoReviewPopup() {
        bool isGet = GetBool("GetNoReviewPopup", false);
        return isGet;
    }
    public static void SetGetNoReviewPopup(bool flag = true) {
        SetBool("GetNoReviewPopup", flag);
    }
    public static int GetFloorColorQuestAnswer(int number) {
        int value;

        // The key is the prefix plus the index. For example, SetFloorColorQuestAnswer(2, 4) stores
        // 4 under "FloorColorQuestNumber2". The prefix spellings, "MisteryCircle" included, are
        // the saved keys, so renaming one loses the answers players already stored.
        value = PlayerPrefs.GetInt("FloorColorQuestNumber" + number);

        return value;
    }
    public static void SetFloorColorQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("FloorColorQuestNumber" + number, count);
    }
    public static int GetExperimentQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("ExperimentQuestNumber" + number);

        return value;
    }
    public static void SetExperimentQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("ExperimentQuestNumber" + number, count);
    }
    public static bool GetBedQuestAnswer(int number) {
        bool flag = GetBool("BedQuestAnswer" + number, false);
        return flag;
    }
    public static void SetBedQuestAnswer(int number, bool flag) {
        SetBool("BedQuestAnswer" + number, flag);
    }
    public static int GetSaturnQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("SaturnQuestNumber" + number);

        return value;
    }
    public static void SetSaturnQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("SaturnQuestNumber" + number, count);
    }

    public static int GetMisteryCircleQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("MisteryCircleQuestNumber" + number);

        return value;
    }
    public static void SetMisteryCircleQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("MisteryCircleQuestNumber" + number, count);
    }

    public static int GetMemoQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("MemoQuestNumber" + number);

        return value;
    }
    public static void SetMemoQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("MemoQuestNumber" + number, count);
    }

    public static int GetBackDoorQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("BackDoorQuestNumber" + number);

        return value;
    }
    public static void SetBackDoorQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("BackDoorQuestNumber" + number, count);
    }

    public static int GetCapsuleQuestAnswer(int number) {
        int value;

        value = PlayerPrefs.GetInt("CapsuleQuestNumber" + number);

        return value;
    }
    public static void SetCapsuleQuestAnswer(int number, int count) {
        PlayerPrefs.SetInt("CapsuleQuestNumber" + number, count);
    }

    //BOOL
    static bool GetBool(string key, bool defalutValue) {
        // Bools are stored as ints, and only 1 reads as true, so any other stored value, say 2 or
        // -1, reads false. The default is turned into 1 or 0 before the lookup, so an absent key
        // yields defalutValue.
        int val = PlayerPrefs.GetInt(key, defalutValue ? 1 : 0);
        bool value = (val == 1);
        return value;
    }
    static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}

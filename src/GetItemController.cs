/*
 * Shows the item popup for gameManager.popItemNumber: activation finds the GameManager and
 * ItemSetting objects by name, loads the item's data, sprite and name, and attaches a click
 * handler to the item image. A click first tries synthesis, then for item 14 flips the
 * "DeriverMinus" flag and redraws the image. Hide also hides the manager's "TextArea" and clears
 * UserData.showPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class GetItemController : LayoutController
{
    //参照
    GameManager gameManager;
    Room1Controller roomController;
    ItemSettingBase itemData;
    ItemSetting itemSetting;

    Image itemImage;
    TextMeshProUGUI itemName;
    
    // フィールド変数
    TextMeshProUGUI itemText;
    
    int count;
    
    /// <summary>
    /// Static, so every instance shares it; each activation replaces it with ObjectController's
    /// lookup of this popup's children.
    /// </summary>
    private static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();
    
    // コンストラクタ
    public GetItemController(){}
    
    public void View(int _itemNumber)
    {}
    
    // 返却値なしの関数
    public void Hide()
    {
        gameManager.GO["TextArea"].SetActive(false);
        UserData.showPopup = false;
        Destroy(gameObject);
    }
    
    // コルーチン
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(gameObject);
        popupGO = ObjectController.ObjectGO;
        
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        itemSetting = GameObject.Find("ItemSetting").GetComponent<ItemSetting>();
        itemImage = popupGO["Item"].GetComponent<Image>();
        itemName = popupGO["ItemName"].GetComponent<TextMeshProUGUI>();
        
        ChangeImage(gameManager.popItemNumber);
        
        yield return null;
    }
    
    private void ChangeImage(int _itemNumber)
    {
        itemData = itemSetting.GetItemData(_itemNumber);
        
        // Sprites are keyed "ItemGet_" plus the number, so item 3 loads "ItemGet_3"; SetNativeSize
        // then resizes the Image to that sprite.
        itemImage.sprite = GameManager.iconAtlasSprite.GetSprite("ItemGet_" + _itemNumber);
        itemImage.SetNativeSize();
        
        itemName.text = itemData.itemName;
            
        // Runs after the default sprite is set so that item 14 can replace it with its
        // flag-dependent variant.
        ItemImageChange(_itemNumber);
        AddClickEvent();
    }
    
    private void AddClickEvent()
    {
        var eventTrigger = popupGO["Item"].AddComponent<EventTrigger>();
        eventTrigger.triggers = new List<EventTrigger.Entry>();
        
        EventTrigger.Entry entry_Click = new EventTrigger.Entry();
        entry_Click.eventID = EventTriggerType.PointerClick;
        entry_Click.callback.AddListener((x) => { OnClickEvent(); });
        eventTrigger.triggers.Add(entry_Click);
    }
    
    private void OnClickEvent()
    {
        // A tap with this item's synthesis partner selected combines the two.
        ItemSynthesis();
        // Reads popItemNumber after ItemSynthesis, which may have changed it to the completed
        // item's number.
        OnClickItemImageChange(gameManager.popItemNumber);
    }
    
    private void ItemSynthesis()
    {
        // Combines only when the selected item is this item's synthesisNumber; any other selection
        // leaves everything unchanged.
        if(UserData.selectedItem != itemData.synthesisNumber) return;
        
        Hide();
        
        // Both source items are removed before the completed item is added, and a flag
        // "ItemSynthesis<n>Get" is set, so completion 20 sets "ItemSynthesis20Get".
        gameManager.LostItem(itemData.itemNumber);
        gameManager.LostItem(itemData.synthesisNumber);
        gameManager.GetItem(itemData.completionNumber, true);
        
        UserData.SetFlag("ItemSynthesis" + itemData.completionNumber + "Get", true);
        
        gameManager.popItemNumber = itemData.completionNumber;
    }
    
    private void ItemImageChange(int _itemNumber)
    {
        if(_itemNumber != 14)return;
        // Item 14 shows "ItemGet_14" while "DeriverMinus" is false and "ItemGet_14_1" while it is
        // true.
        if(!UserData.GetFlag("DeriverMinus"))
        {
            itemImage.sprite = GameManager.iconAtlasSprite.GetSprite("ItemGet_" + _itemNumber);
            itemImage.SetNativeSize();
        }
        else
        {
            itemImage.sprite = GameManager.iconAtlasSprite.GetSprite("ItemGet_" + _itemNumber + "_1");
            itemImage.SetNativeSize();
        }
    }
    
    private void OnClickItemImageChange(int _itemNumber)
    {
	    if(_itemNumber != 14)return;
	    
        // Each click on item 14 inverts the flag, so two clicks bring back the first sprite.
        if(!UserData.GetFlag("DeriverMinus"))
        {
            UserData.SetFlag("DeriverMinus", true);
        }
        else
        {
            UserData.SetFlag("DeriverMinus", false);
        }
        
        ItemImageChange(_itemNumber);
    }
}

/*
 * Keeps the new-item badge on a tune menu button current. A CategoryParent button sums the new
 * items of every tune type in tuneCar; a Category button counts only the type at its IndexHolder
 * index. Counts come from NewItemsManager for the car CarSelector currently holds. They are redone
 * on enable, on each car load and when a tune product is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NewItemsSetter : MonoBehaviour
{
    public enum ButtonType { CategoryParent, Category }
    public ButtonType buttonType;
    public TuneCar tuneCar;
    public CarSelector carSelector;
    public NewItemsManager newItemsManager;
    Text newItemCountText;
    GameObject newItemIcon;
    IndexHolder indexHolder;
    CarSpecs carSpecs;

    private void Awake()
    {
        // Needs a child NewItemIcon with a Text child named Text.
        newItemCountText = transform.FindChild("NewItemIcon/Text").GetComponent<Text>();
        newItemIcon = transform.FindChild("NewItemIcon").gameObject;
        indexHolder = GetComponent<IndexHolder>();
    }

    private void OnEnable()
    {
        EventManager.OnCarLoaded += NewCarLoaded;
        EventManager.OnTuneProductClickedForNewItemChange += DealWithCategoryItemCountIconOnProductClick;
        // Recounting on each enable covers clicks made while this button was hidden.
        DealWithNewItemCounts();
    }

    private void OnDisable()
    {
        EventManager.OnCarLoaded -= NewCarLoaded;
        EventManager.OnTuneProductClickedForNewItemChange -= DealWithCategoryItemCountIconOnProductClick;
    }

    void DealWithNewItemCounts()
    {
        // Read again on every count so the badge follows the selected car; the carGO passed to
        // NewCarLoaded is not used.
        carSpecs = carSelector._car.GetComponent<CarSpecs>();
        int totalNewItems = 0;

        if (buttonType == ButtonType.CategoryParent)
        {
            foreach (TuneType item in tuneCar.tuneType)
            {
                totalNewItems += GetItemCountForCurrentTuneType(item);
            }
        }
        else if (buttonType == ButtonType.Category)
        {
            totalNewItems += GetItemCountForCurrentTuneType(tuneCar.tuneType[indexHolder.index]);
        }
        newItemCountText.text = totalNewItems.ToString();
        SetNewItemCountIconVisibility(totalNewItems);
    }

    int GetItemCountForCurrentTuneType(TuneType item)
    {
        IList list = carSpecs.tuneTypeDict[item.tuneType];
        // The car's product list becomes a TuneBase array so GetNewItemCount can check each item's
        // unlock level.
        TuneBase[] productList = carSpecs.GetTuneBaseArrayForCar(list);
        return newItemsManager.GetNewItemCount(carSpecs, item.tuneType, productList);
    }

    void SetNewItemCountIconVisibility(int totalNewItems)
    {
        // The count text is still written when it is zero; only the icon is hidden.
        if (totalNewItems == 0)
        {
            newItemIcon.SetActive(false);
        }
        else
        {
            newItemIcon.SetActive(true);
        }
    }

    void NewCarLoaded(GameObject carGO){
       DealWithNewItemCounts();
    }

    private void DealWithCategoryItemCountIconOnProductClick(TuneType.tuneTypeEnum tuneType){
        // A CategoryParent button sums all categories, so it always recounts; a category recounts
        // only when its tune type matches the clicked product.
        if(buttonType == ButtonType.CategoryParent || tuneType == tuneCar.tuneType[indexHolder.index].tuneType){
            {
                DealWithNewItemCounts();
            }
        }
    }
}

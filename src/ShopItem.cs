/*
 * A button for one store product. Purchaser.SetPriceLabels calls Init to fill the labels and hook
 * the click, and a click forwards productId to the scene's Purchaser.Buy. After a matching
 * purchase, Purchaser.ProcessPurchase calls ApplyPurchase, which adds the item's coins and
 * refreshes the main menu. Init and ApplyPurchase are virtual so subclasses can change the display
 * or the reward.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ShopItem : MonoBehaviour
{
    [HideInInspector]
    public string productId;

    public Text lblDescription;
    public Text lblCost;

    public virtual void Init(string productId, string description, string cost)
    {
        this.productId = productId;

        this.lblDescription.text = description;
        this.lblCost.text = cost;

        this.GetComponent<Button>().onClick.AddListener(() => {
            OnBuyClicked();
        });
    }

    public void OnBuyClicked()
    {
        // productId is null until Init runs, so clicks before then do nothing.
        if (productId == null)
        {
            Debug.LogWarning("ProductId not set");
            return;
        }
        FindObjectOfType<Purchaser>().Buy(productId);
    }

    public virtual void ApplyPurchase(Purchaser.Item item)
    {
        PrefsHelper.AddMoney(item.coins);

        //  UI Update for Goodies!
        FindObjectOfType<MainMenuController>().UpdateUI();

        Log.i("adding coins");

        UIMessage.Show("Money added!");
    }
}

/*
 * Credits in-app gem purchases. When a purchase completes, the product id is matched to a fixed
 * gem amount, that amount is added to ShopManager's gem total, and the ShopUI component on the
 * assigned object is refreshed.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager: MonoBehaviour {

    public GameObject ShopUI;

    //if the product has been correctly purchased, print
    public void OnPurchaseCompleted(Product product)
    {
        if(product.definition.id != null)
        {
            // Ids must match the product catalog exactly. For example, "gem.100" credits 100 gems
            // and then refreshes the shop display.
            switch(product.definition.id)
            {
                        case "gem.45":
                            print("Successfully purchased 45 Gems!!");
                            ShopManager.Instance.Gem += 45;
                            ShopUI.GetComponent<ShopUI>().UpdateUI();
                            break;
                        case "gem.100":
                            print("Successfully purchased 100 Gems!!");
                            ShopManager.Instance.Gem += 100;
                            ShopUI.GetComponent<ShopUI>().UpdateUI();
                            break;
                        case "gem.300":
                            print("Successfully purchased 300 Gems!!");
                            ShopManager.Instance.Gem += 300;
                            ShopUI.GetComponent<ShopUI>().UpdateUI();
                            break;
                        // Unknown ids only log a message and credit nothing.
                        default:
                            print("This Product does not exist");
                            break;
            }
        }
    }
}

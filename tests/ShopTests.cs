/*
 * Tests the in-app shop and the unlocks it drives. Build lays out a menu scene with labels,
 * messages, the loading overlay, a Purchaser with three products, a garage of two cars costing 50
 * and 100, and two map locks; Menu loads it and runs one frame. Purchases are paid by arming
 * UnityPurchasing.PayNextPurchase first, and reloading the menu shows what was stored.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests : EngineTest
{
    Text money, message, loadingText;
    GameObject loading, shop;
    Purchaser purchaser;
    ShopItem coins, vehicles, maps;
    UnlockableItemsRotator rotator;
    GameObject[] locks;

    static GameObject Under(string name, GameObject parent)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        return g;
    }

    static T Item<T>() where T : ShopItem
    {
        var s = Make<T>();
        s.lblDescription = Make<Text>();
        s.lblCost = Make<Text>();
        return s;
    }

    void Menu()
    {
        EngineLoop.Load(Build);
        EngineLoop.Frame();
    }

    // The menu scene: labels, messages, loading overlay, shop, garage and map screen.
    void Build()
    {
        var menu = Make<MainMenuController>();
        money = menu.lblMoney = Make<Text>();
        menu.lblXP = Make<Text>();
        var ui = Make<UIMessage>();
        ui.messagePanel = new GameObject();
        message = ui.messageText = Make<Text>();
        loading = Make<UILoading>().loadingGameObject = new GameObject();
        loadingText = Under("text", loading).AddComponent<Text>();
        loading.SetActive(false);
        purchaser = Make<Purchaser>();
        purchaser.btnIAP = Make<Button>().gameObject;
        shop = purchaser.ShopPanel = new GameObject();
        // The close button sits at Panel/Close under the shop, the path the first test clicks
        // through.
        Under("Close", Under("Panel", shop)).AddComponent<Button>();
        shop.SetActive(false);
        purchaser.items = new[]
        {
            new Purchaser.Item { productId = "coins", coins = 500, description = LANG.Key.DONE, shopItem = coins = Item<ShopItem>() },
            new Purchaser.Item { productId = "vehicles", shopItem = vehicles = Item<UnlockVehiclesShopItem>() },
            new Purchaser.Item { productId = "maps", shopItem = maps = Item<UnlockMapShopItem>() },
        };
        // The vehicle unlocker uses the Button on the vehicles shop item, the same one Click
        // invokes.
        purchaser.gameObject.AddComponent<UnlockVehiclesController>().unlockButton = vehicles.GetComponent<Button>();
        Make<VehicleSelection>();
        rotator = Make<UnlockableItemsRotator>();
        rotator.lockImage = new GameObject();
        rotator.items = new[] { Make<UnlockableItem>(), Make<UnlockableItem>() };
        rotator.items[0].id = "car0";
        rotator.items[0].cost = 50;
        rotator.items[1].id = "car1";
        rotator.items[1].cost = 100;
        locks = new[] { new GameObject(), new GameObject() };
        Make<MapSelector>().mapLocks = locks;
    }

    static void Click(Component c) => c.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void ShopShowsPricesAndOpensOnRequest()
    {
        Purchaser.REQUEST_DIALOG = true;
        Menu();
        // The coins item shows the LANG.Key.DONE text and 0 USD; with REQUEST_DIALOG set, the shop
        // opens by itself.
        Assert.Equal(new[] { "Done", "0 USD" }, new[] { coins.lblDescription.text, coins.lblCost.text });
        Assert.True(purchaser.btnIAP.activeSelf && shop.activeSelf);
        Click(shop.transform.Find("Panel/Close"));
        Assert.False(shop.activeSelf);
        Click(purchaser.btnIAP.transform);
        Assert.True(shop.activeSelf);
    }

    [Fact]
    public void OnlyAPaidKnownProductAddsCoins()
    {
        Menu();
        Click(coins);
        // An unpaid click shows no loading overlay and adds no money.
        Assert.False(loading.activeSelf);
        UnityPurchasing.PayNextPurchase();
        // An unknown id adds nothing and leaves the armed payment for the coins click that
        // follows, which adds 500.
        purchaser.Buy("unknown");
        Assert.False(loading.activeSelf);
        Assert.Equal("0", money.text);
        Click(coins);
        Assert.Equal(new[] { "500", "Money added!" }, new[] { money.text, message.text });
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // RestorePurchases reports through the console, so Console.Out is captured around the
        // call.
        System.Console.SetOut(log);
        purchaser.RestorePurchases();
        System.Console.SetOut(console);
        Assert.Contains("Not supported on this platform", log.ToString());
    }

    [Fact]
    public void PaidVehiclesUnlockTheGarage()
    {
        Menu();
        rotator.Next();
        Assert.True(rotator.lockImage.activeSelf);
        UnityPurchasing.PayNextPurchase();
        Click(vehicles);
        // Paying for vehicles on the locked second car unlocks it, hides the shop item and selects
        // car1; after a reload, the purchaser is disabled and the item stays hidden.
        Assert.False(rotator.lockImage.activeSelf || vehicles.gameObject.activeSelf);
        Assert.Equal("car1", VehicleSelection.SELECTED_VEHICLE_ID);
        SceneManager.LoadScene("menu");
        Menu();
        Assert.False(purchaser.enabled || vehicles.gameObject.activeSelf);
    }

    [Fact]
    public void GarageUnlocksAboveCostOrOnceUnlocked()
    {
        GameController.AddXP(100);
        Menu();
        // With 100 XP the car costing 50 shows no lock while the one costing 100 does, and the
        // selected index stays 0.
        Assert.False(rotator.lockImage.activeSelf);
        rotator.Next();
        Assert.False(rotator.items[0].gameObject.activeSelf);
        Assert.True(rotator.lockImage.activeSelf && rotator.items[1].gameObject.activeSelf);
        Assert.Equal(0, VehicleSelection.SELECTED_VEHICLE_INDEX);
        rotator.items[1].Unlock();
        EngineLoop.Clear();
        Menu();
        // After car1 is unlocked and the scene rebuilt, Previous from the first car lands on car1
        // and selects it.
        rotator.Previous();
        Assert.False(rotator.lockImage.activeSelf);
        Assert.Equal(1, VehicleSelection.SELECTED_VEHICLE_INDEX);
    }

    [Fact]
    public void MapsOpenOneByOneOrAllWhenPaid()
    {
        UnlockMapShopItem.UnlockMap(1);
        Menu();
        // UnlockMap(1) hides locks[1] but not locks[0]; paying for maps hides locks[0] too.
        Assert.True(locks[0].activeSelf && !locks[1].activeSelf);
        UnityPurchasing.PayNextPurchase();
        Click(maps);
        Assert.False(locks[0].activeSelf);
        Assert.Equal("Done", message.text);
    }

    [Fact]
    public void LoadingOverlaysShowAndClose()
    {
        Menu();
        UILoading.Show("x");
        Assert.True(loading.activeSelf);
        // The overlay shows its fixed Loading... text rather than the string passed to Show.
        Assert.Equal("Loading...", loadingText.text);
        UILoading.Close();
        var panel = Make<LoadingPanel>();
        panel.lblLoading = Make<Text>();
        panel.Show("wait");
        Assert.Equal("wait", panel.lblLoading.text);
        panel.Close();
        Assert.False(loading.activeSelf || panel.gameObject.activeSelf);
        // Show with no argument brings the panel back after Close.
        panel.Show();
        Assert.True(panel.gameObject.activeSelf);
    }
}

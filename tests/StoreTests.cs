/*
 * Drives the Purchaser in the BusSelection scene and checks the store's printed answers and the
 * PlayerPrefs keys. The answersPaid switch, which Play sets to false before each test, decides
 * whether a purchase is answered as paid.
 */
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Store : Play
{
    [Fact]
    public void EveryPurchaseIsAnsweredUnpaidAndUnlocksNothing()
    {
        Load("BusSelection");
        var purchaser = Find<Purchaser>();
        purchaser.BuyConsumable();
        purchaser.BuyNonConsumable();
        purchaser.BuySubscription();
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'consumable'", Printed);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.quatenix.commercial.bus.driving.transport.unlockall'", Printed);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'subscription'", Printed);
        // GetInt's defaults make an absent key read as 1 here and 0 below, so each check passes
        // whether or not the key was written.
        Assert.Equal(1, PlayerPrefs.GetInt("totalLevels", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("InAppDone"));
    }

    [Fact]
    public void OnlyAPaidUnlockAllOpensEveryLevel()
    {
        // This must be set before the scene loads, so the purchase made there is answered as paid.
        UnityPurchasing.answersPaid = true;
        Load("BusSelection");
        Find<Purchaser>().BuyNonConsumable();
        Assert.Equal(1, PlayerPrefs.GetInt("InAppDone"));
        Load("LevelSelection");
        // After a paid unlock, every lock object on the selection screen must be inactive.
        Shown(false, Find<LevelSelectionScript>().locks);
    }

    [Fact]
    public void BuyingOrRestoringBeforeTheStoreIsReadyIsRefused()
    {
        // These fields are static, so they outlive scene loads and earlier tests; nulling them
        // makes Purchaser count as uninitialized.
        foreach (var field in new[] { "m_StoreController", "m_StoreExtensionProvider" }) // a new run of the app
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The scene is loaded without Scenes.Open and the Purchaser is added by hand, so buying
        // and restoring run before initialization.
        Application.LoadLevel("BusSelection");
        var purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        purchaser.BuyNonConsumable();
        purchaser.RestorePurchases();
        Assert.Contains("BuyProductID FAIL. Not initialized.", Printed);
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Printed);

        // Once one frame runs, initialization finishes, as the OnInitialized line confirms.
        Host.Frame(0);
        Assert.Contains("OnInitialized: PASS", Printed);
        purchaser.RestorePurchases();
        // Restoring is refused on this platform even after initialization, so the message names
        // the current one.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Printed);
    }
}

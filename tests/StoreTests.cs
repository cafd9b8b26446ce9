/*
 * Runs purchases through IAPManager and checks what the player ends up with in the saved files.
 * Without the time server a purchase shows a connection error. With it running, purchases are
 * declined unless the static UnityPurchasing.purchasesPaid flag is set, and paid ones grant gems,
 * blueprints, staff and Variables values.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// xUnit makes one instance per test, so no Game is shared between tests.
    /// </summary>
    readonly Game game = new Game();

    [Fact]
    public void OfflineAPurchaseAsksForTheConnection()
    {
        // No time server is started here, so the purchase must stop at the connection error and
        // hide the loading background.
        string shown = game.Run(1, "load 2", "IAPLoadingBG SetActive true", "IAPManager Buy250Gems", "show PopupErrorBoxCanvas", "show IAPLoadingBG");
        Assert.Contains("text \"Please check your connection.\"", shown);
        Assert.Contains("IAPLoadingBG: inactive", shown);
    }

    [Fact]
    public void OnlineTheStoreDeclinesUnpaidPurchases()
    {
        // Disposing the server at the end of the using block stops it, so it cannot leak into the
        // next test.
        using (Game.StartTimeServer().Server)
        {
            string shown = game.Run(1, "load 2", "IAPLoadingBG SetActive true", "IAPManager Buy25000Gems", "show IAPLoadingBG", "IAPManager RestorePurchases");
            Assert.Contains("PurchaseFailureReason: PaymentDeclined", shown);
            Assert.Contains("IAPLoadingBG: inactive", shown);
            Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", shown);
            // A declined purchase leaves the saved gem count at 0.
            Assert.Equal(0, game.Player(game.Persistent(".Shader15")).gem);
        }
    }

    [Fact]
    public void APaidPurchaseGrantsItsProduct()
    {
        using (Game.StartTimeServer().Server)
        {
            // The flag is static and is reset in finally, so even a failing Run leaves later tests
            // with an unpaid store.
            UnityPurchasing.purchasesPaid = true;
            try
            {
                game.Run(1, "load 2", "IAPManager Buy1500Gems", "IAPManager Buy250Gems", "IAPManager BuyUltimateBreakRoom", "IAPManager BuyVenus", "IAPManager BuyComboPack");
            }
            finally
            {
                UnityPurchasing.purchasesPaid = false;
            }
            PlayerData player = game.Player(game.Persistent(".Shader15"));
            // 1750 is 1500 + 250 from the two gem packs, so the other purchases add no gems to the
            // saved total.
            Assert.Equal(1750, player.gem);
            Assert.Equal(5, player.roomBlueprint.Single(blueprint => blueprint.blueprintName == "Ultimate Break Room").blueprintAmount);
            Staff venus = JsonUtility.FromJson<StaffData>(File.ReadAllText(game.Persistent(".Shader16"))).staff.Single();
            // Venus is saved with 150 stamina and floor number -1.
            Assert.Equal(("Venus", 150, -1), (venus.staffName, venus.stamina, venus.floorNumber));
            Variables variables = Object.FindObjectOfType<Variables>();
            // The paid run must leave these spawn-time ranges at 5 to 10 and 8 to 15.
            Assert.Equal((5f, 10f, 8f, 15f), (variables.patientEnterHospitalTimeMin, variables.patientEnterHospitalTimeMax, variables.consumerEnterHospitalTimeMin, variables.consumerEnterHospitalTimeMax));
        }
    }
}

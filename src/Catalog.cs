/*
 * Keeps the store catalog as a single instance that is built on first use. The first read of
 * Instance fills seven vehicle products and four money packs. It also holds two product id
 * strings, one for removing ads and one for unlocking every vehicle. Other code reads the arrays
 * by index, and GetVehicleProduct maps a ProductId value straight to an array slot.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.IO;

public class Catalog
{
    private static Catalog _instance;

    public static Catalog Instance
    {
        get
        {
            // The instance is created only on the first access and Init runs once right after it,
            // so every later read returns the same filled arrays.
            if (_instance == null)
            {
                _instance = new Catalog();
                _instance.Init();
            }
            return _instance;
        }
    }

    public VehicleProduct[] vehicleProducts;
    public MoneyProduct[] moneyProducts;

    public string unlockAds = "com.ixmelix.drivingschool3d.unlock_ads";
    public string unlockAllVehicles = "com.ixmelix.drivingschool3d.unlock_vehicles";

    /// <summary>
    /// The order of these members is the array index that GetVehicleProduct uses: GOLF_GTI (0)
    /// reads vehicleProducts[0] and S_COUPE (6) reads vehicleProducts[6], so reordering either side
    /// breaks the mapping.
    /// </summary>
    public enum ProductId
    {
        GOLF_GTI,
        CORVETTE,
        BMW_M3,
        FERRARI,
        HUMMER,
        R8,
        S_COUPE,
    }

    public enum MoneyProductId
    {
        STARTER,
        PRO,
        VETERAN,
        MASTER
    }

    private void Init()
    {



        // The size 7 matches the seven ProductId members, so adding a vehicle needs both a new
        // slot here and a new enum member in the same position.
        vehicleProducts = new VehicleProduct[7];

        vehicleProducts[0] = VehicleProduct.Create("golf", "com.ixmelix.drivingschool3d.vehicle0", ProductType.NonConsumable);
        vehicleProducts[1] = VehicleProduct.Create("corvette", "com.ixmelix.drivingschool3d.vehicle1", ProductType.NonConsumable);
        vehicleProducts[2] = VehicleProduct.Create("bmwm3", "com.ixmelix.drivingschool3d.vehicle2", ProductType.NonConsumable);
        vehicleProducts[3] = VehicleProduct.Create("ferrari", "com.ixmelix.drivingschool3d.vehicle3", ProductType.NonConsumable);
        vehicleProducts[4] = VehicleProduct.Create("hummer", "com.ixmelix.drivingschool3d.vehicle4", ProductType.NonConsumable);
        vehicleProducts[5] = VehicleProduct.Create("r8", "com.ixmelix.drivingschool3d.vehicle5", ProductType.NonConsumable);
        vehicleProducts[6] = VehicleProduct.Create("scoupe", "com.ixmelix.drivingschool3d.vehicle6", ProductType.NonConsumable);


        // There are four packs, in the same order as the four MoneyProductId members.
        moneyProducts = new MoneyProduct[4];

        moneyProducts[0] = MoneyProduct.Create("com.ixmelix.drivingschool3d.moneypack1", "STARTER", 450, false);
        moneyProducts[1] = MoneyProduct.Create("com.ixmelix.drivingschool3d.moneypack2", "PRO", 1100, false);
        moneyProducts[2] = MoneyProduct.Create("com.ixmelix.drivingschool3d.moneypack3", "VETERAN", 2300, false);
        moneyProducts[3] = MoneyProduct.Create("com.ixmelix.drivingschool3d.moneypack4", "MASTER", 4800, true);
    }

    /// <summary>
    /// The enum is cast to its index with no bounds check, so a ProductId value outside 0..6 makes
    /// the array access throw.
    /// </summary>
    public VehicleProduct GetVehicleProduct(ProductId id)
    {
        return vehicleProducts[(int)id];
    }

}

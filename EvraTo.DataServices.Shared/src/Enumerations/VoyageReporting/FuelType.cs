/*
 * Fuel names for voyage reports; several differ only by case, such as FUELOIL and FuelOil, so name
 * matching must respect case.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum FuelType
    {
        Biodiesel,
        COEMARINEDIESELOIL,
        Cargo,
        CargoBoilOff,
        Diesel,
        DieselGasOil,
        FUELOIL,
        FuelOil,
        FuelOilROB,
        GASOLINE,
        GasOil,
        Gasoline,
        Kerosene,
        L,
        LNGCARGO,
        LOWSULPHURFUELOIL,
        LSNG,
        LiquifiedNaturalGas,
        LowSulfurFuelOil,
        MainBunker,
        SludgePumpedIn,
    }
}

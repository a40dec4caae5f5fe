/*
 * Kinds of bunker and tank fluid, mixing long names with short codes such as FO, DO, GO and LO. FW
 * and FreshWater are still separate members with different values.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum BunkerFuelType
    {
        BILGE,
        CrudeoilBunker,
        DieselBunker,
        DieselService,
        FW,
        FreshWater,
        FreshwaterService,
        FueloilBunker,
        FueloilService,
        GO_Sulfur,
        GasoilBunker,
        LPG,
        MethanolOSV,
        SEWAGE,
        SLUDGE,
        ShipsStorage,
        FO,
        DO,
        GO,
        LO,
        LSFO,
        LNG,
    }
}

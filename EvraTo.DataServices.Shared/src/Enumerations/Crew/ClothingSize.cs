/*
 * Clothing sizes marked obsolete, so any use raises a compiler warning; XS is 7 rather than coming
 * before Small.
 */
using System;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    [Obsolete("Please use the CrwBoilerSuit table in Shipsure to retrieve the available clothing sizes")]
    public enum ClothingSize
    {
        Small = 1,
        Medium = 2,
        Large = 3,
        XL = 4,
        XXL = 5,
        XXXL = 6,
        XS = 7,
    }
}

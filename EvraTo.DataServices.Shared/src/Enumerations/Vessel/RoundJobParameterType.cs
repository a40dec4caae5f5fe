/*
 * Text (0), TEXT (7) and Text_String (8) are separate members, as are NUMBER (4) and Number (5).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RoundJobParameterType
    {
        Text,
        Numeric,
        Char,
        Decimal,
        NUMBER,
        Number,
        Number_Numeric,
        TEXT,
        Text_String,
    }
}

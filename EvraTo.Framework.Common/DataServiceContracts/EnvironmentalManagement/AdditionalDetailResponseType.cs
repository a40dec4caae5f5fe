/*
 * Lists response kinds; each gets an implicit number from its position, 0 to 5.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.EnvironmentalManagement
{
    public enum AdditionalDetailResponseType
    {
        UsedDefinedList,
        UserDefinedList,
        Date,
        Numeric,
        Text,
        YesNo,
    }
}

/*
 * Lists the data-type settings of a bank file, values 0 to 13 by position. Each Name repeats its
 * member name, and each member has its own key value. The keys rise but skip numbers, so neither
 * key nor value can be computed from the other.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum BankFileDataType
    {
        [EnumValueData(Name = "DEFAULT_VALUE", KeyValue = "SYST00000035")]
        DEFAULT_VALUE,
        [EnumValueData(Name = "FROM_DATABASE", KeyValue = "SYST00000036")]
        FROM_DATABASE,
        [EnumValueData(Name = "PAD_WITH_SPACES", KeyValue = "SYST00000037")]
        PAD_WITH_SPACES,
        [EnumValueData(Name = "EXTRACT_BEN_FIRST_NAME", KeyValue = "SYST00000038")]
        EXTRACT_BEN_FIRST_NAME,
        [EnumValueData(Name = "EXTRACT_BEN_MIDDLE_NAME", KeyValue = "SYST00000039")]
        EXTRACT_BEN_MIDDLE_NAME,
        [EnumValueData(Name = "EXTRACT_BEN_LAST_NAME", KeyValue = "SYST00000040")]
        EXTRACT_BEN_LAST_NAME,
        [EnumValueData(Name = "LOOKUP", KeyValue = "SYST00000041")]
        LOOKUP,
        [EnumValueData(Name = "PAD_WITH_ZEROS", KeyValue = "SYST00000043")]
        PAD_WITH_ZEROS,
        /// <summary>
        /// Value 8, not 0. The type's default is DEFAULT_VALUE, so an unset field of this type does
        /// not mean NULL_VALUE.
        /// </summary>
        [EnumValueData(Name = "NULL_VALUE", KeyValue = "SYST00000044")]
        NULL_VALUE,
        [EnumValueData(Name = "AUTO_SEQUENCE_NUMBER_4", KeyValue = "SYST00000046")]
        AUTO_SEQUENCE_NUMBER_4,
        [EnumValueData(Name = "IF_USD", KeyValue = "SYST00000047")]
        IF_USD,
        [EnumValueData(Name = "IF_PHP", KeyValue = "SYST00000048")]
        IF_PHP,
        [EnumValueData(Name = "NO_OF_TXs", KeyValue = "SYST00000052")]
        NO_OF_TXs,
        [EnumValueData(Name = "TOTAL_AMOUNT", KeyValue = "SYST00000053")]
        TOTAL_AMOUNT,
    }
}

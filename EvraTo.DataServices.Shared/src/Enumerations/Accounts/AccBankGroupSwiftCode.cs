/*
 * Bank group codes, 26 members numbered 0 to 25 in declaration order. Every KeyValue equals its
 * member identifier, and Name holds the readable bank label. Inserting a member mid-list renumbers
 * every later member, so any stored integer values would shift; appending at the end keeps them.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccBankGroupSwiftCode
    {
        /// <summary>
        /// This and several other KeyValues have six characters, only the bank and country parts of
        /// a SWIFT code, so code that reads KeyValue must not assume one fixed length.
        /// </summary>
        [EnumValueData(Name = "Citibank GB", KeyValue = "CITIGB")]
        CITIGB,
        [EnumValueData(Name = "Citibank SG", KeyValue = "CITISG")]
        CITISG,
        /// <summary>
        /// Eight-character KeyValues like this carry the full bank, country and location parts of a
        /// SWIFT code, so lengths in this list vary between six and eight.
        /// </summary>
        [EnumValueData(Name = "Danske - Denmark", KeyValue = "DABADKKK")]
        DABADKKK,
        [EnumValueData(Name = "DNB Norway", KeyValue = "DNBANOKK")]
        DNBANOKK,
        [EnumValueData(Name = "Berenberg", KeyValue = "BEGODEHH")]
        BEGODEHH,
        [EnumValueData(Name = "Bremer Landesbank", KeyValue = "BRLADE22")]
        BRLADE22,
        [EnumValueData(Name = "Hamburg Commercial Bank", KeyValue = "HSHNDEHH")]
        HSHNDEHH,
        [EnumValueData(Name = "Unicreditbank AG HypoVereinsbank", KeyValue = "HYVEDEMM")]
        HYVEDEMM,
        [EnumValueData(Name = "Warburg Bank", KeyValue = "WBWCDEHH")]
        WBWCDEHH,
        [EnumValueData(Name = "Ostfriesische Volksbank Leer", KeyValue = "GENODEF1")]
        GENODEF1,
        [EnumValueData(Name = "HSBC Asia", KeyValue = "HSBCPHMM")]
        HSBCPHMM,
        [EnumValueData(Name = "BPI Bank", KeyValue = "BOPIPHMM")]
        BOPIPHMM,
        [EnumValueData(Name = "HSBC India", KeyValue = "HSBCINBB")]
        HSBCINBB,
        [EnumValueData(Name = "Citibank Turkey", KeyValue = "CITITR")]
        CITITR,
        [EnumValueData(Name = "Citibank Romania", KeyValue = "CITIRO")]
        CITIRO,
        [EnumValueData(Name = "Citibank Denmark", KeyValue = "CITIDK")]
        CITIDK,
        [EnumValueData(Name = "HSBC France", KeyValue = "CCFRFRPP")]
        CCFRFRPP,
        [EnumValueData(Name = "Citibank Norway", KeyValue = "CITINO")]
        CITINO,
        [EnumValueData(Name = "Citibank Germany", KeyValue = "CITIDE")]
        CITIDE,
        [EnumValueData(Name = "Citibank Greece", KeyValue = "CITIGR")]
        CITIGR,
        [EnumValueData(Name = "HSBC UAE", KeyValue = "BBMEAEAD")]
        BBMEAEAD,
        [EnumValueData(Name = "Citibank US", KeyValue = "CITIUS")]
        CITIUS,
        [EnumValueData(Name = "CyvoFen BACS", KeyValue = "BOFSGB")]
        BOFSGB,
        [EnumValueData(Name = "Royal Bank Canada", KeyValue = "ROYCCAT2")]
        ROYCCAT2,
        [EnumValueData(Name = "CyvoFen RBOS", KeyValue = "RBOSGB")]
        RBOSGB,
        /// <summary>
        /// Last member, integer value 25.
        /// </summary>
        [EnumValueData(Name = "CitiBank Brazil", KeyValue = "CITIBRBR")]
        CITIBRBR
    }
}

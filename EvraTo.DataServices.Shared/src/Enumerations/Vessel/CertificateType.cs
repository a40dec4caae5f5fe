/*
 * Certificate kinds; only Permanent and Renewal carry KeyValues, Default is value 0, so an unset
 * field reads as Default, and Certificate, value 7, sits outside the region.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CertificateType
    {
        #region Certificate types which are stored in Lookup table with type as CERT

        [EnumValueData(Name = "")]
        Default = 0,

        [EnumValueData(Name = "Permanent", KeyValue = "Permanent")]
        Permanent = 1,

        [EnumValueData(Name = "Renewal", KeyValue = "Renewal")]
        Renewal = 2,
        Historic = 3,
        Main = 4,
        Perpetual = 5,
        TimeLimited = 6,

        #endregion

        Certificate = 7,
    }
}

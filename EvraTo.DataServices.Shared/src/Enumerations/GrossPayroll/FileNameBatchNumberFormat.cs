/*
 * Holds the one batch-number format, NN, with value 0 and a key code, so it is also the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum FileNameBatchNumberFormat
    {
        [EnumValueData(Name = "NN", KeyValue = "SYST00000282")]
        NN = 0,
    }
}

/*
 * Lists the export file templates, values 0 to 7 in member order, each with a display name and a
 * key value. Here the keys run in step with position, from SYST00000001 for value 0 to
 * SYST00000008 for value 7.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum ApsExportFileTemplate
    {
        [EnumValueData(Name = "BDO Bank File", KeyValue = "SYST00000001")]
        BDOBankFile,
        [EnumValueData(Name = "BPI Bank File", KeyValue = "SYST00000002")]
        BPIBankFile,
        [EnumValueData(Name = "PNB Bank File", KeyValue = "SYST00000003")]
        PNBBankFile,
        [EnumValueData(Name = "Indian ICICI", KeyValue = "SYST00000004")]
        IndianICICI,
        [EnumValueData(Name = "Ukraine Pivdennyi Bank", KeyValue = "SYST00000005")]
        UkrainePivdennyiBank,
        [EnumValueData(Name = "HSBC Bank File", KeyValue = "SYST00000006")]
        HSBCBankFile,
        [EnumValueData(Name = "ShipMoney Bank File", KeyValue = "SYST00000007")]
        ShipMoneyBankFile,
        /// <summary>
        /// Last member, value 7, so a template appended after it takes 8 without renumbering the
        /// others.
        /// </summary>
        [EnumValueData(Name = "Standard Bank File", KeyValue = "SYST00000008")]
        StandardBankFile
    }
}

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static partial class Enumerations
    {
        /// <summary>
        /// Inspection types the inspection lists and dashboards filter by; keyed through
        /// EnumsHelper.GetKeyValue.
        /// </summary>
        public enum InspectionType
        {
            BunkerLog,
            CargoTransfers,
            COC,
            CocRenewalSurvey,
            ISMTMSA,
            OilFuelTransfer,
            OMV,
            PSC,
            PSCJoint,
            VesselCompanyInspectionReport,
            VIR
        }
    }
}

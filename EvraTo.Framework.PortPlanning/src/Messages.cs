/*
 * Holds the fixed user-facing text of the port planning module as string constants: validation
 * messages for a voyage or vessel setup that lacks a required section, tooltip texts for the
 * certificates and orders info icons, and a generic empty-result message.
 */
namespace EvraTo.Framework.PortPlanning
{
    public static class Messages
    {
        /// <summary>
        /// These are const fields, so the compiler copies each value into every assembly that uses
        /// it, and a text change only shows there after those assemblies are rebuilt.
        /// </summary>
        public const string VoyageSetupIsCargoDetailMissingMessage = "Cargo details is mandatory.";
        public const string VoyageSetupIsDraftDetailMissingMessage = "Draft details are mandatory.";
        public const string VoyageSetupIsEquipmentCountDetailMissingMessage = "Any one running equipment type is mandatory.";
        public const string VoyageSetupIsFreshWaterDetailMissingMessage = "Any one fresh water tank is mandatory.";
        public const string VoyageSetupIsFWTypeDetailMissingMessage = "Fresh water type is mandatory.";
        public const string VoyageSetupIsFuelDetailMissingMessage = "Any one fuel tank type (FO, DO, GO, LSFO, LNG) is mandatory.";
        public const string VoyageSetupIsMarpolTankDetailMissingMessage = "Any one marpol tank is mandatory.";
        public const string VoyageSetupIsLuboilTypeDetailMissingMessage = "Lube oil type is mandatory.";
        public const string VoyageSetupIsPropellerDetailMissingMessage = "Propeller details is mandatory.";
        public const string VoyageSetupIsVesselDesignParameterDetailMissingMessage = "Enter all mandatory fields of vessel design parameters.";
        public const string PleaseAddCompulsoryFieldsMessage = "Please add compulsory fields in vessel setup";
        /// <summary>
        /// The one-month range here and the "irrespective of the ETA and ETD" wording in the orders
        /// text describe which rows the lists hold, so they should stay matched to how those lists
        /// are selected.
        /// </summary>
        public const string CertificatesInfoIconText = "The following is the list of certificates which are overdue or are in the one month range of this port call.";
        public const string OrdersInfoIconText = "The following is the list of deliveries which are expected for this port irrespective of the ETA and ETD.";
        public const string NoDetailsFound = "No details found.";
    }
}

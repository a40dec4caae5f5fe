using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    public static class Enumerations
    {
        /// <summary>
        /// The six attributed members appear in order of display name, so their keys are not in
        /// member order.
        /// </summary>
        public enum AnnexIDischargeTypes
        {
            [EnumValueData(Name = "Dirty ballast water", KeyValue = "ENV_MAN00064")]
            DirtyBallastWater,
            [EnumValueData(Name = "Oily bilge water", KeyValue = "ENV_MAN00061")] 
            OilyBilgeWater,
            [EnumValueData(Name = "Oily residues (sludge)", KeyValue = "ENV_MAN00062")] 
            OilyResidues,
            [EnumValueData(Name = "Oily tank washings", KeyValue = "ENV_MAN00063")] 
            OilyTankWashings,
            [EnumValueData(Name = "Other (please specify)", KeyValue = "ENV_MAN00066")] 
            Other,
            [EnumValueData(Name = "Scale and sludge from tank cleaning", KeyValue = "ENV_MAN00065")] 
            SludgeFromTankCleaning,
            /// <summary>
            /// Members from here on have no attribute, and their values continue from 6 through 17.
            /// </summary>
            BilgeWater,
            FormJ,
            IncineratorAshDisposal,
            LightSlop,
            MARPOLOil,
            NoneOilyWater,
            ObstructedOverboardFlow,
            OilFuelTankWashing,
            OilyBilgeWateroverFifteenPPM,
            Prewash,
            SlopstoShoreFacility,
            UnobstructedOverboardFlow,
        }   


        public enum PortRestrictionsType
        {
            [EnumValueData(Name = "Advanced Notifications", KeyValue = "Advanced Notifications")]
            AdvancedNotifications,
            /// <summary>
            /// The member name is plural, while its Name and KeyValue are the singular
            /// "Inadequacy".
            /// </summary>
            [EnumValueData(Name = "Inadequacy", KeyValue = "Inadequacy")]
            Inadequacies,
            CompleteRestrictions,
            IndividualRestrictions,
        }

        /// <summary>
        /// Only AttachmentOutstanding carries attribute data in this enum.
        /// </summary>
        public enum EnvLAndingCountType
        {
            [EnumValueData(Name = "Attachment Outstanding", KeyValue = "AttachmentOutstanding")]
            AttachmentOutstanding,
            Attachment,
            OperationalDischarge,
            OutStandingApprovals,
            WasteLoggedCount,
        }
    }

}

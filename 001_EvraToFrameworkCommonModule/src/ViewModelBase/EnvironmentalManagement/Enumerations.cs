using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement
{
    /// <summary>
    /// Name holds display text and KeyValue the stored key; convert through KeyValue, not the
    /// integer value.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Members are ordered by display name, not key: codes run 64, 61, 62, 63, 66, 65, so a
        /// member's integer value says nothing about its code.
        /// </summary>
        public enum AnnexIDischargeTypes
        {
            [EnumValue(Name = "Dirty ballast water", KeyValue = "ENV_MAN00064")]
            DirtyBallastWater,
            [EnumValue(Name = "Oily bilge water", KeyValue = "ENV_MAN00061")] 
            OilyBilgeWater,
            [EnumValue(Name = "Oily residues (sludge)", KeyValue = "ENV_MAN00062")] 
            OilyResidues,
            [EnumValue(Name = "Oily tank washings", KeyValue = "ENV_MAN00063")] 
            OilyTankWashings,
            [EnumValue(Name = "Other (please specify)", KeyValue = "ENV_MAN00066")] 
            Other,
            [EnumValue(Name = "Scale and sludge from tank cleaning", KeyValue = "ENV_MAN00065")] 
            SludgeFromTankCleaning
        }   


        /// <summary>
        /// The member is plural Inadequacies, while its Name and KeyValue are singular Inadequacy.
        /// </summary>
        public enum PortRestrictionsType
        {
            [EnumValue(Name = "Advanced Notifications", KeyValue = "Advanced Notifications")]
            AdvancedNotifications,
            [EnumValue(Name = "Inadequacy", KeyValue = "Inadequacy")]
            Inadequacies
        }

        public enum EnvLAndingCountType
        {
            [EnumValue(Name = "Attachment Outstanding", KeyValue = "AttachmentOutstanding")]
            AttachmentOutstanding,
        }
    }

}

namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// Names of entity properties, for <see cref="EntityPropertyNameAttribute"/>.
    /// </summary>
    public static class CrewingFieldNames
    {
        /// <summary>
        /// Property names of the Crew entity.
        /// </summary>
        public static class CrewFieldNames
        {
            /// <summary>
            /// The CrewPoolId property.
            /// </summary>
            public const string CrewPoolId = "CrewPoolId";

            /// <summary>
            /// The VesselName property.
            /// </summary>
            public const string VesselName = "VesselName";
        }

        /// <summary>
        /// Property names of the GenerateFormTemplateRequest entity.
        /// </summary>
        public static class GenerateFormTemplateRequestFieldNames
        {
            /// <summary>
            /// The DocumentFileName property.
            /// </summary>
            public const string DocumentFileName = "DocumentFileName";

            /// <summary>
            /// The DocumentScannedGroupId property.
            /// </summary>
            public const string DocumentScannedGroupId = "DocumentScannedGroupId";

            /// <summary>
            /// The DocumentTemplateId property.
            /// </summary>
            public const string DocumentTemplateId = "DocumentTemplateId";

            /// <summary>
            /// The LineUpId property.
            /// </summary>
            public const string LineUpId = "LineUpId";

            /// <summary>
            /// The NotificationTypeId property.
            /// </summary>
            public const string NotificationTypeId = "NotificationTypeId";

            /// <summary>
            /// The PreviewTemplate property.
            /// </summary>
            public const string PreviewTemplate = "PreviewTemplate";

            /// <summary>
            /// The PrintTemplate property.
            /// </summary>
            public const string PrintTemplate = "PrintTemplate";

            /// <summary>
            /// The SendMailAndNotify property.
            /// </summary>
            public const string SendMailAndNotify = "SendMailAndNotify";
        }

        /// <summary>
        /// Property names of the HobGroupReportRuleDetails entity.
        /// </summary>
        public static class HobGroupReportRuleDetailsFieldNames
        {
            /// <summary>
            /// The HobReportRuleId property.
            /// </summary>
            public const string HobReportRuleId = "HobReportRuleId";

            /// <summary>
            /// The ReportMasterRuleDescription property.
            /// </summary>
            public const string ReportMasterRuleDescription = "ReportMasterRuleDescription";

            /// <summary>
            /// The ReportMasterRuleMaxValue property.
            /// </summary>
            public const string ReportMasterRuleMaxValue = "ReportMasterRuleMaxValue";

            /// <summary>
            /// The ReportMasterRuleMinValue property.
            /// </summary>
            public const string ReportMasterRuleMinValue = "ReportMasterRuleMinValue";

            /// <summary>
            /// The ReportMasterRuleName property.
            /// </summary>
            public const string ReportMasterRuleName = "ReportMasterRuleName";

            /// <summary>
            /// The ReportMasterRuleValue property.
            /// </summary>
            public const string ReportMasterRuleValue = "ReportMasterRuleValue";

            /// <summary>
            /// The ReportRuleMasterId property.
            /// </summary>
            public const string ReportRuleMasterId = "ReportRuleMasterId";
        }

        /// <summary>
        /// Property names of the ReportRuleMaster entity.
        /// </summary>
        public static class ReportRuleMasterFieldNames
        {
            /// <summary>
            /// The IsActive property.
            /// </summary>
            public const string IsActive = "IsActive";
        }
    }
}

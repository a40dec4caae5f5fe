namespace EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance
{
    /// <summary>
    /// The values a view of the CrewMaintenance area is opened with.
    /// </summary>
    public class CrewMaintenanceStartParameter
    {
        /// <summary>
        /// Gets or sets AppraisalTitle.
        /// </summary>
        public string AppraisalTitle { get; set; }

        /// <summary>
        /// Gets or sets SharedEntity.
        /// </summary>
        public object SharedEntity { get; set; }

        /// <summary>
        /// Gets or sets Version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets Scale.
        /// </summary>
        public string Scale { get; set; }

        /// <summary>
        /// Gets or sets AfmId.
        /// </summary>
        public string AfmId { get; set; }

        /// <summary>
        /// Gets or sets AnswerId.
        /// </summary>
        public string AnswerId { get; set; }

        /// <summary>
        /// Gets or sets AnswerName.
        /// </summary>
        public string AnswerName { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets QuestionIds.
        /// </summary>
        public System.Collections.Generic.List<string> QuestionIds { get; set; }

        /// <summary>
        /// Gets or sets SectionLevel.
        /// </summary>
        public int SectionLevel { get; set; }
    }
}

namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// The values a view of the Crew area is opened with.
    /// </summary>
    public class CrewMemoNavParam
    {
        /// <summary>
        /// Gets or sets LocalSaveMemoDetails.
        /// </summary>
        public System.Collections.Generic.List<EvraTo.Contracts.Custom.Crew.MemoDetail> LocalSaveMemoDetails { get; set; }

        /// <summary>
        /// Gets or sets FkMatchId.
        /// </summary>
        public string FkMatchId { get; set; }

        /// <summary>
        /// Gets or sets CrewId.
        /// </summary>
        public string CrewId { get; set; }

        /// <summary>
        /// Gets or sets CrewMemoType.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.CrewMemoType CrewMemoType { get; set; }

        /// <summary>
        /// Gets or sets IsLocalSave.
        /// </summary>
        public bool IsLocalSave { get; set; }

        /// <summary>
        /// Gets or sets SaveExecuted.
        /// </summary>
        public System.Action<bool, object, object> SaveExecuted { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}

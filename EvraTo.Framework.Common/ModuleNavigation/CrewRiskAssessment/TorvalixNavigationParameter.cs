using System;
namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// The values a view of the CrewRiskAssessment area is opened with.
    /// </summary>
    public class TorvalixNavigationParameter
    {
        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets SaveExecuted.
        /// </summary>
        public Action<bool> SaveExecuted { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets IsInEditMode.
        /// </summary>
        public bool IsInEditMode { get; set; }

        /// <summary>
        /// Gets or sets PopupOrigin.
        /// </summary>
        public string PopupOrigin { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets SharedObject2.
        /// </summary>
        public object SharedObject2 { get; set; }

        /// <summary>
        /// Gets or sets SharedObjectTarget.
        /// </summary>
        public object SharedObjectTarget { get; set; }

        /// <summary>
        /// Gets or sets Status.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Crew.TorvalixJobStatus Status { get; set; }

        /// <summary>
        /// Gets or sets TypeId.
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        /// Gets or sets DateOfJoining.
        /// </summary>
        public DateTime? DateOfJoining { get; set; }

        /// <summary>
        /// Gets or sets LineUpId.
        /// </summary>
        public string LineUpId { get; set; }

        /// <summary>
        /// Gets or sets DepartureDate.
        /// </summary>
        public DateTime? DepartureDate { get; set; }

        /// <summary>
        /// Gets or sets LineUpPortId.
        /// </summary>
        public string LineUpPortId { get; set; }

        /// <summary>
        /// Gets or sets LineUpPortName.
        /// </summary>
        public string LineUpPortName { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets ServiceIds.
        /// </summary>
        public System.Collections.Generic.List<string> ServiceIds { get; set; }
    }
}

using EvraTo.Contracts.DtoClasses;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The values a view of the EnvironmentalManagement area is opened with.
    /// </summary>
    public class SeempNavParameter
    {
        /// <summary>
        /// Gets or sets Status.
        /// </summary>
        public global::EvraTo.DataServices.Shared.Enumerations.Vessel.SeempStatus? Status { get; set; }

        /// <summary>
        /// Gets or sets CanEditView.
        /// </summary>
        public bool CanEditView { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets GraphDetails.
        /// </summary>
        public List<VoyageSummarySeemp> GraphDetails { get; set; }

        /// <summary>
        /// Gets or sets SharedObj.
        /// </summary>
        public object SharedObj { get; set; }

        /// <summary>
        /// Gets or sets SphId.
        /// </summary>
        public string SphId { get; set; }

        /// <summary>
        /// Gets or sets HasComments.
        /// </summary>
        public bool HasComments { get; set; }

        /// <summary>
        /// Gets or sets Comments.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets HasVoyageData.
        /// </summary>
        public bool HasVoyageData { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets SeempHeader.
        /// </summary>
        public SeempHeaderResponse SeempHeader { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SeempNumber.
        /// </summary>
        public object SeempNumber { get; set; }

        /// <summary>
        /// Gets or sets StatusCode.
        /// </summary>
        public object StatusCode { get; set; }

        /// <summary>
        /// Gets or sets StatusColor.
        /// </summary>
        public object StatusColor { get; set; }

        /// <summary>
        /// Gets or sets StatusDescription.
        /// </summary>
        public object StatusDescription { get; set; }
    }
}

using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance
{
    /// <summary>
    /// The values a view of the CrewMaintenance area is opened with.
    /// </summary>
    public class CrewMaintenanceAttachmentParameter
    {
        /// <summary>
        /// Gets or sets ForeignKeyMatchedId.
        /// </summary>
        public string ForeignKeyMatchedId { get; set; }

        /// <summary>
        /// Gets or sets DocumentCategoryType.
        /// </summary>
        public DocumentCategory DocumentCategoryType { get; set; }

        /// <summary>
        /// Gets or sets EttRefrence2.
        /// </summary>
        public string EttRefrence2 { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            DocumentCategoryType = default(DocumentCategory);
        }
    }
}

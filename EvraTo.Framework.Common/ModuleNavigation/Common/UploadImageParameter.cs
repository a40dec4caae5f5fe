using System.Windows.Media.Imaging;
namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class UploadImageParameter
    {
        /// <summary>
        /// Gets or sets ComponentName.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets DatId.
        /// </summary>
        public string DatId { get; set; }

        /// <summary>
        /// Gets or sets DctId.
        /// </summary>
        public string DctId { get; set; }

        /// <summary>
        /// Gets or sets EttId.
        /// </summary>
        public string EttId { get; set; }

        /// <summary>
        /// Gets or sets FileFilters.
        /// </summary>
        public string FileFilters { get; set; }

        /// <summary>
        /// Gets or sets FilePath.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets ImageCollection.
        /// </summary>
        public object ImageCollection { get; set; }

        /// <summary>
        /// Gets or sets MaxSizeAllowed.
        /// </summary>
        public double? MaxSizeAllowed { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets SsmId.
        /// </summary>
        public string SsmId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets Image.
        /// </summary>
        public BitmapSource Image { get; set; }

        /// <summary>
        /// Gets or sets RefreshImageDetail.
        /// </summary>
        public System.Action<string> RefreshImageDetail { get; set; }

        /// <summary>
        /// Gets or sets RefreshItemsDetail.
        /// </summary>
        public object RefreshItemsDetail { get; set; }
    }
}

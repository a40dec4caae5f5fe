using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    /// <summary>
    /// Represents the view model for logical document display
    /// </summary>
    public class OtherDocumentDetailPreviewerViewModel : DocumentDetailPreviewerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OtherDocumentDetailPreviewerViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="ettId">The ett identifier.</param>
        /// <param name="docCategory">The document category.</param>
        /// <param name="datId">The dat identifier.</param>
        /// <param name="localFilePath">The local file path.</param>
        public OtherDocumentDetailPreviewerViewModel(INavigationContext navigationContext, string ettId, DocumentCategory docCategory, string datId, string localFilePath)
            :base(navigationContext, ettId, docCategory, datId, localFilePath)
        {

        }
    }
}

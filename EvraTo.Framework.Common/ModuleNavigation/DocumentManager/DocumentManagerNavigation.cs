using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.DocumentManager
{
    /// <summary>
    /// The navigation of the DocumentManager area: each method opens the registered view its name stands for.
    /// </summary>
    public class DocumentManagerNavigation : BaseModuleNavigation, IDocumentManagerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DocumentManagerNavigation(IModuleService moduleService)
            : base("DocumentManager", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddEditFolderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditFolderDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddFileDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddFileDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateFilePropertiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateFilePropertiesDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMoveToAnotherDirectorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMoveToAnotherDirectorDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToBookmarkPdfDocumentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToBookmarkPdfDocumentDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDocumentTemplateViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDocumentTemplateViewer), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToImageDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToImageDocumentProcessingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToPdfDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToPdfDocumentProcessingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToPublishFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToPublishFileDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToTextDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToTextDocumentViewerView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToWordDocumentProcessingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToWordDocumentViewerView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateUploadNewFileVersionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateUploadNewFileVersionDialogView), navigationContext, value);
        }
    }
}

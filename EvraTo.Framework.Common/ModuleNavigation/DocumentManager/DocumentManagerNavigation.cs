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
        public void NavigateAddEditFolderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateAddEditFolderDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddFileDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateAddFileDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFilePropertiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateFilePropertiesDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMoveToAnotherDirectorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateMoveToAnotherDirectorDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToBookmarkPdfDocumentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToBookmarkPdfDocumentDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentTemplateViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToDocumentTemplateViewer), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImageDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToImageDocumentProcessingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPdfDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToPdfDocumentProcessingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPublishFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToPublishFileDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToTextDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToTextDocumentViewerView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToWordDocumentProcessingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateToWordDocumentViewerView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUploadNewFileVersionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            Navigate(nameof(NavigateUploadNewFileVersionDialogView), navigationContext, parameter);
        }
    }
}

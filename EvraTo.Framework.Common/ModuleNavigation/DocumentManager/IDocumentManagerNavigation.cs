namespace EvraTo.Framework.Common.ModuleNavigation.DocumentManager
{
    /// <summary>
    /// Opens the views of the DocumentManager area.
    /// </summary>
    public interface IDocumentManagerNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddEditFolderDialog stands for.
        /// </summary>
        void NavigateAddEditFolderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddFileDialogView stands for.
        /// </summary>
        void NavigateAddFileDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateFilePropertiesDialogView stands for.
        /// </summary>
        void NavigateFilePropertiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateMoveToAnotherDirectorDialog stands for.
        /// </summary>
        void NavigateMoveToAnotherDirectorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToBookmarkPdfDocumentDialog stands for.
        /// </summary>
        void NavigateToBookmarkPdfDocumentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDocumentTemplateViewer stands for.
        /// </summary>
        void NavigateToDocumentTemplateViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToImageDocumentProcessingView stands for.
        /// </summary>
        void NavigateToImageDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPdfDocumentProcessingView stands for.
        /// </summary>
        void NavigateToPdfDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPublishFileDialog stands for.
        /// </summary>
        void NavigateToPublishFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToTextDocumentViewerView stands for.
        /// </summary>
        void NavigateToTextDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWordDocumentProcessingView stands for.
        /// </summary>
        void NavigateToWordDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWordDocumentViewerView stands for.
        /// </summary>
        void NavigateToWordDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);

        /// <summary>
        /// Opens the view NavigateUploadNewFileVersionDialogView stands for.
        /// </summary>
        void NavigateUploadNewFileVersionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter);
    }
}

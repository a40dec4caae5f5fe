/*
 * Maps each DocumentManager navigation request to one view key and hands it to the inherited
 * NavigateToView, together with the caller's navigation context and DocumentManagerParameter. The
 * area name "DocumentManager" goes to the base constructor and is repeated as the first argument
 * of every call, so the two must change together. The class keeps no state of its own. Every
 * method passes its arguments on unchanged, null included, and returns nothing. Each view key is
 * the method name without "Navigate" or "NavigateTo", with "View" added where the name does not
 * already end in it.
 */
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
            // The key adds "View" to what follows "Navigate", so NavigateAddEditFolderDialog gives
            // "AddEditFolderDialogView".
            NavigateToView("DocumentManager", "AddEditFolderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddFileDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The method name already ends in "View", so the key is the rest after "Navigate" with
            // nothing added.
            NavigateToView("DocumentManager", "AddFileDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFilePropertiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // Every view of this area takes the same DocumentManagerParameter type; this view gets
            // it exactly as passed.
            NavigateToView("DocumentManager", "FilePropertiesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMoveToAnotherDirectorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The key is a separate literal, so renaming the method leaves the requested view
            // unchanged, and renaming the view needs an edit here.
            NavigateToView("DocumentManager", "MoveToAnotherDirectorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToBookmarkPdfDocumentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // With the "NavigateTo" prefix both words are dropped:
            // NavigateToBookmarkPdfDocumentDialog gives "BookmarkPdfDocumentDialogView".
            NavigateToView("DocumentManager", "BookmarkPdfDocumentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDocumentTemplateViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The name ends in "Viewer", not "View", so "View" is still appended, giving
            // "DocumentTemplateViewerView".
            NavigateToView("DocumentManager", "DocumentTemplateViewerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImageDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The method name already ends in "View", so the key is the text after "NavigateTo"
            // with nothing appended.
            NavigateToView("DocumentManager", "ImageDocumentProcessingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPdfDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // Built like the image processing call; the two differ only in the key literal.
            NavigateToView("DocumentManager", "PdfDocumentProcessingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPublishFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The key is "PublishFileDialog" from the method name plus "View".
            NavigateToView("DocumentManager", "PublishFileDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToTextDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // Unlike the template viewer, this method name already ends in "View", so
            // "TextDocumentViewerView" is taken unchanged after "NavigateTo".
            NavigateToView("DocumentManager", "TextDocumentViewerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentProcessingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The context and parameter are forwarded unchanged; only the key picks the view.
            NavigateToView("DocumentManager", "WordDocumentProcessingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWordDocumentViewerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The key is the method name after "NavigateTo", used unchanged because it already
            // ends in "View".
            NavigateToView("DocumentManager", "WordDocumentViewerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUploadNewFileVersionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DocumentManager.DocumentManagerParameter parameter)
        {
            // The key is the text after "Navigate", used unchanged because it already ends in
            // "View".
            NavigateToView("DocumentManager", "UploadNewFileVersionDialogView", navigationContext, parameter);
        }
    }
}

/*
 * Lists the guidance documents for a set of attachment parameters and opens the one the user
 * picks. The document list is created and refreshed only when the constructor receives parameters.
 * ViewCommand closes the callout and then takes one of two paths. A document with no DmfId and a
 * non-editable web address goes to the upload guidance document view, carrying the bookmark title.
 * Any other document runs its own ViewFileCommand. Cleanup cleans up every list item and then the
 * list itself.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Documents
{
    public class GuidanceDocumentDetailViewModel : BaseViewModel
    {
        private AttachmentParameters _attachmentParameters;
        private string _bookmarkTitle;
        private DocumentDetailCollectionViewModel _guidanceDocumentList;
        private bool _isCalloutOpen;
        /// <summary>
        /// Created the first time ViewCommand is read and dropped in Cleanup, so a later read
        /// builds a new one.
        /// </summary>
        private RelayCommand<DocumentDetailViewModel> _viewCommand;

        public DocumentDetailCollectionViewModel GuidanceDocumentList
        {
            get => _guidanceDocumentList;
            set => Set(() => GuidanceDocumentList, ref _guidanceDocumentList, value);
        }

        public bool IsCalloutOpen
        {
            get => _isCalloutOpen;
            set => Set(() => IsCalloutOpen, ref _isCalloutOpen, value);
        }

        public RelayCommand<DocumentDetailViewModel> ViewCommand
            => _viewCommand ?? (_viewCommand = new RelayCommand<DocumentDetailViewModel>(ViewLinks));

        public GuidanceDocumentDetailViewModel(INavigationContext navigationContext, AttachmentParameters attachmentParameters, string bookmarkTitle = null)
            : base(navigationContext)
        {
            _attachmentParameters = attachmentParameters;
            _bookmarkTitle = bookmarkTitle;
            if (_attachmentParameters != null)
            {
                Initialize();
            }
        }

        private void Initialize()
        {
            // A list that already exists and has entries is kept, and only a missing or empty list
            // is rebuilt.
            if (GuidanceDocumentList == null || !GuidanceDocumentList.Any())
            {
                GuidanceDocumentList = new DocumentDetailCollectionViewModel(NavigationContext, _attachmentParameters);
                // Refresh runs at once, so the entries are loaded during construction.
                GuidanceDocumentList.Refresh();
            }
        }

        private void ViewLinks(DocumentDetailViewModel selectedDoc)
        {
            // A null selection or missing parameters make the command do nothing.
            if (selectedDoc != null && _attachmentParameters != null)
            {
                // The callout closes before either branch runs.
                IsCalloutOpen = false;

                // For example, an empty DmfId with IsWebAddressEditable false leads to the
                // maintainer view. A non-blank DmfId or an editable web address opens the file
                // directly.
                if(string.IsNullOrWhiteSpace(selectedDoc.DmfId) && !selectedDoc.IsWebAddressEditable)
                {
                    // The parameter copies the source and category from the attachment parameters
                    // and the category type and entity from the chosen document. HideAddButton set
                    // to true keeps the add button hidden in the target view.
                    var parameter = new MarineDocumentMaintainerNavigationParameter
                        {SubModuleId = _attachmentParameters.DocumentSubModule.GetKeyValue(), 
                        DocumentCategoryTypeId = selectedDoc.DctId,
                        SourceId = _attachmentParameters.SourceId, DocumentCategory = _attachmentParameters.Category,
                            EtxId = _attachmentParameters.EtxId, Document = selectedDoc.Entity, HideAddButton = true,
                            BookmarkTitle = _bookmarkTitle
                    };
                    VMService.ModuleNavigationService.Common.NavigateToUploadGuidanceDocumentView(NavigationContext, parameter);
                }
                else
                {
                    selectedDoc.ViewFileCommand.Execute(null);
                }
            }
        }

        public override void Cleanup()
        {
            if (_attachmentParameters != null)
            {
                _attachmentParameters = null;
            }

            if (_guidanceDocumentList != null)
            {
                // Each entry is cleaned up before the collection itself, and then the reference is
                // dropped.
                if (_guidanceDocumentList.Any())
                {
                    _guidanceDocumentList.ForEach(x => x.Cleanup());
                }
                _guidanceDocumentList.Cleanup();
                _guidanceDocumentList = null;
            }

            _viewCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Setting this does not rebuild GuidanceDocumentList, so a new value affects only later
        /// ViewLinks calls.
        /// </summary>
        public AttachmentParameters AttachmentParameters
        {
            get { return _attachmentParameters; }
            set
            {
                // The change notice is raised even when the value is the same, unlike the
                // properties that use Set.
                _attachmentParameters = value;
                RaisePropertyChanged(() => AttachmentParameters);
            }
        }

        public string BookmarkTitle
        {
            get { return _bookmarkTitle; }
            set
            {
                _bookmarkTitle = value;
                RaisePropertyChanged(() => BookmarkTitle);
            }
        }
    }
}

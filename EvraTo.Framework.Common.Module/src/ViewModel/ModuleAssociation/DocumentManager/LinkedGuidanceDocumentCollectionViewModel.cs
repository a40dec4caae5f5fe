/*
 * Holds the documents linked to one record and lets the user add more. GetLinkedTechnicalCirculars
 * replaces the rows with what the document service returns for the stored request.
 * DocumentHierarchyExplorer opens a picker dialog with the ids already shown; the dialog calls
 * AddDocumentsToLink with a selection, or RefreshLinkedTechnicalCirculars once a mapping is saved.
 * Picked documents build up in _addedItems and are merged into the rows. OnRefreshComplete is
 * raised after loads, merges and removals so the owner can update a count.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager
{
    public class LinkedGuidanceDocumentCollectionViewModel : BaseEntityCollection<LinkedDocumentManagerResponseViewModel>
    {
        #region Public Properties
        /// <summary>
        /// Set by the owner and called with no arguments after each completed load, each merge of
        /// picks and each removal of unsaved rows; Cleanup sets it back to null.
        /// </summary>
        public Action OnRefreshComplete;
        public RelayCommand LinkDocumentHierarchyExplorerCommand
        {
            get
            {
                // Created on first read and reused after that; Cleanup drops it, so a later read
                // would build a new one.
                return _linkDocumentHierarchyExplorerCommand ?? (_linkDocumentHierarchyExplorerCommand = new RelayCommand(DocumentHierarchyExplorer));
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Shared with the picker dialog: DocumentHierarchyExplorer writes the shown ids and two
        /// callbacks into it before navigating.
        /// </summary>
        LinkGuidanceDocumentManagerParameter _request;
        string _vesselId;
        LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Unsaved picks gathered across every selection; nothing removes them here, they are only
        /// filtered when merged, and Cleanup discards them.
        /// </summary>
        List<LinkedDocumentManagerResponseViewModel> _addedItems;
        RelayCommand _linkDocumentHierarchyExplorerCommand;
        #endregion

        #region Construcor
        /// <summary>
        /// A null request leaves the vessel id and module request null, so each load skips the
        /// service and only clears the list.
        /// </summary>
        public LinkedGuidanceDocumentCollectionViewModel(INavigationContext context, LinkGuidanceDocumentManagerParameter request)
            : base(context)
        {
            _request = request;

            if (_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }

        /// <summary>
        /// Design-time constructor: no request is stored, so the list stays empty.
        /// </summary>
        public LinkedGuidanceDocumentCollectionViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public Methods
        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedTechnicalCirculars();
        }

        /// <summary>
        /// Loads the linked documents in place of the rows it holds and raises OnRefreshComplete
        /// on every load that is not cancelled, even when nothing was loaded.
        /// </summary>
        public async Task GetLinkedTechnicalCirculars()
        {
            AddIsBusy();

            // A new token cancels a load still running, and Cleanup cancels this one.
            var token = CreateCurrentCancelationToken();

            // Stays null when the service is skipped, and the list then ends up empty.
            List<LinkedDocumentManagerResponse> linkedRequisitions = null;

            try
            {
                // Without a vessel id the service is not called and nothing is loaded.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    linkedRequisitions = await VMService.DataService.DocumentManagerCoreAPI.GetLinkedDocumentManagerDetails(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException) { /* Ignore */ }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled load leaves the current rows as they are and raises no completion, so
            // only the newest load updates the list.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Clearing runs even on an empty result, so picks not yet saved also leave the view;
            // they stay in _addedItems and come back with the next merge.
            Clear();
            if (linkedRequisitions != null && linkedRequisitions.Any())
            {
                // Loaded rows take their display settings from the request, and unlinking one
                // reloads the whole list through RefreshLinkedTechnicalCirculars.
                AddRange(linkedRequisitions.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext)
                {
                    AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                    IsFinalDelete = _request.IsFinalDelete,
                    ShowUnlinkButton = _request.ShowUnlinkButton,
                    ShowLinkTypeTag = _request.ShowLinkTypeTag,
                    TagText = _request.TagText,
                    ActionTitle = _request.ActionTitle,
                    ShowActionTitle = _request.ShowActionTitle,
                    OnDocumentUnmapped = RefreshLinkedTechnicalCirculars,
                    OnDeletedChanged = RaiseOnRefreshComplete
                }));
            }

            RaiseOnRefreshComplete();
        }
        #endregion

        #region Private Methods
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
                OnRefreshComplete();
        }

        /// <summary>
        /// Reloads only when the caller passes true; false leaves the list unchanged.
        /// </summary>
        private void RefreshLinkedTechnicalCirculars(bool refresh)
        {
            if (refresh)
            {
                Refresh();
            }
        }

        private void DocumentHierarchyExplorer()
        {
            // Only ids of rows not flagged deleted go to the dialog, so a document unlinked here
            // can be picked again; with no Items the dialog gets an empty list.
            _request.DmfIds = Items != null ? Items.Where(y => !y.IsDeleted).Select(x => x.DmfId).ToList() : new List<string>();
            _request.OnGuidanceDocumentsMappingSaved = RefreshLinkedTechnicalCirculars;
            _request.OnGuidanceDocumentsSelected = AddDocumentsToLink;
            VMService.ModuleNavigationService.Common.NavigateToDocumentHierarchyExplorerDialogView(NavigationContext, _request);
        }

        private void AddDocumentsToLink(object selectedDocumentsToLink)
        {
            // Any argument that is not a List of DocumentManagerFileContent counts as an empty
            // selection, yet earlier picks are still merged and the completion is still raised.
            var selectedDocuments = selectedDocumentsToLink as List<DocumentManagerFileContent>;
            if (_addedItems == null)
            {
                _addedItems = new List<LinkedDocumentManagerResponseViewModel>();
            }
            if (selectedDocuments != null && selectedDocuments.Any())
            {
                _addedItems.AddRange(selectedDocuments.Select(content =>
                {
                    LinkedDocumentManagerResponse linkedDocument = new LinkedDocumentManagerResponse();
                    linkedDocument.VesselId = _vesselId;
                    linkedDocument.FileName = content.Name;
                    linkedDocument.DmfId = content.Id;
                    linkedDocument.UpdatedBy = content.ModifiedBy;
                    linkedDocument.UpdatedOn = content.LastModified;
                    // Unlike loaded rows, these get no IsFinalDelete setting, and when unlinked
                    // they are removed from the list instead of triggering a reload.
                    return new LinkedDocumentManagerResponseViewModel(linkedDocument, NavigationContext)
                    {
                        AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        ActionTitle = _request.ActionTitle,
                        ShowActionTitle=_request.ShowActionTitle,
                        OnDeletedChanged = RemoveItemOnUnmap,
                    };
                }));
            }
            AddNewlyLinkedDocuments();
            RaiseOnRefreshComplete();
        }

        private void AddNewlyLinkedDocuments()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                // Ids come only from rows not flagged deleted, so a document whose row was
                // unlinked counts as absent.
                var alreadyAddedIds = Items.Where(y => !y.IsDeleted).Select(x => x.DmfId);
                // Example: _addedItems holds A and B and the list shows A, so only B is added; a
                // later pick of C leaves _addedItems as A, B, C, and only C is added.
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.DmfId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        private void RemoveItemOnUnmap()
        {
            // Only unsaved rows (empty VmaId) flagged deleted are taken out; rows with a VmaId
            // stay in the list, flagged deleted.
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the callback first so a late completion cannot reach the owner, then releases the
        /// request and the picks before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }

            if (_request != null)
            {
                _request = null;
            }

            if (_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }

            if (_addedItems != null)
            {
                _addedItems.Clear();
                _addedItems = null;
            }

            _linkDocumentHierarchyExplorerCommand = null;

            base.Cleanup();
        }
        #endregion
    }

}

/*
 * Keeps the list of hazardous occurrences linked to a record. It loads saved links from the vessel
 * hazocc service and merges in occurrences picked for linking that are not saved yet. Each load
 * replaces the rows and wires each one so that an unlink either reloads the list or only reports a
 * change. LinkHazoccCommand writes the ids of the rows not marked deleted and two callbacks into
 * the shared request; the selection callback turns picked details into unsaved rows held in a
 * pending list. The owner learns of every load, merge and local removal through OnRefreshComplete.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Hazocc
{
    public partial class LinkedHazoccCollectionViewModel : BaseEntityCollection<LinkedHazoccDetailViewModel>
    {
        /// <summary>
        /// Set by the owning expander so it can recount its header; Cleanup clears it.
        /// </summary>
        public Action OnRefreshComplete;

        private LinkHazoccModuleParameter _request;
        private string _vesselId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Pending picked rows, built up over selections and filtered again on each merge. Only
        /// Cleanup empties it.
        /// </summary>
        private List<LinkedHazoccDetailViewModel> _addedItems;
        private RelayCommand _linkHazoccCommand;

        public RelayCommand LinkHazoccCommand
        {
            get
            {
                return _linkHazoccCommand ?? (_linkHazoccCommand = new RelayCommand(LinkHazoccs));
            }
        }

        /// <summary>
        /// With a null request, the vessel id and the link request stay unset, so loads skip the
        /// service and show an empty list.
        /// </summary>
        public LinkedHazoccCollectionViewModel(INavigationContext context, LinkHazoccModuleParameter request) : base(context)
        {
            _request = request;

            if (_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }

        public LinkedHazoccCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedHazoccs();
        }

        /// <summary>
        /// Loads the hazardous occurrences linked to the record and shows them as its rows.
        /// OnRefreshComplete is always raised at the end, even when nothing was loaded or the call
        /// was cancelled, so the header count still updates.
        /// </summary>
        public async Task GetLinkedHazoccs()
        {
            AddIsBusy();

            // Takes the current token instead of creating one. There is no cancellation check
            // after the await, so a cancelled call leaves linkedHazoccs null.
            var token = GetCurrentCancellationToken();

            List<EvraTo.Contracts.Custom.HazardousOccurrences.LinkedHazoccDetail> linkedHazoccs = null;

            try
            {
                // A blank vessel id or a missing link request skips the call, so the list is empty
                // after the clear below.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    linkedHazoccs = await VMService.DataService.VesselHazoccService.GetLinkedHazoccDetails(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Releases the busy count on every exit. Exceptions other than cancellation still
                // reach the caller, and in that case the rows are not cleared and nothing is
                // raised.
                RemoveIsBusy();
            }

            // Loaded rows replace existing ones.
            Clear();
            // OnHazoccUnmapped reloads only when the row passes true. OnDeletedChanged just raises
            // OnRefreshComplete, so a loaded row marked deleted stays listed but drops out of
            // counts and of the ids sent for linking.
            if (linkedHazoccs != null && linkedHazoccs.Any())
            {
                // _request is dereferenced here with no null check, so reaching this point
                // requires a non-null request.
                AddRange(linkedHazoccs.Select(x => new LinkedHazoccDetailViewModel(x, NavigationContext)
                {
                    IsFinalDelete = _request.IsFinalDelete,
                    ShowUnlinkButton = _request.ShowUnlinkButton,
                    ShowLinkTypeTag = _request.ShowLinkTypeTag,
                    TagText = _request.TagText,
                    ActionTitle = _request.ActionTitle,
                    ShowActionTitle = _request.ShowActionTitle,
                    OnHazoccUnmapped = RefreshLinkedHazoccs,
                    OnDeletedChanged = RaiseOnRefreshComplete,
                }));
            }

            RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            OnRefreshComplete?.Invoke();
        }

        /// <summary>
        /// Shared by the row unlink callback and the mapping-saved callback; false leaves the list
        /// as it is.
        /// </summary>
        private void RefreshLinkedHazoccs(bool refresh)
        {
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Prepares the shared request. It writes the ids of rows not marked deleted (for example A
        /// and B when C is deleted), or an empty list if Items is null, and sets the saved and
        /// selection callbacks.
        /// </summary>
        private void LinkHazoccs()
        {
            _request.HazoccIds = Items != null ? Items.Where(y => !y.IsDeleted).Select(x => x.Identifier).ToList() : new List<string>();
            _request.OnHazoccMappingSaved = RefreshLinkedHazoccs;
            _request.OnHazoccsSelected = AddHazoccsToLink;
        }

        /// <summary>
        /// Dialog callback. Anything other than a list of linked hazocc details is treated as an
        /// empty selection; pending rows are still merged and the header refreshed.
        /// </summary>
        private void AddHazoccsToLink(object selectedHazoccsToLink)
        {
            var hazoccs = selectedHazoccsToLink as List<EvraTo.Contracts.Custom.HazardousOccurrences.LinkedHazoccDetail>;

            if (_addedItems == null)
            {
                _addedItems = new List<LinkedHazoccDetailViewModel>();
            }

            if (hazoccs != null && hazoccs.Any())
            {
                // Picked rows have no VmaId, so unlinking them removes the row locally.
                _addedItems.AddRange(hazoccs.Select(x => new LinkedHazoccDetailViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    IsFinalDelete = _request.IsFinalDelete,
                    ShowUnlinkButton = _request.ShowUnlinkButton,
                    ShowLinkTypeTag = _request.ShowLinkTypeTag,
                    TagText = _request.TagText,
                    ActionTitle = _request.ActionTitle,
                    ShowActionTitle = _request.ShowActionTitle,
                    OnDeletedChanged = RemoveItemOnUnmap,
                }));
            }

            AddNewlyLinkedHazoccs();
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Example: live row X, deleted row Y, and pending X, Y and Z with blank VmaId. X is
        /// skipped because a live row has its id, while Y and Z are added; a pending row marked
        /// deleted is never added back.
        /// </summary>
        private void AddNewlyLinkedHazoccs()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                var alreadyAddedIds = Items.Where(y => !y.IsDeleted).Select(x => x.Identifier);
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.Identifier) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        /// <summary>
        /// Removes all picked rows marked deleted, not just the one that raised the change, then
        /// reports so the header recounts.
        /// </summary>
        private void RemoveItemOnUnmap()
        {
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Releases the callback, the request objects, the pending rows and the command before the
        /// base cleanup. A later load finds no link request and clears the list.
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

            _linkHazoccCommand = null;

            base.Cleanup();
        }
    }
}

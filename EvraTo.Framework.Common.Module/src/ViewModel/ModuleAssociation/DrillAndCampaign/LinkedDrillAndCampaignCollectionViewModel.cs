/*
 * Keeps the list of drills and campaigns linked to a record for one vessel. It loads saved links
 * from the drill and campaign service and merges in items picked in a link dialog that are not
 * saved yet. GetLinkedDrillAndCampaigns replaces the rows with the service result and wires each
 * row so that an unlink either reloads the list or only reports a change.
 * LinkDrillsAndCampaignsCommand gives the dialog the ids of the rows not marked deleted, plus two
 * callbacks: one reloads after the mapping is saved, and the other turns the picked items into
 * unsaved rows. After each load, merge or local removal, the owner is told through
 * OnRefreshComplete so it can recount.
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
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign
{
    /// <summary>
    /// The code tells rows apart by VmaId. Rows built from picks in AddDrillAndCampaignsToLink are
    /// given no VmaId, and only rows with a blank VmaId are merged in or removed locally.
    /// </summary>
    public class LinkedDrillAndCampaignCollectionViewModel : BaseEntityCollection<LinkedDrillCampaignResponseViewModel>
    {
        /// <summary>
        /// Set by the owning view model so it can recount its header. Cleanup clears it, so a
        /// cleaned-up list stops calling back.
        /// </summary>
        public Action OnRefreshComplete;
        /// <summary>
        /// Shared with the link dialog. LinkDrillAndCampaigns writes the current ids and both
        /// callbacks into it before navigating.
        /// </summary>
        private LinkDrillAndCampaignModuleParameter _request;
        private string _vesselId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Holds picked rows from every dialog selection and keeps them until Cleanup. Each merge
        /// filters all of them again against the current rows.
        /// </summary>
        private List<LinkedDrillCampaignResponseViewModel> _addedItems;
        private RelayCommand _linkDrillsAndCampaignsCommand;

        public RelayCommand LinkDrillsAndCampaignsCommand
        {
            get
            {
                // Built on first read and reused after that. Cleanup drops it, so a later read
                // would build a new command.
                return _linkDrillsAndCampaignsCommand ?? (_linkDrillsAndCampaignsCommand = new RelayCommand(LinkDrillAndCampaigns));
            }
        }

        /// <summary>
        /// A null request leaves the vessel id and the link request unset, so loads skip the
        /// service call and end with an empty list.
        /// </summary>
        public LinkedDrillAndCampaignCollectionViewModel(INavigationContext context, LinkDrillAndCampaignModuleParameter request) : base(context)
        {
            _request = request;

            if (_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }

        /// <summary>
        /// Design-time constructor: it uses the design navigation context and sets no request.
        /// </summary>
        public LinkedDrillAndCampaignCollectionViewModel() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// Base-class refresh entry point; it delegates to the public load so both paths behave the
        /// same.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedDrillAndCampaigns();
        }

        /// <summary>
        /// Loads the drills and campaigns linked to the record in place of the rows it holds, and
        /// raises OnRefreshComplete on every load that is not cancelled, including an empty
        /// result.
        /// </summary>
        public async Task GetLinkedDrillAndCampaigns()
        {
            AddIsBusy();
            // A new token cancels a load still running, and Cleanup cancels this one.
            var token = CreateCurrentCancelationToken();

            // Stays null when there is no link request or vessel id, and the list is then emptied
            // below.
            List<LinkedDrillCampaignResponse> linkedDrillCampaigns = null;

            try
            {
                // The service is called only when there is a link request and its vessel id is not
                // blank.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    linkedDrillCampaigns = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetLinkedDrillCampaignDetails(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy count
                // added above is released. Exceptions other than cancellation still reach the
                // caller, and in that case the rows are left untouched.
                RemoveIsBusy();
            }

            // A cancelled load keeps the current rows and raises nothing, so whatever cancelled it
            // decides what is shown.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Picked rows that are not yet saved are dropped here too. Only a later dialog
            // selection adds them back from _addedItems.
            Clear();
            if (linkedDrillCampaigns != null && linkedDrillCampaigns.Any())
            {
                // OnDrillCampaignUnmapped reloads the list only when the row passes true.
                // OnDeletedChanged only raises OnRefreshComplete and removes nothing, so a loaded
                // row marked deleted stays in the list but is left out of counts and of the ids
                // sent to the dialog.
                AddRange(linkedDrillCampaigns.Select(x => new LinkedDrillCampaignResponseViewModel(x, NavigationContext)
                {
                    VesselId = _vesselId,
                    AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                    IsFinalDelete = _request.IsFinalDelete,
                    ShowUnlinkButton = _request.ShowUnlinkButton,
                    ShowLinkTypeTag = _request.ShowLinkTypeTag,
                    TagText = _request.TagText,
                    ActionTitle = _request.ActionTitle,
                    ShowActionTitle = _request.ShowActionTitle,
                    OnDrillCampaignUnmapped = RefreshLinkedDrillAndCampaigns,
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
        /// Serves both the row unlink callback and the dialog's saved callback; false leaves the
        /// list as it is.
        /// </summary>
        private void RefreshLinkedDrillAndCampaigns(bool refresh)
        {
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Example: rows A and B plus a deleted row C send the ids A and B. If Items is null, an
        /// empty list is sent instead.
        /// </summary>
        private void LinkDrillAndCampaigns()
        {
            _request.DrillAndCampaignIds = Items != null ? Items.Where(y => !y.IsDeleted).Select(x => x.VdcId).ToList() : new List<string>();
            _request.OnDrillAndCampaignsMappingSaved = RefreshLinkedDrillAndCampaigns;
            _request.OnDrillAndCampaignsSelected = AddDrillAndCampaignsToLink;
            
            VMService.ModuleNavigationService.Common.NavigateLinkDrillsAndCampaignsDialog(NavigationContext, _request);
        }

        private void AddDrillAndCampaignsToLink(object selectedDrillAndCampaignsToLink)
        {
            // Any other argument type becomes null here and counts as no selection, but the merge
            // and the owner callback below still run.
            var drillAndCampaigns = selectedDrillAndCampaignsToLink as List<DrillCampaignVesselSearchDetailViewModel>;

            if(_addedItems == null)
            {
                _addedItems = new List<LinkedDrillCampaignResponseViewModel>();
            }
            
            if (drillAndCampaigns != null && drillAndCampaigns.Any())
            {
                _addedItems.AddRange(drillAndCampaigns.Select(drill => {
                    // Only the fields the response type carries are copied into it; the remaining
                    // fields are set on the row view model below.
                    var response = new LinkedDrillCampaignResponse()
                    {
                        VdcId = drill.VdcId,
                        Title = drill.Title,
                        IntervalValue = drill.IntervalValue,
                        IntervalType = drill.IntervalType,
                        IntervalTypeShortCode = drill.IntervalTypeShortCode,
                        Responsibility = drill.Responsibility,
                        Status = drill.Status,
                        IntervalTypeCodeDesc = drill.IntervalTypeCodeDesc,
                        CategoryName = drill.CategoryName,
                        IsDeleted = drill.IsDeleted,
                    };

                    // Picked rows get RemoveItemOnUnmap and no unmap callback, so marking one
                    // deleted removes it from the list without a reload.
                    return new LinkedDrillCampaignResponseViewModel(response, NavigationContext)
                    {
                        Category = drill.Category,
                        GroupName = drill.GroupName,
                        GroupId = drill.GroupId,
                        RefNo = drill.RefNo,
                        CurrentdueDate = drill.CurrentdueDate,
                        RescheduledDate = drill.RescheduledDate,
                        ReqRescheduledDate = drill.ReqRescheduledDate,
                        ResponsibilityShortCode = drill.ResponsibilityShortCode,
                        IsStanding = drill.IsStanding,
                        VdcDescription = drill.VdcDescription,
                        IsCritical = drill.IsCritical,
                        DueDateBeforeResc = drill.DueDateBeforeResc,
                        LastDoneDate = drill.LastDoneDate,
                        DcdId = drill.DcdId,
                        Remark = drill.Remark,
                        TypeName = drill.TypeName,
                        Reason = drill.Reason,
                        ReasonToDelete = drill.ReasonToDelete,
                        CategoryDeleted = drill.CategoryDeleted,
                        GroupDeleted = drill.GroupDeleted,
                        TypeDeleted = drill.TypeDeleted,
                        MappingDeleted = drill.MappingDeleted,
                        DcdDeleted = drill.DcdDeleted,
                        VesselId = _vesselId,
                        VesselName = _request.VesselName,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        ActionTitle = _request.ActionTitle,
                        ShowActionTitle = _request.ShowActionTitle,
                        OnDeletedChanged = RemoveItemOnUnmap,
                    };
                }));
            }

            AddNewlyLinkedDrillAndCampaigns();
            RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Example: the current rows are A (live) and B (deleted), and A, B and C are pending with
        /// blank VmaId and none deleted. A is skipped because a live row has its id, while B and C
        /// are added, since a deleted row's id does not block a re-add.
        /// </summary>
        private void AddNewlyLinkedDrillAndCampaigns()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                var alreadyAddedIds = Items.Where(y => !y.IsDeleted).Select(x => x.VdcId);
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.VdcId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        /// <summary>
        /// Removes every picked row marked deleted, not only the one that changed, then lets the
        /// owner recount.
        /// </summary>
        private void RemoveItemOnUnmap()
        {
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }
        /// <summary>
        /// Releases the owner callback, the request objects, the pending rows and the command, then
        /// runs the base cleanup. A load started afterwards finds no link request and shows an
        /// empty list.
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

            _linkDrillsAndCampaignsCommand = null;
            
            base.Cleanup();
        }

        /// <summary>
        /// Only rows created after a change get the new value; existing rows keep the vessel id
        /// they were given.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}

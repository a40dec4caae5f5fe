/*
 * Shows the inspection findings linked to a record as a list and lets the user link more through a
 * wizard. Each load goes through GetLinkedInspectionFindings, which replaces every item with the
 * server result and then calls OnRefreshComplete so the owner can update itself. LinkFindings
 * hands the shared request object to the wizard with two callbacks. One reloads the list after a
 * save. The other turns the selected search results into local rows that are merged in by finding
 * id. Rows with a blank VmaId that get deleted are dropped from the list without a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Global;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding
{
    public class LinkedInspectionFindingCollectionViewModel : BaseEntityCollection<LinkedInspectionFindingsResponseViewModel>
    {
        /// <summary>
        /// Raised after a completed load, after each wizard selection and after a local removal;
        /// the expander sets it to update its header count, and Cleanup clears it.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Shared with the wizard: LinkFindings writes the current ids and callbacks into it, and
        /// every row copies its display flags from it.
        /// </summary>
        private LinkInspectionFindingModuleParameter _request;
        private string _vesselId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Rows built from wizard selections, created on the first selection and kept until
        /// Cleanup, so each later selection offers all earlier picks again to the merge.
        /// </summary>
        private List<LinkedInspectionFindingsResponseViewModel> _addedItems;
        #region Commands

        private RelayCommand _linkFindingsCommand;
        public RelayCommand LinkFindingsCommand
        {
            // Created on first access; Cleanup nulls the field, so a later access builds a new
            // command.
            get { return _linkFindingsCommand ?? (_linkFindingsCommand = new RelayCommand(LinkFindings)); }
        }

        #endregion

        #region Constructors

        public LinkedInspectionFindingCollectionViewModel(INavigationContext context, LinkInspectionFindingModuleParameter request)
            : base(context)
        {
            _request = request;
            // With a null request, _vesselId and _linkedModuleRequest stay null, so a load fetches
            // nothing and only clears the list.
            if(_request != null)
            {
                _vesselId = _request.VesselId;
                _linkedModuleRequest = _request.LinkedModuleRequest;
            }
        }

        public LinkedInspectionFindingCollectionViewModel()
        : base(Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        /// <summary>
        /// The token passed in is not used; GetLinkedInspectionFindings creates its own.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {  
            await GetLinkedInspectionFindings();
        }


        /// <summary>
        /// A new token cancels a load still running, and Cleanup cancels this one.
        /// </summary>
        public async Task GetLinkedInspectionFindings()
        {
            AddIsBusy();

            var token = CreateCurrentCancelationToken();

            var linkedInspectionFindings = new List<LinkedInspectionFindingsResponse>();
            
            try
            {
                // The server is called only when a request with a non-blank vessel id exists;
                // otherwise the empty list below clears every row.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    linkedInspectionFindings = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInspectionFindingDetails(_linkedModuleRequest, token);
                }  
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs even when the fetch throws; any exception other than a cancellation still
                // leaves the method after this, before any items change.
                RemoveIsBusy();
            }

            // A cancelled load leaves the current rows untouched and raises no callback.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Loaded findings replace what the list already holds.
            if (Items != null)
            {
                // RemoveRange gets a snapshot from ToList, so the removal does not enumerate the
                // collection it is changing.
                RemoveRange(Items.ToList());
            }

            if (linkedInspectionFindings != null && linkedInspectionFindings.Any())
            {
                // AssociationTypeId and the _request flags can be read safely here, because
                // results are only fetched when _linkedModuleRequest, and so _request, is set.
                // OnFindingUnmapped reloads the list. OnDeleted only raises the callback.
                AddRange(linkedInspectionFindings.Select(x => new LinkedInspectionFindingsResponseViewModel(x, NavigationContext)
                        {
                            VesselId = _vesselId,
                            AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                            IsFinalDelete = _request.IsFinalDelete, 
                            OnFindingUnmapped = RefreshLinkedInspectionFindings,
                            ShowUnlinkButton = _request.ShowUnlinkButton,
                            ShowLinkTypeTag = _request.ShowLinkTypeTag,
                            TagText = _request.TagText,
                            ActionTitle = _request.ActionTitle,
                            ShowActionTitle = _request.ShowActionTitle,
                            OnDeleted = RaiseOnRefreshComplete
                        }));
            }

            // Fires on empty and successful loads alike; a cancelled load returns before it.
            RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Serves as the wizard's save callback and each loaded row's unmap callback; false does
        /// nothing, and the started refresh is not awaited.
        /// </summary>
        private void RefreshLinkedInspectionFindings(bool refresh)
        {
            if(refresh)
            {
                Refresh();
            }
        }

        #region Methods
        private void LinkFindings()
        {
            // Only the ids of non-deleted rows go to the wizard as the current links; a null Items
            // sends an empty list.
            _request.InspectionFindingIds = Items != null ? Items.Where(y => !y.IsDeleted).Select(x => x.FindingId).ToList() : new List<string>();
            _request.OnInspectionFindingsMappingSaved = RefreshLinkedInspectionFindings;
            _request.OnInspectionFindingsSelected = AddInspectionFindingsToLink;
            VMService.ModuleNavigationService.Common.NavigateCommonLinkFindingWizardView(NavigationContext, _request);
        }

        private void AddInspectionFindingsToLink(object selectedInspectionFindingsToLink)
        {
            // Anything other than a List<InspectionFindingDetailSearchResponse> casts to null and
            // adds no rows, but the merge and the callback below still run.
            var selectedFindings = selectedInspectionFindingsToLink as List<InspectionFindingDetailSearchResponse>;
            if (_addedItems == null)
            {
                _addedItems = new List<LinkedInspectionFindingsResponseViewModel>();
            }

            if(selectedFindings != null && selectedFindings.Any())
            {
                _addedItems.AddRange(selectedFindings.Select(x =>
                {
                    // Copies the search result's fields into a new response so the row looks like
                    // a loaded one; Convert.ToInt32 turns the action count into an int.
                    var item = new LinkedInspectionFindingsResponseViewModel(new LinkedInspectionFindingsResponse()
                    {
                        InspectionId = x.InspectionId,
                        FindingId = x.FindingId,
                        InspectionReferenceNo = x.ChapterRefNo,
                        VesselReferenceNo = x.VesRefNo,
                        CategoryName = x.Type,
                        Description = x.Description,
                        AssignedToName = x.RiskAssessmentCategoryName,
                        DueDate = x.DateDue,
                        InspectionTypeName = x.InspectionType,
                        ManageActionCount = Convert.ToInt32(x.ActionCount),
                        ClearedActionCount = x.ClearedActionCount
                    }, NavigationContext)
                    {
                        // Unlike loaded rows, these get RemoveItemOnUnmap as OnDeleted and no
                        // IsFinalDelete or OnFindingUnmapped, so deleting one removes it locally
                        // instead of reloading.
                        VesselId = _vesselId,
                        AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        ActionTitle = _request.ActionTitle,
                        ShowActionTitle = _request.ShowActionTitle,
                        OnDeleted = RemoveItemOnUnmap
                    };

                    return item;
                }));
            }

            AddNewlyLinkedInspectionFindings();
            RaiseOnRefreshComplete();
        }

        private void AddNewlyLinkedInspectionFindings()
        {
            if (_addedItems != null && _addedItems.Any())
            {
                // Only non-deleted rows count as present. Example: the list holds F1 and a deleted
                // F2, and _addedItems holds F2 and F3 with blank VmaId. Then F2 and F3 are both
                // added.
                var alreadyAddedIds = Items.Where(y => !y.IsDeleted).Select(x => x.FindingId);
                AddRange(_addedItems.Where(x => !alreadyAddedIds.Contains(x.FindingId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        private void RemoveItemOnUnmap()
        {
            // Removes only deleted rows whose VmaId is blank; deleted rows with a VmaId stay in
            // the list.
            RemoveRange(Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            RaiseOnRefreshComplete();
        }

        #endregion


        /// <summary>
        /// Drops the callback, both requests and the picked rows before the base cleanup; _vesselId
        /// is kept.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }

            if(_request != null)
            {
                _request = null;
            }

            if(_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }

            if(_addedItems != null)
            {
                _addedItems.Clear();
                _addedItems = null;
            }

            _linkFindingsCommand = null;
            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            // Only rows created after the change take the new vessel id; existing rows keep
            // theirs.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}

/*
 * Shows a paged, auto-scrolling list of defect work orders for one vessel, filtered by the search
 * values held in this collection. On each page request GetItems builds a DefectWorkBasketResquest
 * from those values, fetches the page from the core API and wraps each row in a view model
 * carrying the vessel id. For the insurance policy association it also loads, once, the defect ids
 * already linked to insurance. OnSelectedItemsChanged uses those ids to deselect blocked defects
 * and to report the remaining selection through RaiseSelectedItemsChanged. SearchCommand reloads
 * the list, ClearCommand resets two filters, and Cleanup releases the lists, the callback and the
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class DefectWorkOrderCollection : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        #region Public Properties
        /// <summary>
        /// Receives the full current selection each time it is reported, including an empty list
        /// when everything is deselected.
        /// </summary>
        public Action<List<DefectWorkBasketResponseViewModel>> RaiseSelectedItemsChanged;
        /// <summary>
        /// Set once from the constructor argument; the private setter keeps callers from changing
        /// it afterwards.
        /// </summary>
        public string DamagerFormLabel { get { return _damageFormLabel; } private set { _damageFormLabel = value; } }
        /// <summary>
        /// Set only in the constructor; GetItems sends it as the vessel filter on every page and
        /// stamps it on each row.
        /// </summary>
        public string VesselId { get { return _vesselId; } }
        public string VesselName { get { return _vesselName; } }
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent { get { return _selectedCategoryComponent; } set { _selectedCategoryComponent = value; } }
        public string SystemAreaId { get { return _systemAreaId; } set { _systemAreaId = value; } }
        /// <summary>
        /// Read-only here; GetItems sends it as a one-element list, or as null when it is blank or
        /// whitespace.
        /// </summary>
        public string DefectSystemAreaId { get { return _defectSystemAreaId; } }
        public string ComponentId { get { return _componentId; } set { _componentId = value; } }
        public DateTime? FromDate { get { return _fromDate; } }
        public DateTime? ToDate { get { return _toDate; } }
        public bool ShowDue { get { return _showDue; } }
        public bool ShowOverdue { get { return _showOverdue; } }
        public bool AddInDamageForm { get { return _addInDamageForm; } }
        public bool IsCritical { get { return _isCritical; } }
        /// <summary>
        /// Sent with every page request as the priority filter.
        /// </summary>
        public List<string> Priority { get { return _priority; } private set { _priority = value; } }
        /// <summary>
        /// GetItems does not send this list; the request always carries its own fixed set of four
        /// statuses.
        /// </summary>
        public List<string> Status { get { return _status; } private set { _status = value; } }
        public List<string> Type { get { return _type; } private set { _type = value; } }
        public string TopSystemAreaId { get { return _topSystemAreaId; } set { _topSystemAreaId = value; } }
        public bool IsGuaranteeClaim { get { return _isGuaranteeClaim; } }
        public bool IsDefect { get { return _isDefect; } }
        public List<string> Category { get { return _category; } }
        public bool IsOffHire { get { return _isOffHire; } }
        public string DefectWorkOrderId { get { return _defectWorkOrderId; } }
        /// <summary>
        /// Settable by the owner; Cleanup clears the list in place before releasing it, so any
        /// holder of the same instance sees it emptied.
        /// </summary>
        public List<string> DefectIds { get { return _defectIds; } set { _defectIds = value; } }
        public string DefectName { get { return _defectName; } }
        /// <summary>
        /// When this equals the insurance policy key, GetItems loads the linked insurance defect
        /// ids and OnSelectedItemsChanged filters the selection against them.
        /// </summary>
        public string AssociationTypeId { get { return _associationTypeId; } set { _associationTypeId = value; } }
        /// <summary>
        /// Null means the linked ids have not been requested yet; an empty list means the request
        /// has started, was cancelled or found nothing.
        /// </summary>
        public List<string> MappedDefectsIds { get { return _mappedDefectsIds; } private set { _mappedDefectsIds = value; } }

        /// <summary>
        /// Created on first read and cached; with no can-execute check, it is always enabled.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob));
            }
        }

        /// <summary>
        /// Lazily created and cached like SearchCommand, and also always enabled.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        #endregion

        #region Private Properties
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private string _parentId;
        private string _damageFormLabel;
        private string _vesselId;
        private string _vesselName;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private string _systemAreaId;
        private string _defectSystemAreaId;
        private string _componentId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _showDue;
        private bool _showOverdue;
        private bool _addInDamageForm;
        private bool _isCritical;
      
        private List<string> _priority;
        private List<string> _status;
        private List<string> _type;

        private string _topSystemAreaId;
        private bool _isGuaranteeClaim;
        private bool _isDefect;
        private List<string> _category;
        private bool _isOffHire;
        private string _defectWorkOrderId;
        private List<string> _defectIds;
        private string _defectName;
        private string _associationTypeId;
        private List<string> _mappedDefectsIds;

        #endregion

        #region Constructor
        /// <summary>
        /// Paging runs automatically as the list scrolls.
        /// </summary>
        public DefectWorkOrderCollection(INavigationContext context, string vesselId, string vesselName, string damageFormLabel, string parentId)
            : base(context, false)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _parentId = parentId;
            _vesselName = vesselName;
            DamagerFormLabel = damageFormLabel;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The search request is rebuilt from the current field values on every call, so a filter
        /// changed between pages applies to the next page fetched. It is then wrapped with the
        /// paging request, which carries the page figures.
        /// </summary>
        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null if the call is cancelled, which leads to the empty result at the end.
            PagedResponse<List<DefectWorkBasketResponse>> result = null;
            var searchRequest = new DefectWorkBasketResquest()
            {
                VesselId = _vesselId,
                FromDate = FromDate,
                ToDate = ToDate,
                IsDue = ShowDue,
                IsOverdue = ShowOverdue,
                IsCritical = IsCritical,
                AddedInDamageForm = AddInDamageForm,
                ComponentId = _componentId,
                SystemAreaId = SystemAreaId,
                Priority = Priority,
                Status = new List<string>() { EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Cancelled), EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Completed), EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open), EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.ReOpen) },
                Type = Type,
                Category = Category,
                TopSystemAreaId = _topSystemAreaId,
                GuaranteeClaimRequired = IsGuaranteeClaim,
                IsDefect = IsDefect,
                IsOffHire = IsOffHire,
                DefectSystemAreaId = string.IsNullOrWhiteSpace(DefectSystemAreaId) ? null : new List<string> { DefectSystemAreaId },
                Title = _defectName
            };

            try
            {
                // Combines the base paging request with the search filters into the single
                // argument the core API takes.
                var pagedRequest = new CorePagedRequest<DefectWorkBasketResquest>(request, searchRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkBasket(pagedRequest, token);
            }
            catch (OperationCanceledException)
            {

            }

            // The defect ids already linked to an insurance claim are fetched only for the
            // insurance policy association, and only once per collection. It is set to an empty
            // list before the call, so a cancelled call is not retried on later pages.
            if (!string.IsNullOrWhiteSpace(AssociationTypeId) && AssociationTypeId == EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.InsurancePolicy))
            {
                if (MappedDefectsIds == null)
                {
                    MappedDefectsIds = new List<string>();
                    try
                    {
                        // On success this replaces the empty placeholder list. If the call is
                        // cancelled, the placeholder stays, so no defect is blocked for the rest
                        // of this collection's life.
                        MappedDefectsIds = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectIdsForInsurance(_vesselId, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                }
            }

            // A cancelled fetch, a null payload or a page with no rows all fall through to the
            // empty result.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)
                {
                    VesselId = _vesselId
                }).ToList();

                // The paging figures from the server are passed through, so automatic paging knows
                // when to stop.
                return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            // An empty result reports no further pages, so automatic paging can stop.
            return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Reports the selection to the owner, filtering it first for insurance associations. For
        /// example, with A unlinked but listed in MappedDefectsIds and B unlinked and not listed,
        /// one alert is shown for A, A is deselected, and the callback receives only B.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<DefectWorkBasketResponseViewModel> selectedItems)
        {
            if (selectedItems != null)
            {
                // Nothing is reported unless at least one selected defect is not already linked.
                if (RaiseSelectedItemsChanged != null && selectedItems.Any(x => !x.IsAlreadyLinked))
                {
                    // No null check is needed here, because a null AssociationTypeId simply fails
                    // the comparison and takes the unfiltered branch.
                    if (AssociationTypeId == EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.InsurancePolicy))
                    {

                        // Collects what is reported: defects not found in MappedDefectsIds, plus
                        // any already-linked defects, which skip the check and pass through.
                        var allowedItems = new List<DefectWorkBasketResponseViewModel>();
                        foreach (var item in selectedItems)
                        {
                            // A defect linked to another claim is deselected after the alert. The
                            // callback runs once, with the remaining selection.
                            if (!item.IsAlreadyLinked && MappedDefectsIds != null && MappedDefectsIds.Any() && MappedDefectsIds.Any(x => x.Equals(item.DwoId)))
                            {
                                // The alert is shown once for each blocked defect, so selecting
                                // several blocked defects shows several alerts.
                                VMService.DialogService.Alert("Selected Defect is already linked with Other Insurance claim");

                                // Only the row's own flag is cleared here; the callback still
                                // receives a separate list that leaves this item out.
                                item.IsSelected = false;
                            }
                            else
                                allowedItems.Add(item);

                        }
                        // Called once, after the loop, even when every selected item was blocked
                        // and the list is empty.
                        RaiseSelectedItemsChanged(allowedItems);
                    }
                    else
                        RaiseSelectedItemsChanged(selectedItems.ToList());
                }
            }
            // An empty selection is reported as well, so the owner can clear what it holds.
            if (selectedItems != null && selectedItems.Count() == 0 && RaiseSelectedItemsChanged != null)
            {
                // For an empty selection the earlier Any check is false, so this is the only call,
                // and the owner receives an empty list exactly once.
                RaiseSelectedItemsChanged(selectedItems.ToList());
            }
        }
        #endregion

        #region Search
        /// <summary>
        /// Reloads from the first page with the search fields as they are.
        /// </summary>
        private void SearchJob()
        {
            Refresh();
        }

        /// <summary>
        /// Clears the defect name and system area; no reload happens until Search is run.
        /// </summary>
        private void ClearSearch()
        {
            // DefectName has no setter, so its field is cleared directly. Dates, component,
            // priority and the other filters keep their values.
            _defectName = null;
            SystemAreaId = null;
        }
        #endregion

        #region ICleanup
        /// <summary>
        /// Lists are cleared before they are released, and the category component is cleaned up
        /// first, so nothing it holds outlives this collection.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup is called on the component before the reference is dropped, so its own
            // resources are released too.
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (RaiseSelectedItemsChanged != null)
            {
                RaiseSelectedItemsChanged = null;
            }
            // Priority, Status and Type are cleared in place and then nulled. Any other holder of
            // the same list instance also sees it emptied.
            if (Priority != null)
            {
                Priority.Clear();
                Priority = null;
            }
            if (Status != null)
            {
                Status.Clear();
                Status = null;
            }
            if (Type != null)
            {
                Type.Clear();
                Type = null;
            }
            if (_defectIds != null)
            {
                _defectIds.Clear();
                _defectIds = null;
            }
            if (_mappedDefectsIds != null)
            {
                _mappedDefectsIds.Clear();
                _mappedDefectsIds = null;
            }
            // Dropping the cached commands means a later read of SearchCommand or ClearCommand
            // would build new ones.
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}

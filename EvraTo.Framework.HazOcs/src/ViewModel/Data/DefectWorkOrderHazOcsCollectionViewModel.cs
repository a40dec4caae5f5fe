/*
 * Supplies a continuously scrolling, filterable list of defect work basket entries for one vessel,
 * shown from a damage form context. Filter properties are bound from the view, and SearchCommand
 * reloads through Refresh. The base scroll collection then calls GetItems per page, which packs
 * the current filters with the page request into one service call and wraps each returned entry in
 * a view model stamped with this vessel id. Selection changes are forwarded to
 * RaiseSelectedItemsChanged as a list, and Cleanup releases lists, the selected category and
 * commands before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    /// <summary>
    /// Items are DefectWorkBasketResponseViewModel; paging and item storage come from
    /// BaseScrollCollection.
    /// </summary>
    public class DefectWorkOrderHazOcsCollectionViewModel : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        #region Public Fields
        /// <summary>
        /// Raised when the selected items are changed
        /// </summary>
        public Action<List<DefectWorkBasketResponseViewModel>> RaiseSelectedItemsChanged;
        #endregion

        #region Private Fields 

        /// <summary>
        /// Holds the id of the parent damage form 
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Backing field for DamagerFormLabel; the constructor fills it through the property, so a
        /// change notification is raised.
        /// </summary>
        private string _damageFormLabel;

        /// <summary>
        /// Id of the vessel
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Name of the currently loaded vessel
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Selected node from a component category tree; it is not part of the search request and
        /// is only released in Cleanup.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;

        /// <summary>
        /// Holds selected SystemArea 
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Single defect system area filter; GetItems sends it as a one-element list, or null when
        /// blank.
        /// </summary>
        private string _defectSystemAreaId;

        /// <summary>
        /// Holds selected Component 
        /// </summary>
        private string _componentId;

        /// <summary>
        /// Holds Selected from date 
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Holds selected to date 
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// Holds selected show due
        /// </summary>
        private bool _showDue;

        /// <summary>
        /// Holds selected show overdue
        /// </summary>
        private bool _showOverdue;

        /// <summary>
        /// Holds selected add in damage form
        /// </summary>
        private bool _addInDamageForm;

        /// <summary>
        /// Holds selected critical filter
        /// </summary>
        private bool _isCritical;

        /// <summary>
        /// Holds selected Priority 
        /// </summary>
        private List<string> _priority;

        /// <summary>
        /// Holds selected Status 
        /// </summary>
        private List<string> _status;

        /// <summary>
        /// Holds selected Type 
        /// </summary>
        private List<string> _type;

        /// <summary>
        /// Sent as TopSystemAreaId in the search request.
        /// </summary>
        private string _topSystemAreaId;

        /// <summary>
        /// Sent as GuaranteeClaimRequired in the search request.
        /// </summary>
        private bool _isGuaranteeClaim;

        private bool _isDefect;

        /// <summary>
        /// Category filter list passed as it stands; null is sent when nothing was set.
        /// </summary>
        private List<string> _category;

        private bool _isOffHire;

        private string _defectWorkOrderId;

        /// <summary>
        /// Emptied and dropped in Cleanup.
        /// </summary>
        private List<string> _defectIds;

        /// <summary>
        /// Sent as the Title filter; ClearSearch resets it to null.
        /// </summary>
        private string _defectName;

        #endregion 

        #region RelayCommand 

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access and cached; Cleanup nulls the field, so a later access
                // would build a new command.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchJob));
            }
        }


        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Same lazy creation as SearchCommand; runs ClearSearch.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }
        #endregion 

        #region Public Properties


        public string DamagerFormLabel
        {
            get => _damageFormLabel;
            set => Set(() => DamagerFormLabel, ref _damageFormLabel, value);
        }

        /// <summary>
        /// Gets or sets the vessel Id
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        /// <summary>
        /// Gets or sets the Vessel name
        /// </summary>
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        /// <summary>
        /// Gets or sets the selected Component Category Tree object
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get => _selectedCategoryComponent;
            set => Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
        }

        /// <summary>
        /// Gets or sets the selected SystemArea 
        /// </summary>
        public string SystemAreaId
        {
            get => _systemAreaId;
            set => Set(() => SystemAreaId, ref _systemAreaId, value);
        }

        public string DefectSystemAreaId
        {
            get => _defectSystemAreaId;
            set => Set(() => DefectSystemAreaId, ref _defectSystemAreaId, value);
        }

        /// <summary>
        /// Gets or sets the selected Component 
        /// </summary>
        public string ComponentId
        {
            get => _componentId;
            set => Set(() => ComponentId, ref _componentId, value);
        }

        /// <summary>
        /// Gets or sets the selected from date 
        /// </summary>
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        /// <summary>
        /// Gets or sets the selected ToDate 
        /// </summary>
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        /// <summary>
        /// Gets or sets the selected Show due
        /// </summary>
        public bool ShowDue
        {
            get => _showDue;
            set => Set(() => ShowDue, ref _showDue, value);
        }

        /// <summary>
        /// Gets or sets the selected overdue
        /// </summary>
        public bool ShowOverdue
        {
            get => _showOverdue;
            set => Set(() => ShowOverdue, ref _showOverdue, value);
        }

        /// <summary>
        /// Gets or sets the selected add in damage form 
        /// </summary>
        public bool AddInDamageForm
        {
            get => _addInDamageForm;
            set => Set(() => AddInDamageForm, ref _addInDamageForm, value);
        }

        /// <summary>
        /// Gets or sets the selected critical filter
        /// </summary>
        public bool IsCritical
        {
            get => _isCritical;
            set => Set(() => IsCritical, ref _isCritical, value);
        }

        /// <summary>
        /// Gets or sets the selected Priority 
        /// </summary>
        public List<string> Priority
        {
            get => _priority;
            set => Set(() => Priority, ref _priority, value);
        }

        /// <summary>
        /// Gets and Sets the Selected Status 
        /// </summary>
        public List<string> Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        /// <summary>
        /// Gets and Sets the Selected type 
        /// </summary>
        public List<string> Type
        {
            get => _type;
            set => Set(() => Type, ref _type, value);
        }

        public string TopSystemAreaId
        {
            get => _topSystemAreaId;
            set => Set(() => TopSystemAreaId, ref _topSystemAreaId, value);
        }

        public bool IsGuaranteeClaim
        {
            get => _isGuaranteeClaim;
            set => Set(() => IsGuaranteeClaim, ref _isGuaranteeClaim, value);
        }
        public bool IsDefect
        {
            get => _isDefect;
            set => Set(() => IsDefect, ref _isDefect, value);
        }

        public List<string> Category
        {
            get => _category;
            set => Set(() => Category, ref _category, value);
        }
        public bool IsOffHire
        {
            get => _isOffHire;
            set => Set(() => IsOffHire, ref _isOffHire, value);
        }

        public string DefectWorkOrderId
        {
            get => _defectWorkOrderId;
            set => Set(() => DefectWorkOrderId, ref _defectWorkOrderId, value);
        }

        public List<string> DefectIds
        {
            get => _defectIds;
            set => Set(() => DefectIds, ref _defectIds, value);
        }

        public string DefectName
        {
            get => _defectName;
            set => Set(() => DefectName, ref _defectName, value);
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Vessel id, vessel name and parent id go straight into fields without change
        /// notification, while the label goes through its property and raises one.
        /// </summary>
        public DefectWorkOrderHazOcsCollectionViewModel(INavigationContext context, string vesselId, string vesselName, string damageFormLabel, string parentId) : base(context, enableGenericNavigation: false)
        {
            AutoPage = true; // set to true to load continuous scrolling 
            _vesselId = vesselId;
            _parentId = parentId;
            _vesselName = vesselName;
            DamagerFormLabel = damageFormLabel;
        }
        #endregion

        #region Private Methods  

        /// <summary>
        /// Called by the base scroll collection for each page. Filters are read from the properties
        /// at call time, so a filter change takes effect on the next page fetched, such as after
        /// SearchCommand calls Refresh.
        /// </summary>
        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // Stays null when the call is cancelled, which leads to the empty result below.
            DataServices.Shared.PagedResponse<List<DefectWorkBasketResponse>> result = null;

            // Make request to web service 
            var searchRequest = new DefectWorkBasketResquest
            {
                VesselId = _vesselId,
                FromDate = this.FromDate,
                ToDate = this.ToDate,
                IsDue = this.ShowDue,
                IsOverdue = this.ShowOverdue,
                IsCritical = this.IsCritical,
                AddedInDamageForm = this.AddInDamageForm,
                ComponentId = _componentId,
                SystemAreaId = this.SystemAreaId,
                Priority = this.Priority,
                Status = new List<string>
                {
                    EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Draft),
                    EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Created),
                    EnumsHelper.GetKeyValue(DefectWorkOrderStatus.UnderReview),
                    EnumsHelper.GetKeyValue(DefectWorkOrderStatus.Postponed)
                },
                Type = this.Type,
                Category = this.Category,
                TopSystemAreaId = _topSystemAreaId,
                GuaranteeClaimRequired = this.IsGuaranteeClaim,
                IsDefect = this.IsDefect,
                IsOffHire = this.IsOffHire,
                DefectSystemAreaId = string.IsNullOrWhiteSpace(DefectSystemAreaId) ? null : new List<string> { DefectSystemAreaId },
                Title = DefectName
            };

            // The request above fixes Status to Draft, Created, UnderReview and Postponed, and
            // turns DefectSystemAreaId into a list: "A1" becomes ["A1"], while null, "" or "   "
            // become null.
            try
            {
                // Combines the page request from the base collection with the filter object, so
                // one call carries both paging and filters.
                var corePagedRequest = new CorePagedRequest<DefectWorkBasketResquest>(request, searchRequest);
                // A cancelled call is swallowed and leaves result null; other exceptions propagate
                // to the caller.
                result = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkBasket(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }

            // A null response, a null Result or zero rows all fall through to EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each row gets this collection's _vesselId through the object initializer, after
                // its own constructor has run.
                var data = result.Result
                    .Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext, enableGenericNavigation: false)
                    {
                        VesselId = _vesselId
                    }).ToList();

                // Paging counters come straight from the service response, giving the base
                // collection the server's total pages, total records, page size and page number.
                return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, result.TotalPages, result.TotalRecords,
                    result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when the selected items are changed.
        /// </summary>
        /// <param name="selectedItems"></param>
        protected override void OnSelectedItemsChanged(IEnumerable<DefectWorkBasketResponseViewModel> selectedItems)
        {
            // A null selection is ignored rather than forwarded; otherwise the sequence is
            // materialized with ToList so subscribers receive a list.
            if (selectedItems != null)
            {
                RaiseSelectedItemsChanged?.Invoke(selectedItems.ToList());
            }
        }

        #endregion 

        #region Private Methods 

        private void SearchJob()
        {
            // Reruns the query through the base Refresh using whatever filters are set at that
            // moment.
            Refresh();
        }
        /// <summary>
        /// Resets only DefectName and SystemAreaId; dates, flags, lists and the other ids keep
        /// their values, and nothing reloads until SearchCommand runs.
        /// </summary>
        private void ClearSearch()
        {
            DefectName = null;
            SystemAreaId = null;
          
        }
        #endregion 

        #region Cleanup 
        /// <summary>
        /// Releases the selected category view model, empties and drops the filter lists and
        /// DefectIds, detaches the selection callback and the commands, then calls base.Cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }
            if (RaiseSelectedItemsChanged != null)
                RaiseSelectedItemsChanged = null;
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
            // _defectIds is handled through the field, so unlike Priority, Status and Type no
            // property notification is raised for it.
            if (_defectIds != null)
            {
                _defectIds.Clear();
                _defectIds = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

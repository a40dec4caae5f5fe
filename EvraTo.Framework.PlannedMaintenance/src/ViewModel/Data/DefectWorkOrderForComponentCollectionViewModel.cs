/*
 * Pages defect work orders for one vessel into a scrolling list and lets the user open the defect
 * history of the selected row. Each time GetItems runs, it copies the current filter properties
 * into a DefectWorkBasketResquest. The vessel id fixed at construction goes in too, and the
 * request is sent to the vessel core API. Each returned row is wrapped in a view model stamped
 * with that vessel id. Selection changes re-evaluate the one view command that the context menu
 * also uses, and Cleanup releases the filters, menu and command before the base cleanup.
 */
#region Using
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class DefectWorkOrderForComponentCollectionViewModel : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        #region Private Variable(s)
        public Action<List<DefectWorkBasketResponseViewModel>> RaiseSelectedItemsChanged;
        private string _vesselId;
        private bool _showChildComponents;
        private string _vesselName;
        private string _damageFormLabel;
        private RelayCommand _viewDefectCommand;
        private List<MenuItem> _contextMenu;
        #endregion

        #region Command(s)
        /// <summary>
        /// Created on first read and cached, so the context menu and bindings share one instance.
        /// After Cleanup drops the field, the next read builds a fresh command wired to ViewDefect
        /// and CanViewDefect.
        /// </summary>
        public RelayCommand ViewDefectCommand => _viewDefectCommand ?? (_viewDefectCommand = new RelayCommand(ViewDefect, CanViewDefect));
        #endregion

        #region Properties
        #region Search box Filters
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value);
            }
        }

        /// <summary>
        /// Every read builds a new one-item menu and overwrites _contextMenu, so Cleanup clears
        /// only the most recently built list. The command inside each menu is the cached
        /// ViewDefectCommand.
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu = InitialiseDefectContextMenu();

        private string _systemAreaId;
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }
        private string _componentId;
        public string ComponentId
        {
            get
            {
                return _componentId;
            }
            set
            {
                Set(() => ComponentId, ref _componentId, value);
            }
        }
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }
        private bool _showDue;
        public bool ShowDue
        {
            get
            {
                return _showDue;
            }
            set
            {
                Set(() => ShowDue, ref _showDue, value);
            }
        }
        private bool _showOverdue;
        public bool ShowOverdue
        {
            get
            {
                return _showOverdue;
            }
            set
            {
                Set(() => ShowOverdue, ref _showOverdue, value);
            }
        }
        private bool _addInDamageForm;
        public bool AddInDamageForm
        {
            get
            {
                return _addInDamageForm;
            }
            set
            {
                Set(() => AddInDamageForm, ref _addInDamageForm, value);
            }
        }

        private bool _isCritical;
        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                Set(() => IsCritical, ref _isCritical, value);
            }
        }

        /// <summary>
        /// The Priority, Status and Type lists are placed into the search request by reference.
        /// Cleanup empties them in place, which also empties them for any other code holding the
        /// same list.
        /// </summary>
        private List<string> _priority;
        public List<string> Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                Set(() => Priority, ref _priority, value);
            }
        }

        private List<string> _status;
        public List<string> Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        private List<string> _type;
        public List<string> Type
        {
            get
            {
                return _type;
            }
            set
            {
                Set(() => Type, ref _type, value);
            }
        }
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Vessel id and name stay fixed for the life of the collection: the id scopes every
        /// request and stamps every row, and a blank name keeps CanViewDefect false. The damage
        /// form label is read once here from global settings and falls back to Constant.Tec01 when
        /// the settings are missing or DefectFormName is blank.
        /// </summary>
        public DefectWorkOrderForComponentCollectionViewModel(INavigationContext context, string vesselId, string vesselName, bool showChildComponents) : base(context)
        {
            AutoPage = true;
            _vesselId = vesselId;
            _vesselName = vesselName;
            _showChildComponents = showChildComponents;

            // Assign DamageForm label
            if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName))
                _damageFormLabel = VMService.ModuleService.GlobalSettings.DefectFormName;
            else
                _damageFormLabel = Constant.Tec01;
        }

        /// <summary>
        /// Parameterless constructor for the designer: it uses a design navigation context and
        /// leaves vessel id and name unset. Only in design mode does it give
        /// SelectedCategoryComponent a placeholder.
        /// </summary>
        public DefectWorkOrderForComponentCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                SelectedCategoryComponent = new ComponentCategoryTreeResponseViewModel(NavigationContext.DesignContext());
            }
        }

        #region Override Method(s)
        /// <summary>
        /// Fetches one page. The filter values are captured into the request at call time, so
        /// changing a filter affects only pages fetched afterwards.
        /// </summary>
        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Prepare data request
            DefectWorkBasketResquest searchRequest = new DefectWorkBasketResquest
            {
                VesselId = _vesselId,
                FromDate = FromDate,
                ToDate = ToDate,
                IsDue = ShowDue,
                IsOverdue = ShowOverdue,
                IsCritical = IsCritical,
                AddedInDamageForm = AddInDamageForm,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId,
                Priority = Priority,
                Status = Status,
                Type = Type
            };

            // The busy count is raised before the try and lowered in finally, so it stays balanced
            // whether the call completes, is cancelled or throws. A cancellation is swallowed and
            // leaves response null; any other exception still propagates after the busy count is
            // lowered.
            AddIsBusy();
            // Assign var
            PagedResponse<List<DefectWorkBasketResponse>> response = null;
            try
            {
                // Get Data
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkBasket(new CorePagedRequest<DefectWorkBasketResquest>(request, searchRequest), token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Return
            if (response != null && response.Result != null)
            {
                // Each row gets its VesselId from the collection, which is what lets the VesselId
                // check in CanViewDefect pass for loaded rows.
                List<DefectWorkBasketResponseViewModel> data = response.Result.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext) { VesselId = _vesselId }).ToList();
                // Page count, record total, page size and page number are passed through unchanged
                // from the response.
                return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                // Reached on cancellation, or when the service returns no response or a null
                // Result list.
                return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Command state is refreshed before the base handler runs, so the View Defect menu item
        /// and any bound control enable or disable with the new selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }
        #endregion
        #endregion

        #region Context menu
        private List<MenuItem> InitialiseDefectContextMenu()
        {
            return new List<MenuItem>()
            {
                new MenuItem
                {
                    Label = "View Defect Detail",
                    Command = ViewDefectCommand,
                    Icon = new ResourceIcon("ViewWorkOrderGeometry")
                }
            };
        }

        private void RaiseCommandChanges()
        {
            if (ViewDefectCommand != null)
            {
                ViewDefectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// All four must hold: a selection, a non-blank VesselId on it, a non-blank vessel name
        /// from the constructor, and a non-blank DwoId. For example, a row whose DwoId is only
        /// whitespace leaves the command disabled.
        /// </summary>
        private bool CanViewDefect()
        {
            return SelectedItem != null
                && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                && !string.IsNullOrWhiteSpace(_vesselName)
                && !string.IsNullOrWhiteSpace(SelectedItem.DwoId);
        }
        #endregion

        #region View Defect
        /// <summary>
        /// Uses the collection's own vessel id and name and the damage form label chosen in the
        /// constructor. From the selected row it passes the DwoId and the GuaranteeClaimRequired
        /// flag.
        /// </summary>
        private void ViewDefect()
        {
            VMService.ModuleNavigationService.DefectManager.NavigateDefectHistory(NavigationContext, _vesselId, _vesselName, _damageFormLabel, SelectedItem.DwoId, SelectedItem.GuaranteeClaimRequired);
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Releases, in order, the category component (after its own Cleanup), the last built
        /// context menu, the filter lists and the command, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                SelectedCategoryComponent = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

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

            if (_viewDefectCommand != null)
            {
                // Dropping the field only detaches the cached instance. A later read of
                // ViewDefectCommand or ContextMenu creates a new one.
                _viewDefectCommand = null;
            }

            if (Type != null)
            {
                Type.Clear();
                Type = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

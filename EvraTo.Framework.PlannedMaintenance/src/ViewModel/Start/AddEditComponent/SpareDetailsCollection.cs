/*
 * A paged, scrollable list of the spare parts mapped to one component, with commands to unmap the
 * selected spare or open its usage history. GetItems fetches each page from the vessel core API by
 * component id and stamps every result with this collection's component and vessel ids before
 * wrapping it in a row view model. Unmapping only sets a local IsDeleted flag on the selected row,
 * which disables its commands and details toggle, hides the details panel and lowers SparesCount.
 * Each selection change is broadcast through the MvvmLight messenger and re-evaluates which
 * commands are available. The context menu is rebuilt on every read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Threading;
using System;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class SpareDetailsCollection : BaseScrollCollection<SearchSparePartResponseViewModel>
    {
        #region Private Members

        private string _componentId;
        private string _vesselId;
        /// <summary>
        /// When true, CanUnmapSpare returns false, so unmapping is blocked while usage history
        /// stays available.
        /// </summary>
        private bool _isInViewMode;
        private SparesDetailsViewModel _spareDetailsView;
        private List<MenuItem> _contextMenu;
        private bool _isDetailsToggleEnabled;
        private int _sparesCount;

        private RelayCommand _unmapSpareCommand;
        private RelayCommand _spareUsageHistoryCommand;

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // Set returns true only when the value actually changes, so command availability
                // is re-evaluated only on a real switch.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public SparesDetailsViewModel SpareDetailsView
        {
            get { return _spareDetailsView; }
            set { Set(() => SpareDetailsView, ref _spareDetailsView, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get
            {
                // Every read builds a fresh list and overwrites the cached field, so each binding
                // sees new MenuItem instances wired to the same lazily created commands.
                return _contextMenu = InitialiseContextMenu();
            }
        }

        /// <summary>
        /// RaiseCommandChanges keeps this in step with the selection: true only for a selected row
        /// that is not flagged as deleted.
        /// </summary>
        public bool IsDetailsToggleEnabled
        {
            get { return _isDetailsToggleEnabled; }
            set { Set(() => IsDetailsToggleEnabled, ref _isDetailsToggleEnabled, value); }
        }

        /// <summary>
        /// UpdateSparesCount is the only code here that assigns this, and it counts only rows not
        /// flagged as deleted.
        /// </summary>
        public int SparesCount
        {
            get { return _sparesCount; }
            set { Set(() => SparesCount, ref _sparesCount, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// With a null or blank componentId, GetItems never calls the service and every page comes
        /// back empty.
        /// </summary>
        public SpareDetailsCollection(INavigationContext context, string componentId, string vesselID) : base(context)
        {
            _componentId = componentId;
            _vesselId = vesselID;
            SpareDetailsView = new SparesDetailsViewModel(NavigationContext, false, null);
        }
        /// <summary>
        /// The design-time constructor makes the details view visible and adds one sample row when
        /// running in the designer.
        /// </summary>
        public SpareDetailsCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                int estimatedPrice = 100;
                SpareDetailsView = new SparesDetailsViewModel
                {
                    IsVisible = true
                };
                //Add
                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse
                {
                    VesselInventoryName = "Part Name1",
                    DrawingPosition = "54763892",
                    EstimatedPrice = estimatedPrice,
                    IsCertificateRequired = true,
                    IsConsumable = true,
                    IsCritical = true,
                    IsDangerousGoods = true,
                    IsOperationalCritical = true,
                    IsTechnicalCritical = true,
                    MakerReferenceNumber = "GSTB2462",
                    MappedComponentsCount = 5,
                    MeasurementUnit = "PCS",
                    MinimumStock = 5,
                    NumberFitted = 7,
                    OperationalMinimumStock = 8,
                    ParId = "GLASS00076",
                    PendingSparesCount = 2,
                    RecommendedROB = 7,
                    RemainingOnBoard = 20,
                    TechnicalMinimumStock = 80,
                }, NavigationContext.DesignContext()));

            }
        }
        #endregion
        #region Commands
        public RelayCommand UnmapSpareCommand
        {
            get
            {
                // The command is created once on first read; CanUnmapSpare is re-queried whenever
                // RaiseCommandChanges runs.
                return _unmapSpareCommand ?? (_unmapSpareCommand = new RelayCommand(UnmapSpare, CanUnmapSpare));
            }
        }

        public RelayCommand SpareUsageHistoryCommand
        {
            get
            {
                return _spareUsageHistoryCommand ?? (_spareUsageHistoryCommand = new RelayCommand(NavigateUsageHistory, CanNavigateUsageHistory));
            }
        }
        #endregion
        #region Override Methods
        /// <summary>
        /// A canceled request is swallowed and leaves result null, so an empty page is returned.
        /// The finally block clears the busy indicator in every case, including when another
        /// exception propagates to the caller.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchSparePartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<SearchSparePartResponse>> result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {

                    //Get All Spares
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSparePartByComponentId(new CorePagedRequest<string>(request, _componentId), token);

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A missing response or a null Result list falls through to EmptyResult rather than
            // failing.
            if (result != null && result.Result != null)
            {
                // Each response is stamped with this collection's component and vessel ids before
                // it is wrapped, so every row carries both ids.
                result.Result.ForEach(r => { r.PtrId = _componentId; r.VesId = _vesselId; });
                var data = result.Result.Select(x => new SearchSparePartResponseViewModel(x, NavigationContext)).ToList();

                // The paging figures (total pages, records, page size and page number) are passed
                // through from the service response unchanged.
                return new ScrollResult<List<SearchSparePartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchSparePartResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The message carries the context ID, so it is tied to this navigation context; a null
            // context sends a null ID.
            Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(SelectedItem, NavigationContext?.ID));

            RaiseCommandChanges();
        }
        private List<MenuItem> InitialiseContextMenu()
        {
            var menu = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Unmap Spare",
                    Command = UnmapSpareCommand,
                    Icon = new ResourceIcon("UnMapGeometry")
                },
                new MenuItem
                {
                    Label = "Usage History",
                    Command = SpareUsageHistoryCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                }
            };
            if (SpareDetailsView != null)
            {
                // Only the first entry of the details view's ShowDetailsMenu is appended, as the
                // menu's third item.
                menu.Add(SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault());
            }

            return menu;
        }

        private void RaiseCommandChanges()
        {
            // Reading these properties creates the commands if they do not exist yet, so both are
            // present when these checks run.
            if (UnmapSpareCommand != null)
            {
                UnmapSpareCommand.RaiseCanExecuteChanged();
            }

            if (SpareUsageHistoryCommand != null)
            {
                SpareUsageHistoryCommand.RaiseCanExecuteChanged();
            }

            // The details toggle follows the same rule as CanNavigateUsageHistory.
            IsDetailsToggleEnabled = SelectedItem != null && !SelectedItem.IsDeleted;
        }
        #endregion

        #region Unmap Spare

        private bool CanUnmapSpare()
        {
            // The permission lookup runs only when a component id is set. With a blank id, any
            // selected row that is not flagged as deleted can be unmapped outside view mode.
            return
                SelectedItem != null &&
                !SelectedItem.IsDeleted &&
                !IsInViewMode &&
                (string.IsNullOrWhiteSpace(_componentId) || VMService.ModuleService.GetSecurityKey(
                    "PlannedMaintenance",
                    "9DCC3C92-6330-4ED1-9CB9-049107350115").Permission);
        }

        private void UnmapSpare()
        {
            if (SelectedItem != null)
            {
                // A spare mapped to just this component is refused with a warning and no
                // confirmation prompt.
                if (SelectedItem.HasMultipleMappedComponents)
                {
                    ShowUnmapSpareConfirmDialog();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning,
                        "Selected Spare cannot be unmapped as it is mapped to only one component and will become a lone spare.");
                }
            }
        }

        private void ShowUnmapSpareConfirmDialog()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to unmap the spare?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Only a dialog result equal to true runs the unmap; the busy indicator is set
                    // around that synchronous call.
                    if (value.Equals(true))
                    {
                        AddIsBusy();
                        ExecuteUnmapSpare();
                        RemoveIsBusy();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        private void ExecuteUnmapSpare()
        {
            if (SelectedItem != null)
            {
                // The row is only flagged, not removed or saved here; it stays in Items but drops
                // out of SparesCount and command availability.
                SelectedItem.IsDeleted = true;
            }

            if (SpareDetailsView != null && SpareDetailsView.IsVisible)
            {
                SpareDetailsView.IsVisible = false;
            }

            // The commands are re-evaluated first, so the now-deleted row disables them, and then
            // the count is recalculated.
            RaiseCommandChanges();
            UpdateSparesCount();
        }
        #endregion

        #region Usage History

        private bool CanNavigateUsageHistory()
        {
            return SelectedItem != null && !SelectedItem.IsDeleted;
        }

        public void UpdateSparesCount()
        {
            // For example, three items with one flagged as deleted gives 2, and a null or empty
            // Items gives 0.
            SparesCount = Items != null && Items.Any() ? Items.Count(item => !item.IsDeleted) : 0;
        }

        private void NavigateUsageHistory()
        {
            if (SelectedItem != null)
            {
                // The target page receives the spare's VivId under "VesselInventoryId" and the
                // whole row under "SelectedSpare".
                var parameter = new Dictionary<string, object>() { { "VesselInventoryId", SelectedItem.VivId }, { "SelectedSpare", SelectedItem } };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUsageHistory(NavigationContext, parameter);
            }
        }
        #endregion
        public override void Cleanup()
        {
            if (SpareDetailsView != null)
            {
                // The details view is cleaned up and then released. The commands are dropped too,
                // so a later read of their properties would create new ones.
                SpareDetailsView.Cleanup();
                SpareDetailsView = null;
            }

            if (_unmapSpareCommand != null)
            {
                _unmapSpareCommand = null;
            }

            if (_spareUsageHistoryCommand != null)
            {
                _spareUsageHistoryCommand = null;
            }

            base.Cleanup();
        }
    }
}

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// Collection class to hold the list of spares present in search spares view
    /// </summary>
    public class HDMSparesDetailsCollection : BaseScrollCollection<SearchSparePartResponseViewModel>
    {
        /// <summary>
        /// Component Id
        /// </summary>
        private string _componentId;

        /// <summary>
        /// Hdm spares details view
        /// </summary>
        private HdmSparesSideDetailsViewModel _spareDetailsView;

        /// <summary>
        /// For full page view
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Context menu for collection item
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Toggle details
        /// </summary>
        private bool _isDetailsToggleEnabled;  

        /// <summary>
        /// Count of spares currently in collection
        /// </summary>
        private int _sparesCount;

        /// <summary>
        /// Relay Command for Unmap spare
        /// </summary>
        private RelayCommand _unmapSpareCommand;

        /// <summary>
        /// Relay Command for Spare History
        /// </summary>
        private RelayCommand _spareUsageHistoryCommand;

        /// <summary>
        /// Hdm Spare details view
        /// </summary>
        public HdmSparesSideDetailsViewModel SpareDetailsView
        {
            get => _spareDetailsView;
            set => Set(() => SpareDetailsView, ref _spareDetailsView, value);
        }

        /// <summary>
        /// Is Detail in view mode
        /// </summary>
        public bool IsInViewMode
        {
            get => _isInViewMode;
            set
            {
                // Commands depend on view mode, so a real change must re-query CanExecute or unmap
                // stays enabled after entering view mode.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                    RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Context menu for collection item
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu = InitialiseContextMenu();

        /// <summary>
        /// Toggle details for spares
        /// </summary>
        public bool IsDetailsToggleEnabled
        {
            get => _isDetailsToggleEnabled;
            set => Set(() => IsDetailsToggleEnabled, ref _isDetailsToggleEnabled, value);
        }

        /// <summary>
        /// Property to hold the count of Spares
        /// </summary>
        public int SparesCount
        {
            get => _sparesCount;
            set => Set(() => SparesCount, ref _sparesCount, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HDMSparesDetailsCollection"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="componentId">The component Id.</param>
        public HDMSparesDetailsCollection(INavigationContext context, string componentId)
            : base(context)
        {
            _componentId = componentId;
            // The side details view is created for every instance, so InitialiseContextMenu always
            // appends its show-details entry outside design mode.
            SpareDetailsView = new HdmSparesSideDetailsViewModel(NavigationContext, false);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HDMSparesDetailsCollection"/> class for design mode.
        /// </summary>
        public HDMSparesDetailsCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var estimatedPrice = 100;
            if (IsInDesignMode)
            {
                SpareDetailsView = new HdmSparesSideDetailsViewModel { IsVisible = true };
                Add(new SearchSparePartResponseViewModel(new SearchSparePartResponse()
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
                    TechnicalMinimumStock = 80
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Relay command for Unmap Spare Command
        /// </summary>
        public RelayCommand UnmapSpareCommand
        {
            get
            {
                return _unmapSpareCommand ?? (_unmapSpareCommand = new RelayCommand(UnmapSpare, CanUnmapSpare));
            }
        }

        /// <summary>
        /// Relay command for Spare Usage History Command
        /// </summary>
        public RelayCommand SpareUsageHistoryCommand
        {
            get
            {
                return _spareUsageHistoryCommand ?? (_spareUsageHistoryCommand = new RelayCommand(NavigateUsageHistory, CanNavigateUsageHistory));
            }
        }

        /// <summary>
        /// Get search spares for Details
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>
        /// The task.
        /// </returns>
        protected override async Task<ScrollResult<List<SearchSparePartResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<SearchSparePartResponse>> result = null;
            try
            {
                // With no component id, no service call is made and the method falls through to an
                // empty result.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetSparePartByComponentId(
                        new CorePagedRequest<string>(request, _componentId), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and failure alike; other exceptions still
                // propagate after busy is cleared.
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new SearchSparePartResponseViewModel(x, NavigationContext)).ToList();
                // Paging metadata is passed straight from the response so the base collection can
                // decide whether more pages remain.
                return new ScrollResult<List<SearchSparePartResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<SearchSparePartResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// When selected item change event occur    
        /// </summary> 
        protected override void OnSelectedItemChanged()
        {
            // Broadcast is scoped by the navigation context id so only listeners in the same
            // context react; SelectedItem may be null when the selection is cleared.
            Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(SelectedItem, NavigationContext?.ID));
            RaiseCommandChanges();
        }


        /// <summary>
        /// Initialise context menu
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {  
            List<MenuItem> contextMenu = new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Unmap Spare",
                    Command = UnmapSpareCommand,
                    Icon = new ResourceIcon("UnMapGeometry")
                },
                new MenuItem()
                {
                    Label = "Usage History",
                    Command = SpareUsageHistoryCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                }
            };

            if(SpareDetailsView != null)
            {
                // Only the first show-details entry is taken; if that menu is empty, a null item
                // is appended.
                contextMenu.Add(SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault());
            }
            return contextMenu;
        }

        private void RaiseCommandChanges()
        {
            UnmapSpareCommand?.RaiseCanExecuteChanged();
            SpareUsageHistoryCommand?.RaiseCanExecuteChanged();

            // The details toggle follows the same rule as usage history: a selected, not-deleted
            // spare, regardless of view mode.
            IsDetailsToggleEnabled = SelectedItem != null && !SelectedItem.IsDeleted;
        }

        /// <summary>
        /// Indicates whether unmap spare command is enabled or not(No spare should be deleted and it should not be in view mode)
        /// </summary>
        /// <returns></returns>
        private bool CanUnmapSpare()
        {
            // Unmapping is also blocked in view mode, unlike usage history, which stays available
            // there.
            return SelectedItem != null && !SelectedItem.IsDeleted && !IsInViewMode;
        }

        /// <summary>
        /// Unmaps the spare from the component.
        /// </summary>
        private void UnmapSpare()
        {
            if (SelectedItem != null)
            {
                // A spare mapped to a single component is never unmapped here, so it cannot be
                // left without any component.
                if (SelectedItem.HasMultipleMappedComponents)
                {
                    ShowUnmapSpareConfirmDialog();
                }
                else 
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Selected Spare cannot be unmapped as it is mapped to only one component and will become a lone spare.");
                }
            }
        }

        /// <summary>
        /// Show the unmap spare Confirm dialog
        /// </summary>
        private void ShowUnmapSpareConfirmDialog()
        {
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to unmap the spare?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // The dialog may close with a non-bool value or false; only an explicit true
                    // proceeds.
                    if (Equals(value, true))
                    {
                        AddIsBusy();
                        // Unmapping is local only: the item is flagged deleted and stays in Items,
                        // so counts and commands must skip deleted items.
                        ExecuteUnmapSpare();
                        RemoveIsBusy();
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Execute unmap Spare
        /// </summary>
        private void ExecuteUnmapSpare()
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsDeleted = true;
            }

            if (SpareDetailsView != null && SpareDetailsView.IsVisible)
            {
                // The side panel would otherwise keep showing a spare that is now unmapped.
                SpareDetailsView.IsVisible = false;
            }

            RaiseCommandChanges();
            // Must run after the delete flag is set so the count excludes this spare.
            UpdateSparesCount();
        }

        /// <summary>
        /// Indicates whether spare usage history command is enabled or not(No spare should be deleted)
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateUsageHistory()
        {
            return SelectedItem != null && !SelectedItem.IsDeleted;
        }

        /// <summary>
        /// Update Spares Count
        /// </summary>
        public void UpdateSparesCount()
        {
            // Deleted items stay in the list, so they are excluded from the count; an empty or
            // null list gives zero.
            SparesCount = Items != null && Items.Any() ? Items.Count(item => !item.IsDeleted) : 0;
        }

        /// <summary>
        /// Navigate to usage history
        /// </summary>
        private void NavigateUsageHistory()
        {
            if (SelectedItem != null)
            {
                var param = new Dictionary<string, object>
                {
                    {"VesselInventoryId", SelectedItem.VivId},
                    {"SelectedSpare", SelectedItem}
                };

                VMService.ModuleNavigationService.Common.NavigateUsageHistory(NavigationContext, param);
            }
        }
        /// <summary>
        /// On cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (SpareDetailsView != null)
            {
                SpareDetailsView.Cleanup();
                SpareDetailsView = null;
            }

            if (_unmapSpareCommand != null)
                _unmapSpareCommand = null;

            if (_spareUsageHistoryCommand != null)
            {
                _spareUsageHistoryCommand = null;
            }

            base.Cleanup();
        }
    }
}

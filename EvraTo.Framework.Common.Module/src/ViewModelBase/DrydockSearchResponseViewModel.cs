/*
 * Wraps a drydock search result entity for data binding: each property reads from the wrapped
 * entity and writes back to it, marking the wrapper dirty on a real change and raising a change
 * notification. Four commands are enabled only for a row with a vessel id, and three of those also
 * need a positive count. The yard command is always enabled and checks the yard id itself. Before
 * opening the order deliveries or defects views, the code loads the drydock header detail once,
 * caches it in _headerDetail and hands it to the target view with a one-year date window.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrydockSearchResponseViewModel : BaseEntityWrapper<DrydockSearchResponse>
    {
        /// <summary>
        /// Cached header detail. Null means not loaded yet. Once set, GetDrydockHeaderDetail will
        /// not fetch again until Cleanup clears it or HeaderDetail replaces it, even if what was
        /// set is only an empty view model.
        /// </summary>
        private DrydockDetailResponseViewModel _headerDetail;
        /// <summary>
        /// Anchor date for the order deliveries window, chosen by OnInitialised; until that method
        /// runs it holds default(DateTime).
        /// </summary>
        private DateTime _drydockDateToCompare;

        #region Properties

        /// <summary>
        /// Sent as the request's VdiId when the header detail is fetched; a blank value skips that
        /// fetch.
        /// </summary>
        public string DrydockId
        {
            get { return Entity?.DrydockId; }
            set
            {
                // Pattern shared by every entity-backed property in this class: with no entity the
                // setter does nothing and raises no notification. Otherwise the notification is
                // raised on every set, but AddConditionalIsDirty runs only when Object.Equals
                // reports a different value, so assigning the same string twice marks nothing
                // dirty.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrydockId, value))
                    {
                        Entity.DrydockId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrydockId);
                }
            }
        }

        /// <summary>
        /// Every command below enables on, or passes along, this value, and every navigation
        /// parameter built here carries it.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Becomes the display text of the vessel menu item handed to the work basket.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string CntId
        {
            get { return Entity?.CntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        public string CountryName
        {
            get { return Entity?.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        public string PortId
        {
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// ViewYardDetails navigates only when this is non-blank.
        /// </summary>
        public string YardId
        {
            get { return Entity?.YardId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.YardId, value))
                    {
                        Entity.YardId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.YardId);
                }
            }
        }

        public string Yard
        {
            get { return Entity?.Yard; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Yard, value))
                    {
                        Entity.Yard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Yard);
                }
            }
        }

        /// <summary>
        /// Together with ToDate, a source of the anchor date that OnInitialised picks.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // For nullable dates Object.Equals boxes both sides, so two nulls count as
                    // equal and two values compare by ticks alone; a value that differs only in
                    // DateTimeKind is not treated as a change.
                    if (!Object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remarks);
                }
            }
        }

        /// <summary>
        /// Read by CanViewExpectedOrderDeliveries; a null, zero or negative value disables that
        /// command.
        /// </summary>
        public int? ExpectedDeliveries
        {
            get { return Entity?.ExpectedDeliveries; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedDeliveries, value))
                    {
                        Entity.ExpectedDeliveries = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExpectedDeliveries);
                }
            }
        }

        public int? NoOfWorkOrders
        {
            get { return Entity?.NoOfWorkOrders; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfWorkOrders, value))
                    {
                        Entity.NoOfWorkOrders = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfWorkOrders);
                }
            }
        }

        /// <summary>
        /// Read by CanViewDefects with the same null, zero or negative rule.
        /// </summary>
        public int? NoOfDefects
        {
            get { return Entity?.NoOfDefects; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NoOfDefects, value))
                    {
                        Entity.NoOfDefects = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfDefects);
                }
            }
        }

        public string TechnicalOfficeName
        {
            get { return Entity?.TechnicalOfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalOfficeName);
                }
            }
        }

        public string TechnicalFleetName
        {
            get { return Entity?.TechnicalFleetName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalFleetName, value))
                    {
                        Entity.TechnicalFleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalFleetName);
                }
            }
        }

        public int? DeadWeight
        {
            get { return Entity?.DeadWeight; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeadWeight, value))
                    {
                        Entity.DeadWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeadWeight);
                }
            }
        }

        public string Size
        {
            get { return Entity?.Size; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Size);
                }
            }
        }

        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string Status
        {
            get { return Entity?.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public string YardCmpId
        {
            get { return Entity?.YardCmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.YardCmpId, value))
                    {
                        Entity.YardCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.YardCmpId);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prefers ToDate, then FromDate, then the current local time.
        /// ViewExpectedOrderDeliveriesAsync ends its one-year window at this value, so a row with
        /// only FromDate set gets a window ending on its start date.
        /// </summary>
        private void OnInitialised()
        {
            if (ToDate.HasValue)
            {
                _drydockDateToCompare = ToDate.Value;
            }
            else if (FromDate.HasValue)
            {
                _drydockDateToCompare = FromDate.Value;
            }
            else
            {
                _drydockDateToCompare = DateTime.Now;
            }
        }

        #endregion

        #region Command Methods

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Built on first access and reused afterwards; Cleanup nulls the field so a later
                // access builds a fresh command.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel, CanNavigateVessel));
            }
        }

        private RelayCommand _viewExpectedOrderDeliveriesCommand;
        public RelayCommand ViewExpectedOrderDeliveriesCommand
        {
            get
            {
                return _viewExpectedOrderDeliveriesCommand ?? (_viewExpectedOrderDeliveriesCommand = new RelayCommand(ViewExpectedOrderDeliveries, CanViewExpectedOrderDeliveries));
            }
        }

        /// <summary>
        /// Opens the vessel of the dry dock.
        /// </summary>
        private void NavigateVessel()
        {
            // Repeats the CanNavigateVessel check, so executing the command directly with a blank
            // VesselId does nothing.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselId);
            }
        }

        private bool CanNavigateVessel()
        {
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        private bool CanViewExpectedOrderDeliveries()
        {
            // The null test and the > 0 test together disable the command for a null, zero or
            // negative count. For example, with a non-blank VesselId, ExpectedDeliveries 0 gives
            // false and 3 gives true.
            return !string.IsNullOrWhiteSpace(VesselId) && ExpectedDeliveries != null && ExpectedDeliveries > 0;
        }

        /// <summary>
        /// Declared async void so it fits RelayCommand's Action. No caller receives the task, so an
        /// exception from the fetch is raised on the synchronization context instead of being
        /// returned.
        /// </summary>
        private async void ViewExpectedOrderDeliveries()
        {
            await ViewExpectedOrderDeliveriesAsync();
        }

        private async Task ViewExpectedOrderDeliveriesAsync()
        {
            // Must finish first: _headerDetail is read below and is null until this call sets it.
            await GetDrydockHeaderDetail();

            var navigationParameter = new CommonViewNavigationParameter();
            navigationParameter.VesselId = this.VesselId;
            // The window runs from midnight one year before the anchor to the anchor itself, time
            // included. For an anchor at 14:30, FromDate is 00:00 on the same calendar day a year
            // earlier and ToDate keeps 14:30. An anchor on 29 February maps to 28 February a year
            // earlier.
            navigationParameter.OrderDeliveryRequest = new OrderDeliveryDetailRequest()
            {
                VesselId = VesselId,
                FromDate = _drydockDateToCompare.AddYears(-1).Date,
                ToDate = _drydockDateToCompare,
            };
            navigationParameter.HeaderDetail = _headerDetail;
            // Both .Value calls rely on the dates assigned just above; the month abbreviation from
            // dd-MMM-yyyy follows the current culture.
            navigationParameter.ImportantNote = string.Format("The following are the list of all open orders or received (between {0} and {1}) where the Requisition/Order is applicable for \"Dry Dock\".", navigationParameter.OrderDeliveryRequest.FromDate.Value.ToString("dd-MMM-yyyy"), navigationParameter.OrderDeliveryRequest.ToDate.Value.ToString("dd-MMM-yyyy"));
            this.VMService.ModuleNavigationService.Common.NavigateToOrderDeliveriesView(this.NavigationContext, navigationParameter);
        }

        private RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            get
            {
                return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrders, CanViewWorkOrders));
            }
        }

        private RelayCommand _viewDefectCommand;
        public RelayCommand ViewDefectCommand
        {
            get
            {
                return _viewDefectCommand ?? (_viewDefectCommand = new RelayCommand(ViewDefects, CanViewDefects));
            }
        }

        private bool CanViewDefects()
        {
            // Same gate as CanViewExpectedOrderDeliveries, applied to NoOfDefects: a null, zero or
            // negative count disables the command.
            return !string.IsNullOrWhiteSpace(VesselId) && NoOfDefects != null && NoOfDefects > 0;
        }

        /// <summary>
        /// Enabled only for a row with a vessel and at least one work order; a null or zero count
        /// disables the command.
        /// </summary>
        private bool CanViewWorkOrders()
        {
            return !string.IsNullOrWhiteSpace(VesselId) && NoOfWorkOrders != null && NoOfWorkOrders > 0;
        }

        /// <summary>
        /// Opens the planned maintenance work basket of this row's vessel.
        /// </summary>
        private void ViewWorkOrders()
        {
            // Builds a vessel menu item from this row's id and name to seed the work basket;
            // unlike the defects and order deliveries paths, no header detail is loaded here.
            var selectedVessel = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                Identifier = VesselId,
                DisplayText = VesselName,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedVessel, null, null, true, false);
        }

        private async void ViewDefects()
        {
            await ViewDefectsAsync();
        }

        private async Task ViewDefectsAsync()
        {
            await GetDrydockHeaderDetail();

            // The defect window starts at midnight one year before the current time and ends now,
            // independent of the row's drydock dates and of _drydockDateToCompare.
            var navigationParameter = new CommonViewNavigationParameter()
            {
                VesselId = VesselId,
                DefectListRequest = new DefectWorkOrderDetailRequest()
                {
                    VesselId = VesselId,
                    FromDate = DateTime.Now.AddYears(-1).Date,
                    ToDate = DateTime.Now
                },
                HeaderDetail = _headerDetail,
                ImportantNote = "The following are the list of open defects which are planned for \"Dry Dock\".",
            };
            this.VMService.ModuleNavigationService.Common.NavigateToDefectWorkOrdersView(this.NavigationContext, navigationParameter);
        }

        private async Task GetDrydockHeaderDetail()
        {
            // Loads at most once. After a successful, skipped or cancelled fetch, _headerDetail is
            // non-null and later calls return at once without contacting the service.
            if (_headerDetail == null)
            {
                // The busy counter raised here is always lowered by the finally block, including
                // on cancellation or when the service call throws.
                this.AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                DrydockDetailResponse drydockDetail = null;
                DrydockDetailRequest request = new DrydockDetailRequest();
                request.VesselId = VesselId;
                request.VdiId = DrydockId;
                try
                {
                    // A blank DrydockId skips the service call and leaves drydockDetail null,
                    // which leads to the empty header detail below.
                    if (!string.IsNullOrWhiteSpace(DrydockId))
                    {
                        drydockDetail = await this.VMService.DataService.DrydockServiceAPI.GetDrydockDetailById(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled request is swallowed and arrives here with drydockDetail null. Any
                // other exception leaves this method after RemoveIsBusy with _headerDetail still
                // null, so the next call tries again.
                if (drydockDetail != null)
                {
                    _headerDetail = new DrydockDetailResponseViewModel(drydockDetail, this.NavigationContext);
                }
                else
                {
                    // The empty view model is still cached, so a blank DrydockId or a cancelled
                    // fetch is not retried by later calls.
                    _headerDetail = new DrydockDetailResponseViewModel(this.NavigationContext);
                }
            }
        }

        private RelayCommand _viewYardDetailsCommand;
        public RelayCommand ViewYardDetailsCommand
        {
            // No CanExecute is given, so the command is always enabled; ViewYardDetails itself
            // ignores a blank YardId.
            get { return _viewYardDetailsCommand ?? (_viewYardDetailsCommand = new RelayCommand(ViewYardDetails)); }
        }

        private void ViewYardDetails()
        {
            if (!string.IsNullOrWhiteSpace(YardId))
            {
                MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
                parameter.YardId = YardId;
                parameter.VesselId = VesselId;
                this.VMService.ModuleNavigationService.Common.NavigateToYardDetailsDialog(this.NavigationContext, parameter);
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the cached header detail before dropping it, then nulls the command fields so
        /// any later access builds new commands, and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_headerDetail != null)
            {
                _headerDetail.Cleanup();
                _headerDetail = null;
            }
            _navigateVesselCommand = null;
            _viewExpectedOrderDeliveriesCommand = null;
            _viewWorkOrderCommand = null;
            _viewDefectCommand = null;
            if (_viewYardDetailsCommand != null)
            {
                _viewYardDetailsCommand = null;
            }
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Setting this replaces the cache used by GetDrydockHeaderDetail without cleaning up the
        /// previous view model. A non-null value stops the next navigation from fetching, and null
        /// lets it fetch again.
        /// </summary>
        public DrydockDetailResponseViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set
            {
                _headerDetail = value;
                RaisePropertyChanged(() => HeaderDetail);
            }
        }
    }
}

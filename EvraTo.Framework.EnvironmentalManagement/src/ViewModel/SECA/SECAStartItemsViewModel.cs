/*
 * Drives a side-list screen of RENTEVIA detail records for one vessel. It loads pages from the
 * vessel service, filtered by the side filter and the Active/Inactive toggles, and keeps one
 * record selected. Its menus and commands open entry, exit and fuel change-over screens, and which
 * of them are enabled depends on the selected record's current stage and on permission keys.
 * Refresh sets the vessel and the filter before handing on to the base list, and GetItems builds
 * each page request from that shared state. Messages from other screens (new entry, updated
 * record, validation date, max hours) feed back into this view model until Cleanup unregisters
 * them and releases the filter, menus and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class SECAStartItemsViewModel : SideListViewModel<RENTEVIADetailResponseViewModel>
    {
        #region declaration
        /// <summary>
        /// Id of a newly added record that is waiting to be selected. NewEntryAdded sets it, and
        /// GetItems selects the matching row and clears it once a loaded page contains that id.
        /// </summary>
        private string _renteviaId;
        /// <summary>
        /// Replaced on every Refresh(object) call, and null when that parameter is not an
        /// EnvironmentalManagementParameter. Its MenuItem gives the vessel id and is reused as
        /// SelectedVessel when a single row is reloaded.
        /// </summary>
        private EnvironmentalManagementParameter _startParameter;
        private ProgressIndicator _progress;
        private MenuItemGroup _statusFilters;
        private SideFilterViewModel _sideFilter;
        /// <summary>
        /// Backs VesselId, but Refresh and RefreshDetails also write it directly, which raises no
        /// property change. The page filter, setup navigation and report parameters all read this
        /// field.
        /// </summary>
        private string _vesselId;
        private MenuItemGroup _fuelChangeOverItems;
        private MenuItemGroup _addItems;
        /// <summary>
        /// Last date received on the "ValidDate" message. CompleteFuelChangeOver passes it on as
        /// the validation date.
        /// </summary>
        private DateTime? _dateToValidateCompleteFO;
        /// <summary>
        /// Last value received on the "maxHours" message, rounded to two decimals.
        /// CompleteFuelChangeOver passes it on.
        /// </summary>
        private decimal? _maxhours;
        #endregion


        #region properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Built on first read and cached. The Active toggle starts checked.
        /// </summary>
        public MenuItemGroup StatusFilters => _statusFilters ?? (_statusFilters = GetStatusFilters());

        public SideFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public MenuItemGroup FuelChangeOverItems
        {
            get { return _fuelChangeOverItems; }
            set { Set(() => FuelChangeOverItems, ref _fuelChangeOverItems, value); }
        }

        public MenuItemGroup AddItems
        {
            get { return _addItems; }
            set { Set(() => AddItems, ref _addItems, value); }
        }

        public DateTime? DateToValidateCompleteFO
        {
            get { return _dateToValidateCompleteFO; }
            set { Set(() => DateToValidateCompleteFO, ref _dateToValidateCompleteFO, value); }
        }

        public decimal? MaxHours
        {
            get { return _maxhours; }
            set { Set(() => MaxHours, ref _maxhours, value); }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first read of its property and then reused. Cleanup clears
        /// the backing fields.
        /// </summary>
        private RelayCommand _addChangeOverHoursCommand;
        public RelayCommand AddChangeOverHoursCommand
        {
            get
            {
                return _addChangeOverHoursCommand ?? (_addChangeOverHoursCommand = new RelayCommand(AddChangeOverHours, CanAddChangeOverHours));
            }
        }

        private RelayCommand _exitOverChangeCommand;
        public RelayCommand ExitOverChangeCommand
        {
            get
            {
                return _exitOverChangeCommand ?? (_exitOverChangeCommand = new RelayCommand(ExitChangeOver, CanExitChangeOver));
            }
        }

        private RelayCommand _renteviaSetupCommand;
        public RelayCommand RenteviaSetupCommand
        {
            get
            {
                return _renteviaSetupCommand ?? (_renteviaSetupCommand = new RelayCommand(RenteviaSetup, CanRenteviaSetup));
            }
        }

        private RelayCommand _printRENTEVIAReportCommand;
        public RelayCommand PrintRENTEVIAReportCommand
        {
            get
            {
                return _printRENTEVIAReportCommand
                       ?? (_printRENTEVIAReportCommand = new RelayCommand(PrintRENTEVIAReport, CanPrintRENTEVIAReport));
            }
        }

        private RelayCommand _deleteRENTEVIACommand;
        public RelayCommand DeleteRENTEVIACommand
        {
            get { return _deleteRENTEVIACommand ?? (_deleteRENTEVIACommand = new RelayCommand(DeleteRENTEVIAConfirm, CanDeleteRENTEVIA)); }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Design-time constructor. It registers no messages and builds no menus, so
        /// FuelChangeOverItems and AddItems stay null.
        /// </summary>
        public SECAStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RENTEVIA")
        {
        }

        public SECAStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "RENTEVIA")
        {
            // Registers for messages raised by other screens; all four are unregistered in
            // Cleanup.
            Messenger.Default.Register<string>(this, "AddedNewRENTEVIAEntry", NewEntryAdded);
            Messenger.Default.Register<DateTime?>(this, "ValidDate", SetDateToValidateCompleteFO);
            Messenger.Default.Register<string>(this, "RENTEVIAUpdated", RefreshAsync);
            Messenger.Default.Register<decimal?>(this, "maxHours", SetMaxHours);
            // CreateFuelChangeOverItems reads ExitOverChangeCommand and DeleteRENTEVIACommand,
            // which creates those two commands here. CreateAddItems does the same for
            // AddChangeOverHoursCommand.
            CreateFuelChangeOverItems();
            CreateAddItems();
        }

        #endregion

        protected override void OnSelectedItemChanged()
        {
            // Every Can* check reads SelectedItem, so command states are re-evaluated as soon as
            // the selection changes.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        protected override async Task<ScrollResult<List<RENTEVIADetailResponseViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // The busy counter is released in a finally block, so it is decremented whatever the
            // call throws.
            AddIsBusy();
            // SideFilter must exist before a page is requested, because every filter field is read
            // from it. Refresh(object) creates it before calling the base refresh.
            var filterRequest = new RENTEVIADetailRequest()
            {
                VesselId = _vesselId,
                StartDate = SideFilter.FromDate,
                EndDate = SideFilter.ToDate,
                CharterName = SideFilter.CharacterName,
                PortName = SideFilter.PortName,
                IsActive = SideFilter.IsActive
            };
            PagedResponse<List<RENTEVIADetailResponse>> result = null;
            try
            {
                var coreRequest = new CorePagedRequest<RENTEVIADetailRequest>(request, filterRequest);
                result = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIADetailsPaged(coreRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A missing or empty page returns EmptyResult, and the selection and command states
            // stay as they were.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new RENTEVIADetailResponseViewModel(x, NavigationContext)).ToList();
                if (data != null && data.Any())
                {
                    // When the parameter is an AddChangeOverHoursViewModel whose RENTEVIADetail
                    // row is on this page, that row is selected first.
                    if (parameter != null && parameter is AddChangeOverHoursViewModel)
                    {
                        var addChangeOver = parameter as AddChangeOverHoursViewModel;
                        if (addChangeOver != null && addChangeOver.RENTEVIADetail != null && data.Where(x => x.Entity.RENTEVIADetailId.Equals(addChangeOver.RENTEVIADetail.RENTEVIADetailID)).FirstOrDefault() != null)
                        {
                            SelectedItem = data.Where(x => x.Entity.RENTEVIADetailId.Equals(addChangeOver.RENTEVIADetail.RENTEVIADetailID)).FirstOrDefault();
                        }
                    }
                    // A pending new-entry id takes precedence over the row chosen above. For
                    // example, if the parameter points to row B and _renteviaId names row C, and
                    // both are on the page, C ends up selected. If C is not on this page, the id
                    // stays pending for a later page.
                    if (!string.IsNullOrWhiteSpace(_renteviaId) && data.Any(x => x.RENTEVIADetailId == _renteviaId))
                    {
                        SelectedItem = data.Where(x => x.RENTEVIADetailId == _renteviaId).FirstOrDefault();
                        _renteviaId = null;
                    }
                    else if (SelectedItem == null)
                    {
                        SelectedItem = data.FirstOrDefault();
                    }
                }
                RaiseCommandChanges();
                // The paging figures from the service response are passed through unchanged.
                return new ScrollResult<List<RENTEVIADetailResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<RENTEVIADetailResponseViewModel>>.EmptyResult();
        }

        public override void Refresh(object parameter)
        {
            // The parameter only reaches base.Refresh when it is an
            // EnvironmentalManagementParameter with a MenuItem. Any other value still overwrites
            // _startParameter.
            _startParameter = parameter as EnvironmentalManagementParameter;
            if (_startParameter != null && _startParameter.MenuItem != null)
            {
                _vesselId = _startParameter.MenuItem.Identifier;
                if (SideFilter == null)
                {
                    SideFilter = new SideFilterViewModel(NavigationContext);
                    // The filter is created once, with its start date set to one calendar month
                    // before today. Later refreshes keep whatever dates the user chose.
                    SideFilter.FromDate = DateTime.Today.AddMonths(-1);
                }
                // The handler is removed before it is added, so an applied filter runs
                // RefreshDetails once however many refreshes happened.
                SideFilter.ApplyFilterAction -= RefreshDetails;
                SideFilter.ApplyFilterAction += RefreshDetails;
                base.Refresh(parameter);
            }
        }

        #region Delete RENTEVIA

        private bool CanDeleteRENTEVIA()
        {
            // Requires the permission key and a selected record that is not already deleted.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "190F3D41-46AD-404E-A88C-976AFC4FD8A9").Permission &&
                   (SelectedItem != null && !SelectedItem.IsDeleted);
        }

        private void DeleteRENTEVIAConfirm()
        {
            VMService.DialogService.Confirm("Are you sure you want to Deactivate selected RENTEVIA details?",
                (obj) =>
                {
                    // The dialog returns a nullable bool, and only an explicit true goes on to the
                    // delete call.
                    if (obj.HasValue && obj.Value)
                        DeleteRENTEVIA();
                });
        }

        private async Task DeleteRENTEVIA()
        {
            AddIsBusy();
            // The current cancellation token is released and replaced before the service call. The
            // new token comes from the same shared slot that RefreshAsync and the report export
            // use.
            ReleaseCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            var token = CreateCurrentCancelationToken();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.DeleteRENTEVIA(SelectedItem.RENTEVIADetailId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a positive RecordsAffected shows the success alert and reloads. Cancellation or
            // zero affected rows changes nothing on screen.
            if (result != null && result.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "RENTEVIA details deactivated successfully");
                Refresh();
            }
        }

        #endregion

        private void SetMaxHours(decimal? hours)
        {
            // hours.Value is read, so the message must carry a value. Math.Round defaults to
            // rounding half to even, so 12.345 becomes 12.34 and 12.355 becomes 12.36.
            MaxHours = Math.Round(hours.Value, 2);
        }

        private void SetDateToValidateCompleteFO(DateTime? date)
        {
            DateToValidateCompleteFO = date;
        }

        private void RefreshAsync(string renteviaId)
        {
            // Blank ids are ignored. Otherwise the reload starts under a fresh token, and its task
            // is not awaited.
            if (!string.IsNullOrWhiteSpace(renteviaId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var task = RefreshUpdatedRENTEVIADetailsAsync(renteviaId, token);
            }
        }

        private async Task RefreshUpdatedRENTEVIADetailsAsync(string renteviaId, CancellationToken token)
        {
            RENTEVIADetailResponse response = null;
            AddIsBusy();
            try
            {
                // Fetches the single updated record by id. Cancellation leaves response null, so
                // the list is left untouched.
                response = await VMService.DataService.VesselServiceCoreAPI.GetRENTEVIADetailById(renteviaId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Only a row already in the list is replaced, and the new one goes in at the same
                // index so the list order is kept. An id not in the list adds nothing.
                var temp = this.FirstOrDefault(obj => obj.RENTEVIADetailId == renteviaId);
                if (temp != null)
                {
                    var index = IndexOf(temp);
                    if (index != -1)
                    {
                        Remove(temp);
                        // The new row takes _startParameter.MenuItem as its vessel, so a Refresh
                        // with a menu item must have run earlier.
                        var item = new RENTEVIADetailResponseViewModel(response, NavigationContext) { SelectedVessel = _startParameter.MenuItem };
                        Insert(index, item);
                        // The replacement row becomes the selection, which also triggers
                        // OnSelectedItemChanged and so refreshes command states.
                        SelectedItem = item;
                    }
                }
            }
        }

        private void NewEntryAdded(string renteviaId)
        {
            if (!string.IsNullOrWhiteSpace(renteviaId))
            {
                // A blank id still reloads the list, but leaves no row pending for selection.
                _renteviaId = renteviaId;
            }
            Refresh();
        }

        private void RenteviaSetup()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToRenteviaSetup(NavigationContext, _vesselId);
        }

        private bool CanRenteviaSetup()
        {
            // Setup is gated only by the permission key and does not depend on the selection.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "E2E095A4-21A0-49DF-8BE3-DE2263078A3F").Permission;
        }

        /// <summary>
        /// For vessel selection
        /// </summary>
        private void RefreshDetails()
        {
            // Applied by the side filter. When a vessel menu item is chosen, it becomes the
            // vessel, and the list reloads only if that id is not blank. Without a chosen menu
            // item, the list reloads only when a vessel id is already known.
            if (SideFilter != null && SideFilter.SelectedMenuItem != null)
            {
                VesselId = SideFilter.SelectedMenuItem.Identifier;
                if (SideFilter != null)
                {
                    if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null)
                    {
                        // Closes the vessel picker once a vessel entity is selected in it.
                        SideFilter.IsVesselsOpen = false;
                        if (SideFilter.VesselLookup.SelectedItem != null)
                        {
                            // Overwrites the same backing field that the VesselId setter wrote
                            // just above. VesselId then returns the lookup's vessel without
                            // raising a change notification.
                            _vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
                        }
                    }
                }
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    Refresh();
                }
            }
            else
            {
                if (SideFilter != null && _vesselId != null)
                {
                    Refresh();
                }
            }
        }

        #region Change over

        private bool CanAddChangeOverHours()
        {
            // Gated only by the permission key, so a new change-over record can be started
            // whatever the selection is.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "EA4EB966-06B4-4996-AE2C-6D6E8BBFFB73").Permission;
        }

        private void AddChangeOverHours()
        {
            var addNavigation = new RENTEVIAParameter();
            addNavigation.VesselId = VesselId;
            // A null detail id makes the target screen open for a new record rather than an
            // existing one.
            addNavigation.RENTEVIADetailId = null;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddChangeOverHours(NavigationContext, addNavigation);
        }

        private void CreateFuelChangeOverItems()
        {
            // Builds the Action group in this order: a Fuel C.O drop-down with Start and Complete
            // entries, then RENTEVIA Entry, RENTEVIA Exit, Exit Over Hours and Deactivate. The
            // last two reuse the shared command properties, so RaiseCommandChanges reaches them
            // both ways.
            _fuelChangeOverItems = new MenuItemGroup("Action");
            var FCODetails = new MenuItemDropDownButton("Fuel C.O Details", "FuelChangeOverGeometry")
            {
                DisplaySize = DisplaySize.Large,
                Command = new RelayCommand(FuelChangeOver, CanFuelChangeOver)
            };
            FCODetails.Items.Add(new MenuItem()
            {
                Label = "Start F.C.O",
                Command = new RelayCommand(StartFuelChangeOver, CanStartFuelChangeOver),
                Icon = "ArrowRightGeometry"
            });
            FCODetails.Items.Add(new MenuItem()
            {
                Label = "Complete F.C.O",
                Command = new RelayCommand(CompleteFuelChangeOver, CanCompleteFuelChangeOver),
                Icon = "ArrowRightGeometry"
            });
            _fuelChangeOverItems.Items.Add(FCODetails);
            _fuelChangeOverItems.Items.Add(new MenuItem("RENTEVIA Entry", "RENTEVIA Entry", "SECAExitEntryGeometry",
                new RelayCommand(SECAEntryFromChangeOver, CanRENTEVIAEntry)) { DisplaySize = DisplaySize.Large });
            _fuelChangeOverItems.Items.Add(new MenuItem("RENTEVIA Exit", "RENTEVIA Exit", "SECAExitEntryGeometry",
                new RelayCommand(SECAExit, CanRENTEVIAExit)) { DisplaySize = DisplaySize.Large });
            _fuelChangeOverItems.Items.Add(new MenuItem("Exit Over Hours", "Exit Over Hours", "ExitChangeOverGeometry",
                ExitOverChangeCommand) { DisplaySize = DisplaySize.Large });
            _fuelChangeOverItems.Items.Add(new MenuItem("Deactivate RENTEVIA", "Deactivate RENTEVIA", "DeactivateRiskAssessmentGeometry",
                DeleteRENTEVIACommand) { DisplaySize = DisplaySize.Large });
        }


        private MenuItemGroup GetStatusFilters()
        {
            // Both toggles are declared before either lambda is built. Each lambda captures the
            // other toggle's variable, which is already assigned by the time a click runs.
            MenuItemToggleButton activeMenu = null, deactiveMenu = null;
            activeMenu = new MenuItemToggleButton("Active", null, (menuItem, isChecked) =>
            {
                SetActiveInactiveMenu(menuItem, deactiveMenu);
                if (SideFilter != null)
                {
                    // A checked Active toggle filters for active records. An unchecked one gives
                    // IsActive false.
                    SideFilter.IsActive = isChecked;
                }
                RaiseCommandChanges();
                Refresh();
            })
            { Icon = "ActivateRiskAssessmentGeometry", IsChecked = true };

            deactiveMenu = new MenuItemToggleButton("Inactive", null, (menuItem, isChecked) =>
            {
                SetActiveInactiveMenu(menuItem, activeMenu);
                if (SideFilter != null)
                {
                    // The sense is inverted here: a checked Inactive toggle sets IsActive to
                    // false, and unchecking it sets IsActive back to true.
                    SideFilter.IsActive = !isChecked;
                }
                RaiseCommandChanges();
                Refresh();
            })
            { Icon = "DeactivateRiskAssessmentGeometry" };
            var statusFilterMenu = new MenuItemGroup("Other Filters");
            statusFilterMenu.Items.Add(activeMenu);
            statusFilterMenu.Items.Add(deactiveMenu);
            return statusFilterMenu;
        }

        private void SetActiveInactiveMenu(MenuItem menuItem, MenuItem menu)
        {
            // Forces the partner toggle into the opposite state of the clicked one, so exactly one
            // stays checked. For example, unchecking Active by clicking it checks Inactive.
            if (menu != null && menuItem.IsChecked)
            {
                menu.UnCheck();
                menuItem.Check();
            }
            if (menu != null && !menuItem.IsChecked)
            {
                menu.Check();
                menuItem.UnCheck();
            }
        }

        private bool CanFuelChangeOver()
        {
            // Either of the two permission keys is enough. The record must be selected and not
            // deleted, its change-over flag must be true or null, and its stage must be none or
            // StartFuelChangeOver, which covers both child actions.
            return (VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "337F2B64-B6EE-4CAA-9DA8-D5427B2E907A").Permission ||
                VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "C556F6A4-7F35-464F-A156-3FF798B4A069").Permission) &&
                (SelectedItem != null && !SelectedItem.IsDeleted && SelectedItem.IsFromChangeOverHour != false &&
                (SelectedItem.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver) || SelectedItem.CurrentStageId == null));
        }

        private void FuelChangeOver()
        {
        }
        private void CreateAddItems()
        {
            // Builds the Add drop-down. The "Change Over Hours" entry creates a change-over
            // record, and "Without Change Over" opens the plain entry screen.
            _addItems = new MenuItemGroup("Add");

            var addMenu = new MenuItemDropDownButton("Add", "PlusGeometry")
            { DisplaySize = DisplaySize.Large };
            addMenu.Items.Add(new MenuItem()
            {
                Label = "Change Over Hours",
                Command = AddChangeOverHoursCommand,
                Icon = "ArrowRightGeometry"
            });
            addMenu.Items.Add(new MenuItem()
            {
                Label = "Without Change Over",
                Command = new RelayCommand(SECAEntry, CanAddRenteviaEntry),
                Icon = "ArrowRightGeometry"
            });
            _addItems.Items.Add(addMenu);
        }

        private void SECAEntryFromChangeOver()
        {
            var parameter = new RENTEVIAParameter();
            parameter.VesselId = VesselId;
            // SelectedItem.Entity is read without a null check. The command relies on
            // CanRENTEVIAEntry having required a selected record.
            parameter.RENTEVIADetailId = SelectedItem.Entity.RENTEVIADetailId;
            parameter.ListOfStageIds = new List<string>();
            parameter.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EntryOverHours));
            parameter.IsFromChangeOver = SelectedItem.Entity.IsFromChangeOverHour;
            // Entry validation uses the end date of the current stage, while exit uses its start
            // date.
            parameter.DateToValidateOn = SelectedItem?.CurrentStageEndDate;
            parameter.FromCapacityToValidate = SelectedItem?.CurrentStageFromTankQuantity;
            parameter.ToCapacityToValidate = SelectedItem?.CurrentStageToTankQuantity;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECAEntry(NavigationContext, parameter);
        }

        private bool CanExitChangeOver()
        {
            // Enabled only for a non-deleted record whose change-over flag is not false and whose
            // current stage is FCOExitOverHour.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "33B100C2-72BD-4960-A72C-7DD4A3D9A902").Permission &&
                (SelectedItem != null && !SelectedItem.IsDeleted && SelectedItem.IsFromChangeOverHour != false &&
                (SelectedItem.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.FCOExitOverHour)));
        }

        private void ExitChangeOver()
        {
            var parameter = new RENTEVIAParameter();
            parameter.VesselId = VesselId;
            parameter.RENTEVIADetailId = SelectedItem.Entity.RENTEVIADetailId;
            parameter.ListOfStageIds = new List<string>();
            parameter.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.ExitOverHours));
            // Only the ExitOverHours stage is sent, validated against the current stage's start
            // date and tank quantities.
            parameter.DateToValidateOn = SelectedItem?.CurrentStageStartDate;
            parameter.FromCapacityToValidate = SelectedItem?.CurrentStageFromTankQuantity;
            parameter.ToCapacityToValidate = SelectedItem?.CurrentStageToTankQuantity;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToExitChangeOver(NavigationContext, parameter);
        }
        /// <summary>
        /// Sends both the RENTEVIA Exit and FCO Exit Over Hour stages. A record explicitly without
        /// change-over opens the plain RENTEVIA exit screen; a true or null flag opens the change-over
        /// exit screen.
        /// </summary>
        private void SECAExit()
        {
            var parameter = new RENTEVIAParameter();
            parameter.VesselId = VesselId;
            parameter.RENTEVIADetailId = SelectedItem.Entity.RENTEVIADetailId;
            parameter.ListOfStageIds = new List<string>();
            parameter.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.RENTEVIAExit));
            parameter.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.FCOExitOverHour));
            parameter.IsFromChangeOver = SelectedItem.Entity.IsFromChangeOverHour;
            parameter.FromCapacityToValidate = SelectedItem?.CurrentStageFromTankQuantity;
            parameter.ToCapacityToValidate = SelectedItem?.CurrentStageToTankQuantity;
            // Falls back to the record's entry date when the current stage has no start date.
            parameter.DateToValidateOn = SelectedItem?.CurrentStageStartDate ?? SelectedItem.EntryDate;
            if (parameter.IsFromChangeOver == false)
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToRENTEVIAExit(NavigationContext, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECAExit(NavigationContext, parameter);
            }
        }

        private bool CanRENTEVIAExit()
        {
            // Requires the EntryOverHours stage, and does not check the change-over flag.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "91D51D93-7179-4381-965E-5D109D246DB7").Permission &&
                (SelectedItem != null && !SelectedItem.IsDeleted &&
                 (SelectedItem.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EntryOverHours)));
        }

        private bool CanAddRenteviaEntry()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "BCF506AC-1FF6-4A75-B4C5-3FCB63F2834A").Permission;
        }

        private void SECAEntry()
        {
            // Carries no detail id, so a new record is created, and IsFromChangeOver is set to
            // false.
            var parameter = new RENTEVIAParameter();
            parameter.VesselId = VesselId;
            parameter.ListOfStageIds = new List<string>();
            parameter.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.EntryOverHours));
            parameter.IsFromChangeOver = false;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSECAEntry(NavigationContext, parameter);
        }

        private bool CanRENTEVIAEntry()
        {
            // Entry over hours opens only after the fuel change-over has been completed on the
            // selected record.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "E5333A8C-8749-4362-83E3-36EB8135E365").Permission &&
                (SelectedItem != null && !SelectedItem.IsDeleted && SelectedItem.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.FuelChangeOverCompleted));
        }

        private void CompleteFuelChangeOver()
        {
            var completeFCO = new RENTEVIAParameter();
            completeFCO.VesselId = VesselId;
            completeFCO.RENTEVIADetailId = SelectedItem.Entity.RENTEVIADetailId;
            completeFCO.ListOfStageIds = new List<string>();
            completeFCO.ListOfStageIds.Add(EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.FuelChangeOverCompleted));
            // The date and max hours come from the last "ValidDate" and "maxHours" messages, not
            // from the selected record. They are null if no message has arrived.
            completeFCO.DateToValidateOn = DateToValidateCompleteFO;
            completeFCO.maxHours = MaxHours;
            completeFCO.FromCapacityToValidate = SelectedItem?.CurrentStageFromTankQuantity;
            completeFCO.ToCapacityToValidate = SelectedItem?.CurrentStageToTankQuantity;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToCompleteFuelOverChangeDetails(NavigationContext, completeFCO);
        }

        private bool CanCompleteFuelChangeOver()
        {
            // Completion is allowed only while the record is at the StartFuelChangeOver stage.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "C556F6A4-7F35-464F-A156-3FF798B4A069").Permission &&
                (SelectedItem != null && !SelectedItem.IsDeleted &&
                (SelectedItem.CurrentStageId == EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver)));
        }

        private void StartFuelChangeOver()
        {
            var startFuelChangeOver = new RENTEVIAParameter();
            startFuelChangeOver.VesselId = VesselId;
            startFuelChangeOver.RENTEVIADetailId = SelectedItem.Entity.RENTEVIADetailId;
            startFuelChangeOver.ListOfStageIds = new List<string>();
            // The stage list is left empty. Validation uses the record's entry date and the
            // current stage quantities.
            startFuelChangeOver.DateToValidateOn = SelectedItem?.EntryDate;
            startFuelChangeOver.FromCapacityToValidate = SelectedItem?.CurrentStageFromTankQuantity;
            startFuelChangeOver.ToCapacityToValidate = SelectedItem?.CurrentStageToTankQuantity;
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToStartFuelOverChangeDetails(NavigationContext, startFuelChangeOver);
        }

        private bool CanStartFuelChangeOver()
        {
            // Start is allowed only for a non-deleted record with no stage yet and a change-over
            // flag that is not false.
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "337F2B64-B6EE-4CAA-9DA8-D5427B2E907A").Permission && (SelectedItem != null && !SelectedItem.IsDeleted && SelectedItem.CurrentStageId == null && SelectedItem.IsFromChangeOverHour != false);
        }
        private void RefreshDetails(bool isExitChangeStart)
        {
            // The argument is ignored, and this overload only re-evaluates command states.
            RaiseCommandChanges();
        }

        #endregion

        #region renteviaReport
        private void ChangeScopeOfStages(List<MenuItem> listOfMenu)
        {
            // Walks the menu tree depth-first, raising command changes on each item and then
            // recursing into its children. This reaches the Start and Complete entries inside the
            // Fuel C.O drop-down.
            listOfMenu.ForEach(x => x.RaiseCommandChanges());
            foreach (var menuItem in listOfMenu)
            {
                if (menuItem.Items != null && menuItem.Items.Any())
                {
                    ChangeScopeOfStages(menuItem.Items.ToList());
                }
            }
        }
        private void RaiseCommandChanges()
        {
            if (_fuelChangeOverItems != null && _fuelChangeOverItems.Items != null && _fuelChangeOverItems.Items.Any())
            {
                // ToList takes a snapshot of the items, so the walk uses a fixed copy of the
                // group's items.
                ChangeScopeOfStages(_fuelChangeOverItems.Items.ToList());
            }
            // Reading these properties creates any command that does not exist yet. The print
            // command is checked through its field instead, so it is not created here.
            if (ExitOverChangeCommand != null)
            {
                ExitOverChangeCommand.RaiseCanExecuteChanged();
            }
            if (AddChangeOverHoursCommand != null)
            {
                AddChangeOverHoursCommand.RaiseCanExecuteChanged();
            }
            if (DeleteRENTEVIACommand != null)
            {
                DeleteRENTEVIACommand.RaiseCanExecuteChanged();
            }
            if (_printRENTEVIAReportCommand != null)
            {
                _printRENTEVIAReportCommand.RaiseCanExecuteChanged();
            }
        }

        private MenuItemMultiSelection GetMultiSelectionMenuItems<T>(string label, Func<T, bool> filterCondition = null)
            where T : struct, IConvertible
        {
            Action<MenuItemMultiSelection> updateReference = null;
            // The "All" checkbox has to exist before the multi-selection item that contains it.
            // CreateMenu therefore hands back a setter that fills in the captured reference once
            // the item exists.
            var multiSelectMenuItem = new MenuItemMultiSelection(label, menuItem => { Refresh();},
                CreateMenu("All", null, ref updateReference))
            { DisplaySize = DisplaySize.Large, Icon = "FilterGeometry" };

            // After this call, the "All" checkbox's handler sees the finished multi-selection
            // item.
            updateReference(multiSelectMenuItem);
            T[] keys;
            if (filterCondition != null)
            {
                // Only enum values that pass the condition get a checkbox. For an enum of three
                // values where two pass, two checkboxes follow "All", all starting checked.
                keys = Enum.GetValues(typeof(T)).Cast<T>().Where(obj => filterCondition(obj)).ToArray();
            }
            else
            {
                keys = Enum.GetValues(typeof(T)).Cast<T>().ToArray();
            }

            foreach (var key in keys)
            {
                multiSelectMenuItem.Items.Add(new MenuItemCheckbox<T>(EnumsHelper.GetDescription(key), null, GetCheckUncheckAction("All", multiSelectMenuItem)) { Entity = key, IsChecked = true });
            }
            return multiSelectMenuItem;
        }

        private MenuItemCheckbox CreateMenu(string label, MenuItemMultiSelection multiSelection, ref Action<MenuItemMultiSelection> updateReference)
        {
            // The setter assigns the captured multiSelection parameter, which the handler below
            // reads later. Before that, a click finds it null and does nothing.
            updateReference = multiSelect => multiSelection = multiSelect;

            // Checking "All" checks every item, and unchecking it clears every item.
            MenuItemCheckbox menu = new MenuItemCheckbox(label, null, (menuItem, isChecked) =>
            {
                if (multiSelection != null)
                {
                    if (isChecked)
                    {
                        foreach (var item in multiSelection.Items)
                        {
                            item.Check();
                        }
                    }
                    else
                    {
                        foreach (var item in multiSelection.Items)
                        {
                            item.UnCheck();
                        }
                    }
                }
            });
            menu.Check();
            return menu;
        }

        private Action<MenuItem, bool> GetCheckUncheckAction(string label, MenuItemMultiSelection multiSelection)
        {
            return (item, b) =>
            {
                if (multiSelection != null)
                {
                    if (b)
                    {
                        // Checking an item re-checks "All" once every item is checked. Unchecking
                        // any item unchecks "All". The "All" entry is found by its label.
                        if (multiSelection.Items.All(x => x.IsChecked))
                        {
                            var menu = multiSelection.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (menu != null) menu.Check();
                        }
                    }
                    else
                    {
                        if (multiSelection.Items.Any(x => !x.IsChecked))
                        {
                            var menu = multiSelection.MultiSelectItems.FirstOrDefault(obj => obj.Label == label);
                            if (menu != null) menu.UnCheck();
                        }
                    }
                }
                else
                {
                    multiSelection.UnSelectMulti();
                }
            };
        }

        private void CreateProgess()
        {
            // The indicator is created only once, and ProgressComplete tears it down through
            // CleanupProgess.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private bool CanPrintRENTEVIAReport()
        {
            // Printing needs no permission key, only a selected record with a non-blank id.
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.RENTEVIADetailId);
        }

        private void PrintRENTEVIAReport()
        {
            // Starts the export and does not await it.
            var task = PrintRENTEVIAReportAsync();
        }

        private async Task PrintRENTEVIAReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Looks up the report definition by its key. A null result shows the "No details
                // found" alert instead.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.RENTEVIADetailExport), token);

                if (reportRequest != null)
                {
                    // The export is always PDF. Parameters are matched by substring of their name,
                    // so the vessel id and the detail id fill any parameter whose name contains
                    // those markers.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@EDL_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SelectedItem.RENTEVIADetailId };
                        }
                    }
                    CreateProgess();
                    var task = new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                    // The export reports through Progress and the same token. The finally block
                    // tears the indicator down whether the export completes, fails or is
                    // cancelled.
                    await task;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        private void CleanupProgess()
        {
            // The handler is removed before the reference is dropped. Because this runs both on
            // ProgressComplete and in the finally block, a second call finds Progress null and
            // does nothing.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// All four message registrations are removed here; the commands are cleared so the next
        /// access builds new ones.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<DateTime?>(this, "ValidDate", SetDateToValidateCompleteFO);
            Messenger.Default.Unregister<string>(this, "AddedNewRENTEVIAEntry", NewEntryAdded);
            Messenger.Default.Unregister<string>(this, "RENTEVIAUpdated", RefreshAsync);
            Messenger.Default.Unregister<decimal?>(this, "maxHours", SetMaxHours);
            if (SideFilter != null)
            {
                // The filter is cleaned up and released, so a later Refresh builds a new one with
                // default dates.
                SideFilter.Cleanup();
                SideFilter = null;
            }
            if (FuelChangeOverItems != null)
            {
                // Only the Action menu group is cleaned up here. AddItems and the cached
                // StatusFilters are kept.
                FuelChangeOverItems.Cleanup();
                FuelChangeOverItems = null;
            }
            _deleteRENTEVIACommand = null;
            _exitOverChangeCommand = null;
            _addChangeOverHoursCommand = null;
            _printRENTEVIAReportCommand = null;
        }
    }
}

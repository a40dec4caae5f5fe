/*
 * Drives the noon counter tab of the engine log book for one vessel and log date. Refresh takes
 * the selected voyage item and first loads, one after another, the log book id, the group
 * visibility for this tab and the fuel types that apply to the vessel. It then loads five child
 * section view models in parallel and works out the tab's completion status. Each child gets this
 * class's RaiseCommandChanges callback, so an edit in any section re-queries Save and Cancel.
 * Saving gathers edited values from every active section into one EngineLogBookMain request, and a
 * successful save or a Cancel clears dirty flags and reloads the tab.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using Telerik.Windows.RichTextBoxUI;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Contracts.Custom.EngineLogbook;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using Telerik.Windows.Documents.Model;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.EngineLogBook.ViewModel.Data.MEConsumption;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.Framework.EngineLogBook.ViewModel.Data.FuelConsumption;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    /// <summary>
    /// Owns five section view models. Initialise must run before Refresh, because RefreshData, the
    /// visibility step and the status step all dereference each child directly.
    /// </summary>
    public class NoonCounterTabViewModel : TabStatusItemViewModel
    {
        #region Fields
        /// <summary>
        /// Visibility rows for this tab's groups. Once a non-empty list is loaded it is kept for
        /// the life of this instance, so later refreshes, even for another vessel, reuse it.
        /// </summary>
        private List<ELBTabGroupResponse> _groupBoxResponse;
        /// <summary>
        /// Set by Refresh from the selected voyage item and sent as the vessel key in every load
        /// and save request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Log date taken from the same voyage item, used with the vessel id to look up the log
        /// book and each section's data.
        /// </summary>
        private DateTime _logDate;
        /// <summary>
        /// Filled by GetEngineLogbookDetails and sent as LogId on save; a null or cancelled lookup
        /// leaves the previous value in place.
        /// </summary>
        private string _logBookId;
        /// <summary>
        /// Parent callback run at the end of every completion-status update so the parent can
        /// refresh its own commands; dropped in Cleanup.
        /// </summary>
        private Action _parentRaiseCommandChanges;
        /// <summary>
        /// Loaded before the child sections and passed to the fuel account and M/E port consumption
        /// loads; a cancelled request leaves the earlier list.
        /// </summary>
        private List<VesselApplicableFuelDetailsResponse> _fuelTypes;
        #endregion

        #region Properties
        private OperatingHoursViewModel _operatingHours;
        public OperatingHoursViewModel OperatingHours
        {
            get => _operatingHours;
            set => Set(() => OperatingHours, ref _operatingHours, value);
        }

        private FuelOilDieselOilAccountViewModel _fuelOilDieselOilAccount;
        public FuelOilDieselOilAccountViewModel FuelOilDieselOilAccount
        {
            get => _fuelOilDieselOilAccount;
            set => Set(() => FuelOilDieselOilAccount, ref _fuelOilDieselOilAccount, value);
        }

        private NoonReportViewModel _noonReport;
        public NoonReportViewModel NoonReport
        {
            get => _noonReport;
            set => Set(() => NoonReport, ref _noonReport, value);
        }

        private CylinderOilFreshWaterAccountViewModel _cylinderOilFreshWaterAccountViewModel;
        public CylinderOilFreshWaterAccountViewModel CylinderOilFreshWaterAccountViewModel
        {
            get => _cylinderOilFreshWaterAccountViewModel;
            set => Set(() => CylinderOilFreshWaterAccountViewModel, ref _cylinderOilFreshWaterAccountViewModel, value);
        }

        private MainEnginePortConsumptionViewModel _mainEnginePortConsumption;
        public MainEnginePortConsumptionViewModel MainEnginePortConsumption
        {
            get => _mainEnginePortConsumption;
            set => Set(() => MainEnginePortConsumption, ref _mainEnginePortConsumption, value);
        }

        /// <summary>
        /// True when the fuel account, noon report or operating hours section is active; set at the
        /// end of GetGroupsVisibilityByTabId.
        /// </summary>
        private bool _gridRow1Visible;
        public bool GridRow1Visible
        {
            get { return _gridRow1Visible; }
            set => Set(() => GridRow1Visible, ref _gridRow1Visible, value);
        }

        /// <summary>
        /// True when the cylinder oil and fresh water section or the M/E port consumption section
        /// is active.
        /// </summary>
        private bool _gridRow2Visible;
        public bool GridRow2Visible
        {
            get { return _gridRow2Visible; }
            set => Set(() => GridRow2Visible, ref _gridRow2Visible, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created on first read; CanSave enables it only while the navigation context reports
        /// unsaved edits.
        /// </summary>
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveNoonCounterDetails, CanSave)); }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The parent callback is stored so each completion-status update can notify the owner of
        /// this tab.
        /// </summary>
        public NoonCounterTabViewModel(INavigationContext navigationContext, string tabTitle, Action parentRaiseCommandChanges) : base(navigationContext, tabTitle)
        {
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Design-time constructor with a design navigation context and a fixed title; it stores no
        /// parent callback.
        /// </summary>
        public NoonCounterTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "NOON COUNTER")
        {
        }
        #endregion

        /// <summary>
        /// Creates the five sections and hands each RaiseCommandChanges, so edits inside a section
        /// re-evaluate Save and Cancel here.
        /// </summary>
        public override void Initialise()
        {
            FuelOilDieselOilAccount = new FuelOilDieselOilAccountViewModel(NavigationContext, RaiseCommandChanges);
            MainEnginePortConsumption = new MainEnginePortConsumptionViewModel(NavigationContext, RaiseCommandChanges);
            NoonReport = new NoonReportViewModel(NavigationContext, RaiseCommandChanges);
            CylinderOilFreshWaterAccountViewModel = new CylinderOilFreshWaterAccountViewModel(NavigationContext, RaiseCommandChanges);
            OperatingHours = new OperatingHoursViewModel(NavigationContext, RaiseCommandChanges);
        }

        /// <summary>
        /// Any parameter that is not a voyage preview item, or that has a blank VesselId, is
        /// ignored and the tab keeps its current data. Because the method is async void, callers do
        /// not wait for the reload to finish.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            BaseScrollItem<VesselVoyagePreview> data = null;

            if (parameter is BaseScrollItem<VesselVoyagePreview>)
            {
                data = parameter as BaseScrollItem<VesselVoyagePreview>;
            }

            if (data != null && !string.IsNullOrWhiteSpace(data.Entity.VesselId))
            {
                this._vesselId = data.Entity.VesselId;
                this._logDate = data.Entity.LogDate;
                // The completion status is computed only after every section has finished loading,
                // since it reads their loaded values.
                await RefreshData();
                SetTabCompletionStatus();
            }
        }

        /// <summary>
        /// Only the fuel account and M/E port consumption grids get the at-least-one-fuel check,
        /// and only when their section is active and has rows; otherwise each counts as passing.
        /// </summary>
        public override bool Validate()
        {
            var fuelOilResult = true;
            var cylOilResult = true;

            if(FuelOilDieselOilAccount != null && FuelOilDieselOilAccount.IsActive &&
                FuelOilDieselOilAccount.FuelConsumptions != null && FuelOilDieselOilAccount.FuelConsumptions.Any())
            {
                fuelOilResult = FuelOilDieselOilAccount.FuelConsumptions.AtLeastOneFuelValidation(true);
            }

            if(MainEnginePortConsumption != null && MainEnginePortConsumption.IsActive &&
                MainEnginePortConsumption.MeConsumptions != null && MainEnginePortConsumption.MeConsumptions.Any())
            {
                cylOilResult = MainEnginePortConsumption.MeConsumptions.AtLeastOneFuelValidation(true); 
            }

            // Short-circuit evaluation means base.Validate runs only when both section checks
            // pass.
            return fuelOilResult && cylOilResult && base.Validate();
        }

        /// <summary>
        /// Loads everything the tab shows for the current vessel and date, using one cancellation
        /// token for every request.
        /// </summary>
        private async Task RefreshData()
        {
            // Cancels the token of any earlier refresh still running before a new token is made,
            // so stale responses stop instead of overwriting newer data.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // These three run in order: the log book id is needed on save, IsActive must be set on
            // the sections before they load, and the fuel types must be present before the two
            // consumption loads that take them.
            await GetEngineLogbookDetails(cancelToken);
            await GetGroupsVisibilityByTabId(cancelToken);
            await GetVesselApplicableFuelTypesList(cancelToken);

            // The five section loads do not depend on each other and run together; the refresh
            // ends only when all of them have finished.
            await Task.WhenAll(
                FuelOilDieselOilAccount.GetFuelOilDieselOilAccountInformation(_vesselId, _logDate, cancelToken, _fuelTypes, IsTabReadOnly),
                MainEnginePortConsumption.GetMainEnginePortConsumptionAccountInformation(_vesselId, _logDate, cancelToken, _fuelTypes, IsTabReadOnly),
                NoonReport.GetNoonReportInformation(_vesselId, _logDate, cancelToken),
                CylinderOilFreshWaterAccountViewModel.GetCylinderOilAndFreshWaterAccountInformation(_vesselId, _logDate, cancelToken),
                OperatingHours.GetOperatingHoursInformation(_vesselId, _logDate, cancelToken)
            );

            // Fuel and M/E consumption get the read-only flag through their load calls; the other
            // three sections are locked afterwards here.
            if (IsTabReadOnly)
            {
                SetNoonCountersReadOnly();
            }
        }

        /// <summary>
        /// Sets each section's active flag and title from the vessel's group settings for this tab,
        /// then sets the two grid-row flags.
        /// </summary>
        private async Task GetGroupsVisibilityByTabId(CancellationToken cancelToken)
        {
            if (_groupBoxResponse != null && _groupBoxResponse.Any())
            {
                return; // We do not need to reload this logic if the navigation is the same as originally selected
            }
            // Starts as an empty list, so a cancelled request, or one that returns null or
            // nothing, falls into the default branch below.
            _groupBoxResponse = new List<ELBTabGroupResponse>();

            AddIsBusy();
            try
            {
                _groupBoxResponse = await VMService.DataService.VesselServiceCoreAPI.GetGroupsVisibilityByTabId(new GetELBVesselParameterRequest()
                {
                    VesselId = this._vesselId,
                    TabId = EnumsHelper.GetKeyValue(EngineLogBookTabStructure.NoonCounters)
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // A group missing from the response gets no SetData call, so that section keeps
            // whatever state it already had.
            if (_groupBoxResponse != null && _groupBoxResponse.Any())
            {
                // Fuel Consumption
                if (_groupBoxResponse.Any(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.FuelConsumptionAccount)))
                {
                    // If the response holds duplicate rows for a group, the first match decides
                    // its active flag and name.
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.FuelConsumptionAccount));
                    FuelOilDieselOilAccount.SetData(response.IsActive, response.GroupName);
                }

                // M/E Port Consumption
                if (_groupBoxResponse.Any(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.MEPortConsumption)))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.MEPortConsumption));
                    MainEnginePortConsumption.SetData(response.IsActive, response.GroupName);
                }

                // Noon Report
                if (_groupBoxResponse.Any(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.NoonReport)))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.NoonReport));
                    NoonReport.SetData(response.IsActive, response.GroupName);
                }

                // Cylinder Oil & F.W. Account
                if (_groupBoxResponse.Any(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.CylinderOilAccount)))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.CylinderOilAccount));
                    CylinderOilFreshWaterAccountViewModel.SetData(response.IsActive, response.GroupName);
                }

                // Operating Hours
                if (_groupBoxResponse.Any(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.OperatingHours)))
                {
                    var response = _groupBoxResponse.FirstOrDefault(x => x.GroupId == EnumsHelper.GetKeyValue(EngineLogBookParameterGroups.OperatingHours));
                    OperatingHours.SetData(response.IsActive, response.GroupName);
                }
            }
            else
            {
                // With no group settings, all five sections are shown, using these built-in
                // titles.
                FuelOilDieselOilAccount.SetData(true, "Fuel Consumption");
                MainEnginePortConsumption.SetData(true, "M/E Port Consumption");
                NoonReport.SetData(true, "Noon Report");
                CylinderOilFreshWaterAccountViewModel.SetData(true, "Cyl. Oil & F.W. Account");
                OperatingHours.SetData(true, "Operating Hours");
            }

            // A row stays visible while at least one section in it is active; for example, only
            // operating hours active still shows row 1.
            GridRow1Visible = (FuelOilDieselOilAccount.IsActive || NoonReport.IsActive || OperatingHours.IsActive);
            GridRow2Visible = (CylinderOilFreshWaterAccountViewModel.IsActive || MainEnginePortConsumption.IsActive);
        }

        /// <summary>
        /// Fetches the fuel types that apply to the vessel from the voyage reporting service and
        /// stores them in _fuelTypes; the busy indicator is released even when the request fails.
        /// </summary>
        private async Task GetVesselApplicableFuelTypesList(CancellationToken token)
        {
            AddIsBusy();

            VesselApplicableFuelDetailsRequest request = new VesselApplicableFuelDetailsRequest()
            {
                VesselId = this._vesselId
            };

            try
            {
                _fuelTypes = await VMService.DataService.SSMarineVoyageReportingAPI.GetVesselApplicableFuelDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called only while the tab is read-only, so every flag assigned here becomes true;
        /// inactive sections are skipped.
        /// </summary>
        private void SetNoonCountersReadOnly()
        {

            if (NoonReport.IsActive)
            {
                NoonReport.NoonReportData.TotalRunningTime.IsReadOnly = IsTabReadOnly;
                NoonReport.NoonReportData.TotalTotalRevolutions.IsReadOnly = IsTabReadOnly;
                NoonReport.NoonReportData.TotalEngineMiles.IsReadOnly = IsTabReadOnly;
                NoonReport.NoonReportData.TotalObservedMiles.IsReadOnly = IsTabReadOnly;
                NoonReport.NoonReportData.NoonToNoonLoggedSpeed.IsReadOnly = IsTabReadOnly;
            }

            if (CylinderOilFreshWaterAccountViewModel.IsActive)
            {
                // ToList takes a snapshot, so the ForEach walks a fixed list of parameter groups.
                CylinderOilFreshWaterAccountViewModel.CylinderOilAndFreshWaterAccountParametersGroups.ToList().ForEach(x =>
                {
                    x.Values.ForEach(y => y.IsReadOnly = IsTabReadOnly);
                });
            }

            if (OperatingHours.IsActive)
            {
                OperatingHours.OperatingHoursParameterGroups.ToList().ForEach(x =>
                {
                    x.Values.ForEach(y => y.IsReadOnly = IsTabReadOnly);
                });
            }
        }

        /// <summary>
        /// Runs only when Validate passes. It builds one detail list from every active section and
        /// sends it in a single save request.
        /// </summary>
        private async void SaveNoonCounterDetails()
        {
            if (Validate())
            {

                // The noon report and parameter-group converters add only values whose IsDirty
                // flag is set.
                var listToSave = new List<ElbLogBookDetail>();

                if (NoonReport.IsActive)
                {
                    listToSave.AddRange(ConvertNoonToNoonParameterToEngineLogBookDetail(NoonReport.NoonReportData));
                }

                if (CylinderOilFreshWaterAccountViewModel.IsActive)
                {
                    listToSave.AddRange(ConvertParameterToEngineLogBookDetail(CylinderOilFreshWaterAccountViewModel.CylinderOilAndFreshWaterAccountParametersGroups));
                }

                // Grid cells are added only when the section is active and has at least one
                // consumption row.
                if(MainEnginePortConsumption.IsActive && MainEnginePortConsumption.MeConsumptions != null && MainEnginePortConsumption.MeConsumptions.Any())
                {
                    listToSave.AddRange(MainEnginePortConsumption.MeConsumptions.GetCellData());
                }

                if (FuelOilDieselOilAccount.IsActive && FuelOilDieselOilAccount.FuelConsumptions != null && FuelOilDieselOilAccount.FuelConsumptions.Any())
                {
                    listToSave.AddRange(FuelOilDieselOilAccount.FuelConsumptions.GetCellData());
                }

                if (OperatingHours.IsActive)
                {
                    listToSave.AddRange(ConvertParameterToEngineLogBookDetail(OperatingHours.OperatingHoursParameterGroups));
                }

                UpdateResponse<List<EngineLogBookMain>> saveResponse = null;
                // Releasing the current token also cancels a refresh that is still loading, before
                // the save makes its own token.
                ReleaseCurrentCancelationToken();

                // The busy indicator stays on for the whole save; it is taken off after the
                // response has been handled.
                AddIsBusy();
                // Create EngineLogBook for the list of Parameter to save
                var listOfEngineLogBook = new List<EngineLogBookMain>
                {
                    new EngineLogBookMain
                    {
                        LogId = this._logBookId,
                        LogDate = this._logDate,
                        VesselId = this._vesselId
                    }
                };

                // The list holds one log book entry, and it carries every collected detail.
                foreach (var item in listOfEngineLogBook)
                {
                    item.ElbLogBookDetails = new List<ElbLogBookDetail>();
                    item.ElbLogBookDetails.AddRange(listToSave);
                }

                try
                {
                    // A cancelled save leaves saveResponse null and is otherwise ignored.
                    saveResponse = await VMService.DataService.VesselServiceCoreAPI.SaveEngineLogBook(listOfEngineLogBook, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }

                // With no response there is no success message and no reset, so the edits stay
                // dirty and Save stays enabled.
                if (saveResponse != null)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Noon Counter record saved successfully.");
                    ResetNoonCounterTab();
                }
                RemoveIsBusy();
            }


        }

        /// <summary>
        /// Turns edited parameter values into save details. Rows whose ComponentParameterId is
        /// "Previous" or "Today" are skipped, and so are values with the ids "Previous On Hand" or
        /// "Total On Hand", which leaves only the current figures.
        /// </summary>
        public List<ElbLogBookDetail> ConvertParameterToEngineLogBookDetail(SpecialisedObservableCollection<Parameter> parameters)
        {
            var result = new List<ElbLogBookDetail>();
            decimal d;

            if (parameters != null && parameters.Any())
            {
                foreach (var parameter in parameters.Where(x => !x.ComponentParameterId.Equals("Previous") && !x.ComponentParameterId.Equals("Today")))
                {
                    if (parameter != null && parameter.Values != null)
                    {
                        d = default(decimal);

                        // Only values edited since the last load or reset are sent.
                        foreach (var val in parameter.Values.Where(x => x.EngineLogBookParameterId != "Previous On Hand" && x.EngineLogBookParameterId != "Total On Hand" && x.IsDirty))
                        {
                            // "12.5" becomes 12.5; a null value is sent as an explicit null to
                            // clear the stored figure; an empty string or any other text that does
                            // not parse matches neither branch and is left out. Parsing uses the
                            // current culture.
                            if (decimal.TryParse(val.CurrentValue, out d))
                            {
                                result.Add(new ElbLogBookDetail
                                {
                                    LogBookDetailId = val.LogBookDetailId,
                                    VesselParameterId = val.VesselParameterId,
                                    ParameterValue = d
                                });
                            }
                            else if (val.CurrentValue == null)
                            {
                                result.Add(new ElbLogBookDetail
                                {
                                    LogBookDetailId = val.LogBookDetailId,
                                    VesselParameterId = val.VesselParameterId,
                                    ParameterValue = null
                                });
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Turns the five dirty noon report fields into save details in a fixed order; fields that
        /// are null or unchanged are skipped.
        /// </summary>
        public List<ElbLogBookDetail> ConvertNoonToNoonParameterToEngineLogBookDetail(NoonReportDataViewModel noonReportData)
        {
            var result = new List<ElbLogBookDetail>();
            if (noonReportData.TotalRunningTime != null
                && noonReportData.TotalRunningTime.IsDirty)
            {
                result.Add(ConvertParameterValueToEngineLogBookDetail(noonReportData.TotalRunningTime));
            }

            if (noonReportData.TotalTotalRevolutions != null
                && noonReportData.TotalTotalRevolutions.IsDirty)
            {
                result.Add(ConvertParameterValueToEngineLogBookDetail(noonReportData.TotalTotalRevolutions));
            }

            if (noonReportData.TotalEngineMiles != null
                && noonReportData.TotalEngineMiles.IsDirty)
            {
                result.Add(ConvertParameterValueToEngineLogBookDetail(noonReportData.TotalEngineMiles));
            }

            if (noonReportData.TotalObservedMiles != null
                && noonReportData.TotalObservedMiles.IsDirty)
            {
                result.Add(ConvertParameterValueToEngineLogBookDetail(noonReportData.TotalObservedMiles));
            }

            if (noonReportData.NoonToNoonLoggedSpeed != null
                && noonReportData.NoonToNoonLoggedSpeed.IsDirty)
            {
                result.Add(ConvertParameterValueToEngineLogBookDetail(noonReportData.NoonToNoonLoggedSpeed));
            }

            // Removes entries for values that did not parse, which the single-value converter
            // returns as null.
            result.RemoveAll(x => x == null);
            return result;
        }
        /// <summary>
        /// Handles three cases: a null value becomes a detail with a null ParameterValue, a
        /// parseable value becomes a detail with that decimal, and anything else gives null for the
        /// caller to drop.
        /// </summary>
        private ElbLogBookDetail ConvertParameterValueToEngineLogBookDetail(ParameterValue parameter)
        {
            var d = default(decimal);
            if (parameter.CurrentValue == null)
            {
                return new ElbLogBookDetail
                {
                    LogBookDetailId = parameter.LogBookDetailId,
                    VesselParameterId = parameter.VesselParameterId,
                    ParameterValue = null
                };
            }
            if(decimal.TryParse(parameter.CurrentValue, out d))
            {
                return new ElbLogBookDetail
                {
                    LogBookDetailId = parameter.LogBookDetailId,
                    VesselParameterId = parameter.VesselParameterId,
                    ParameterValue = d
                };
            }

            // For example "n/a" reaches here and yields no detail.
            return null;
        }
        /// <summary>
        /// Save is allowed only while the navigation context reports unsaved changes; this also
        /// makes it false in design mode when there is no context.
        /// </summary>
        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Cancel()
        {
            ResetNoonCounterTab();
        }

        private bool CanCancel()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Dirty flags are cleared before the reload so the new data starts clean, and the commands
        /// are re-queried after it starts. Refresh is not awaited, so data may still be loading
        /// when RaiseCommandChanges runs.
        /// </summary>
        private void ResetNoonCounterTab()
        {
            ClearIsDirtyNoonCounterTab();
            Refresh(Parameter);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the edit flags in all five sections whether they are active or not; the grids and
        /// the noon report fields are null-checked, but the two parameter groups are walked
        /// directly.
        /// </summary>
        private void ClearIsDirtyNoonCounterTab()
        {
            if (MainEnginePortConsumption != null && MainEnginePortConsumption.MeConsumptions != null)
            {
                MainEnginePortConsumption.MeConsumptions.ClearAllIsDirty();
            }

            if (FuelOilDieselOilAccount != null && FuelOilDieselOilAccount.FuelConsumptions != null)
            {
                FuelOilDieselOilAccount.FuelConsumptions.ClearAllIsDirty();
            }

            ClearIsDirtyParameterGroup(CylinderOilFreshWaterAccountViewModel.CylinderOilAndFreshWaterAccountParametersGroups);
            ClearIsDirtyParameterGroup(OperatingHours.OperatingHoursParameterGroups);

            if (NoonReport.NoonReportData != null)
            {

                if (NoonReport.NoonReportData.TotalRunningTime != null)
                {
                    NoonReport.NoonReportData.TotalRunningTime.ClearIsDirty();
                }
                if (NoonReport.NoonReportData.TotalTotalRevolutions != null)
                {
                    NoonReport.NoonReportData.TotalTotalRevolutions.ClearIsDirty();
                }
                if (NoonReport.NoonReportData.TotalEngineMiles != null)
                {
                    NoonReport.NoonReportData.TotalEngineMiles.ClearIsDirty();
                }
                if (NoonReport.NoonReportData.TotalObservedMiles != null)
                {
                    NoonReport.NoonReportData.TotalObservedMiles.ClearIsDirty();
                }
                if (NoonReport.NoonReportData.NoonToNoonLoggedSpeed != null)
                {
                    NoonReport.NoonReportData.NoonToNoonLoggedSpeed.ClearIsDirty();
                }
            }
        }
        /// <summary>
        /// Only values currently marked dirty get ClearIsDirty; ToList copies them first so the
        /// clearing does not run while the query is being enumerated.
        /// </summary>
        private void ClearIsDirtyParameterGroup(SpecialisedObservableCollection<Parameter> listOfParameter)
        {
            foreach (var parameter in listOfParameter)
            {
                if (parameter != null && parameter.Values != null)
                {
                    parameter.Values.Where(x => x.IsDirty).ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }
        /// <summary>
        /// Makes bound controls call CanSave and CanCancel again; each section receives this method
        /// as its change callback.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Sets Status in two passes. The first pass asks whether any section holds any data at
        /// all; if none does, the tab is NotStarted. The second pass checks that every active
        /// section is fully filled in.
        /// </summary>
        private void SetTabCompletionStatus()
        {
            var atLeastOneRequiredFieldHasValue = false;
            // For fuel, rows of the Lubricating consumption type do not count as data, and for
            // operating hours and cylinder oil the "Previous" groups do not count. The noon report
            // check is made whether or not that section is active.
            if ((FuelOilDieselOilAccount.IsActive && FuelOilDieselOilAccount.FuelConsumptions != null && FuelOilDieselOilAccount.FuelConsumptions.Any()
                && FuelOilDieselOilAccount.FuelConsumptions.Any(x => (x.ConsumptionTypeId != EnumsHelper.GetKeyValue(ELBConsumptionEnums.Lubricating) && x.Columns != null && x.Columns.Any(y => y.CellValue != null)))) ||
                (OperatingHours.IsActive && OperatingHours.OperatingHoursParameterGroups.Any(x => !"Previous".Equals(x.ComponentParameterId) && x.Values != null && x.Values.Any(y => !string.IsNullOrWhiteSpace(y.CurrentValue)))) ||
                (CylinderOilFreshWaterAccountViewModel.IsActive && CylinderOilFreshWaterAccountViewModel.CylinderOilAndFreshWaterAccountParametersGroups.Any(x => !"Previous".Equals(x.ComponentParameterId) && x.Values != null && x.Values.Any(y => !string.IsNullOrWhiteSpace(y.CurrentValue)))) ||
                (MainEnginePortConsumption.IsActive && MainEnginePortConsumption.MeConsumptions != null && MainEnginePortConsumption.MeConsumptions.Any(x => x.Columns != null && x.Columns.Any(y => y.CellValue != null))) ||
                (NoonReport.SetTabcompletionStatus())
                
                )
            {
                atLeastOneRequiredFieldHasValue = true;
            }


            // Worked case: operating hours has one value filled and one blank, so the first pass
            // is true, the operating hours check below turns false, and Status becomes
            // IncompleteTabsWithoutData.
            if (atLeastOneRequiredFieldHasValue)
            {
                atLeastOneRequiredFieldHasValue = true;

                if (FuelOilDieselOilAccount.IsActive)
                {
                    atLeastOneRequiredFieldHasValue = atLeastOneRequiredFieldHasValue && FuelOilDieselOilAccount.FuelConsumptions != null && FuelOilDieselOilAccount.FuelConsumptions.AtLeastOneFuelValidation(false);
                }

                if (OperatingHours.IsActive)
                {
                    atLeastOneRequiredFieldHasValue = atLeastOneRequiredFieldHasValue && !OperatingHours.OperatingHoursParameterGroups.Any(x => !"Previous".Equals(x.ComponentParameterId) && x.Values != null && x.Values.Any(y => string.IsNullOrWhiteSpace(y.CurrentValue)));
                }
                if (CylinderOilFreshWaterAccountViewModel.IsActive)
                {
                    // Cylinder oil values may be blank only when their id is "Previous On Hand";
                    // any other blank value fails this check.
                    atLeastOneRequiredFieldHasValue = atLeastOneRequiredFieldHasValue && !CylinderOilFreshWaterAccountViewModel.CylinderOilAndFreshWaterAccountParametersGroups.Any(x => x.Values != null && x.Values.Any(y => !"Previous On Hand".Equals(y.EngineLogBookParameterId) && string.IsNullOrWhiteSpace(y.CurrentValue)));
                }
                if (MainEnginePortConsumption.IsActive)
                {
                    atLeastOneRequiredFieldHasValue = atLeastOneRequiredFieldHasValue && MainEnginePortConsumption.MeConsumptions != null && MainEnginePortConsumption.MeConsumptions.AtLeastOneFuelValidation(false);
                }
                if (NoonReport.IsActive)
                {
                    // The noon report counts as complete only when all five fields hold non-blank
                    // text and NoonToNoonPropellerSlip is not null.
                    atLeastOneRequiredFieldHasValue = atLeastOneRequiredFieldHasValue && (NoonReport.NoonReportData.TotalRunningTime != null && !string.IsNullOrWhiteSpace(NoonReport.NoonReportData.TotalRunningTime.CurrentValue)) && (NoonReport.NoonReportData.TotalTotalRevolutions != null && !string.IsNullOrWhiteSpace(NoonReport.NoonReportData.TotalTotalRevolutions.CurrentValue)) && (NoonReport.NoonReportData.TotalEngineMiles != null && !string.IsNullOrWhiteSpace(NoonReport.NoonReportData.TotalEngineMiles.CurrentValue)) && (NoonReport.NoonReportData.TotalObservedMiles != null && !string.IsNullOrWhiteSpace(NoonReport.NoonReportData.TotalObservedMiles.CurrentValue)) && (NoonReport.NoonReportData.NoonToNoonLoggedSpeed != null && !string.IsNullOrWhiteSpace(NoonReport.NoonReportData.NoonToNoonLoggedSpeed.CurrentValue)) && NoonReport.NoonReportData.NoonToNoonPropellerSlip != null;
                }

                // True here means every active section passed its completeness check.
                if (atLeastOneRequiredFieldHasValue)
                {
                    this.Status = CompletionStatus.IncompleteTabsWithData;
                }
                else
                {
                    this.Status = CompletionStatus.IncompleteTabsWithoutData;
                }

            }
            else
            {
                // Reached when no active section holds any value.
                this.Status = CompletionStatus.NotStarted;
            }

            // Runs after every status update, including NotStarted, so the parent can refresh its
            // commands.
            if (_parentRaiseCommandChanges != null)
            {
                _parentRaiseCommandChanges();
            }
        }

        /// <summary>
        /// Looks up the log book for the vessel and date and keeps its id for the next save; a
        /// cancelled request leaves _logBookId as it was.
        /// </summary>
        private async Task GetEngineLogbookDetails(CancellationToken cancelToken)
        {
            EngineLogbookLogDateResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetEngineLogbookByLogDate(new EngineLogbookLogDateRequest
                {
                    VesselId = _vesselId,
                    EngineLogbookDate = _logDate
                }, cancelToken);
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
                this._logBookId = response.EngineLogbookId;
            }
        }

        /// <summary>
        /// Cleans up each child section, then drops the commands and the parent callback so this
        /// tab keeps no references to them.
        /// </summary>
        public override void Cleanup()
        {
            if (_mainEnginePortConsumption != null)
            {
                _mainEnginePortConsumption.Cleanup();
                // The backing field is set directly, so no property-change notification is raised
                // while tearing down.
                _mainEnginePortConsumption = null;
            }

            if (_operatingHours != null)
            {
                _operatingHours.Cleanup();
                _operatingHours = null;
            }

            if (_fuelOilDieselOilAccount != null)
            {
                _fuelOilDieselOilAccount.Cleanup();
                _fuelOilDieselOilAccount = null;
            }

            if (_noonReport != null)
            {
                _noonReport.Cleanup();
                _noonReport = null;
            }

            if (_cylinderOilFreshWaterAccountViewModel != null)
            {
                _cylinderOilFreshWaterAccountViewModel.Cleanup();
                _cylinderOilFreshWaterAccountViewModel = null;
            }

            this._saveCommand = null;
            this._cancelCommand = null;

            this._parentRaiseCommandChanges = null;

            // The base cleanup runs last, after the children and commands are released.
            base.Cleanup();
        }
    }
}

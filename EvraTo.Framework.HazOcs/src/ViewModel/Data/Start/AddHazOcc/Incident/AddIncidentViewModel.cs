/*
 * Drives the "add incident report" screen: it reads navigation parameters, creates one incident
 * report, loads the vessel header into it, and builds the tabs that edit that shared report. Each
 * refresh runs in that order, because the report and the vessel ID must exist before the tabs are
 * refreshed with the report. Saving validates every tab, lets each known tab push its state
 * through SetSave, and then starts the report's own save without awaiting it. The follow-up runs
 * when the report raises SaveExecuted: dirty flags are cleared, a defect or component picker may
 * be opened, listeners are told the new ID, and the view closes. Report property changes and tab
 * callbacks all go through RaiseCommandChanges, which re-evaluates whether Save is enabled.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using Report = EvraTo.Contracts.DtoClasses.ReportGroupLightTypes.Report;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Incident
{
    public class AddIncidentViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback given the saved report's ImrId once a save completes; it is skipped when the
        /// parameter did not supply one.
        /// </summary>
        private Action<string> _onSaveRefreshOffhireLink;
        private string _vesselId;
        private string _parentId;
        private string _vesselName;
        private LinkChildReportTabViewModel _linkChildReportTab;
        private bool _canLinkChildReports;
        private string _incidentTypeId;
        private DateTime? _occurenceDate;
        private bool _isfromVoyage;
        /// <summary>
        /// Created once per instance, so later refreshes keep the same report and any edits already
        /// made to it.
        /// </summary>
        private IncidentLightViewModel _report;
        private TabCollectionViewModel _items;
        private RelayCommand _saveCommand;
        #endregion Fields

        #region Properties

        public IncidentLightViewModel Report
        {
            get => _report;
            set => Set(() => Report, ref _report, value);
        }

        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        #endregion Properties

        #region RelayCommands

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; CanSave is re-checked each time
                // RaiseCommandChanges raises CanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion RelayCommands

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddIncidentViewModel" /> class.
        /// </summary>
        public AddIncidentViewModel() : base("Add Incident Report", "Add Incident Report", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Calls this Method to Load the data for the viewmodel
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are extracted first because InitialiseReport reads _vesselId and
            // InitialiseTabs reads the other fields.
            ExtractParameters(parameter);
            InitialiseReport();
            // Awaited before the tabs are built, so Report.SelectedVessel is already set when each
            // tab is refreshed with the report.
            await GetVesselHeaderDetail(GetCurrentCancellationToken());

            InitialiseTabs();
        }

        /// <summary>
        /// Calls this Method to raise the command changes for the View
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the backing field so that raising changes never creates the command just to
            // notify it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Calls this Method to validate the viewmodel and returns boolean to mark if viewmodel is valid
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            var tabValidate = true;
            foreach (var tab in Items)
            {
                // tab.Validate() comes before the && so every tab is validated even after one
                // fails; for example, results false then true leave tabValidate false while both
                // tabs still ran.
                tabValidate = tab.Validate() && tabValidate;
            }

            // The tabs have already been validated above, so their state is updated even when
            // base.Validate() returns false.
            return base.Validate() && tabValidate;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all fields unchanged, which means defaults on the
            // first refresh.
            if (parameter is HazOcsParameter)
            {
                var navParameter = parameter as HazOcsParameter;
                if (navParameter is not null)
                {
                    _vesselId = navParameter.VesselId;
                    _parentId = navParameter.ParentId;
                    _vesselName = navParameter.VesselName;
                    _canLinkChildReports = navParameter.CanLinkChildHazoccReports;
                    _incidentTypeId = navParameter.IncidentTypeId;
                    _onSaveRefreshOffhireLink = navParameter.OnSaveRefreshOffhireLink;
                    _occurenceDate = navParameter.OccurenceDate;
                    _isfromVoyage = navParameter.IsFromVoyage;
                }
            }
        }

        private void InitialiseReport()
        {
            // Keeps the existing report, with its event subscriptions, on repeated refreshes.
            if (_report != null) { return; }

            // ExternalChanges is set to RaiseCommandChanges, so changes the report signals itself
            // also re-evaluate the save command.
            Report = new IncidentLightViewModel(NavigationContext, false)
            {
                ExternalChanges = RaiseCommandChanges
            };
            Report.VesselId = _vesselId;
            Report.PropertyChanged += Report_PropertyChanged;
            Report.SaveExecuted += SaveExecuted;
            Report.SetStartMarkDirty();
        }

        private void Report_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a sender that is an IncidentLightViewModel is handled; its ImrId is copied onto
            // the entity so the report carries the saved ID.
            var report = sender as IncidentLightViewModel;
            if (report is not null)
            {
                Report.Entity.ImrId = report.ImrId;
                // Dirty flags on this view model, its tabs and the navigation context are cleared
                // before any navigation or closing happens.
                ClearIsDirty();
                ClearIsDirtyFromAllTabs();
                NavigationContext?.ClearIsDirty();

                if (Report.CreateDefect)
                {
                    NavigateToCreateDefect(report.ImrId);
                }

                // The token combines the parent ID with a fixed suffix, so only listeners
                // registered under that parent's token receive the saved ID.
                Messenger.Default.Send(report.ImrId, _parentId + "RefreshAfterClose");

                _onSaveRefreshOffhireLink?.Invoke(report.ImrId);

                CloseAfterSave();
            }
        }

        private void ClearIsDirtyFromAllTabs()
        {
            if (Items == null || !Items.Any()) { return; }

            foreach (var tab in Items)
            {
                if (tab != null)
                {
                    // The type is compared exactly, so only an AddIncidentDetailTabViewModel
                    // itself also has its hierarchy explorer cleared.
                    if (tab.GetType() == typeof(AddIncidentDetailTabViewModel))
                    {
                        var detailTab = (AddIncidentDetailTabViewModel)tab;
                        var explorer = detailTab.HierarchyExplorer;
                        explorer?.ClearIsDirty();
                    }

                    tab.ClearIsDirty();
                }
            }
        }

        private void NavigateToCreateDefect(string imrId)
        {
            // When a component was chosen, defect parameters are built from it; otherwise the
            // component tree is opened so one can be picked. In either case, voyage reporting
            // navigates directly through the module service, and other callers get a message
            // addressed to the parent.
            if (Report is not null && Report.ComponentToCreateDefect is not null)
            {
                var parameter = GetDefectParameters(Report.ComponentToCreateDefect);
                if (_isfromVoyage)
                {
                    // The defect form name falls back to "TEC01" when the global settings or their
                    // DefectFormName are missing or blank.
                    this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext.ParentNavigationContext,
                        parameter.SystemAreaId, parameter.ComponentId, parameter.VesselId, parameter.VesselName, null,
                        VMService.ModuleService?.GlobalSettings == null
                            || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                            ? "TEC01" : VMService.ModuleService.GlobalSettings.DefectFormName,
                        parameter.ParentComponentIdKey, false, parameter.Description, parameter.Rank, parameter.RankId,
                        parameter.AssignedTo, parameter.DateIssued, parameter.DateDue, parameter.FindingsId, _parentId, parameter.HazoccId);
                }
                else
                {
                    Messenger.Default.Send(parameter, _parentId + "NavigateToAddDefect");
                }
            }
            else
            {
                if (_isfromVoyage)
                {
                    // The same dictionary is built in both branches; only the way it is delivered
                    // differs.
                    var parameters = new Dictionary<string, object>
                    {
                        {"VesselId", _vesselId},
                        {"VesselName", _vesselName},
                        {"ChangeSystemArea", false},
                        {"ComponentSelectionMandatory", false},
                        {"SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Reporting)},
                        {"ParentId", _parentId},
                        {"HazOccId", imrId}
                    };

                    // Opens the component tree in the parent navigation context, with the saved
                    // report's ID passed as HazOccId.
                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext.ParentNavigationContext, parameters);
                }
                else
                {
                    var parameters = new Dictionary<string, object>
                    {
                        {"VesselId", _vesselId},
                        {"VesselName", _vesselName},
                        {"ChangeSystemArea", false},
                        {"ComponentSelectionMandatory", false},
                        {"SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Reporting)},
                        {"ParentId", _parentId},
                        {"HazOccId", imrId}
                    };

                    // Sends the parameters to listeners registered under the parent-specific
                    // token.
                    Messenger.Default.Send(parameters, _parentId + "NavigateToHierarchyExplorer");
                }
            }
        }

        private AddDefectNavigationViewParameters GetDefectParameters(HierarchyExplorerMappingDetailViewModel firstorDefaultComponent)
        {
            // The component's PtrId serves as the root structure ID, and its PgrId is passed as
            // the first constructor argument.
            var rootStructureId = firstorDefaultComponent.PtrId;
            var pgrId = firstorDefaultComponent.PgrId;
            var defectLaunchParameter = new AddDefectNavigationViewParameters(pgrId, rootStructureId, _vesselId, _vesselName, null,
                VMService.ModuleService?.GlobalSettings == null
                || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                ? "TEC01" : VMService.ModuleService.GlobalSettings.DefectFormName, null, false, Report.Description, null, null,
                null, Report.ReportDate, null, null, _parentId);

            // HazoccId is set after construction, so the defect is linked to the saved report's
            // ImrId.
            defectLaunchParameter.HazoccId = Report != null ? Report.ImrId : null;
            return defectLaunchParameter;
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            // The busy indicator is removed in finally, so it is cleared even when the call is
            // cancelled or throws.
            AddIsBusy();

            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            try
            {
                // With a blank vessel ID no call is made, and the selected vessel stays unchanged.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancellation vesselDetail is still null, so no selected vessel is set.
            if (vesselDetail is not null)
            {
                Report.SelectedVessel = new VesselLookupWrapper(new ManagementVesselDetail
                {
                    VesselId = vesselDetail.Id,
                    VesselName = vesselDetail.Name,
                    ManagementStartDate = vesselDetail.MangagementStart,
                    ManagementEndDate = vesselDetail.MangagementEnd
                });
            }
        }

        private void InitialiseTabs()
        {
            // The collection always starts with the detail tab, whose vessel-change callback is
            // wired to RaiseSelectedVesselChanged.
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                new AddIncidentDetailTabViewModel(NavigationContext, _vesselId, _incidentTypeId)
                {
                    RaiseSelectedVesselChanged = RaiseSelectedVesselChanged,
                    OccurenceDate = _occurenceDate,
                    IsFromVoyageReporting = _isfromVoyage
                }
            });

            // The link tab is added only when the navigation parameter allowed it, and is kept in
            // a field so vessel changes can be forwarded to it.
            if (_canLinkChildReports)
            {
                _linkChildReportTab = new LinkChildReportTabViewModel(NavigationContext)
                {
                    OnChildReportLinked = RaiseCommandChanges
                };
                Items.Add(_linkChildReportTab);
            }

            // Every tab is refreshed with the same Report instance, so all tabs edit one shared
            // report.
            foreach (var tab in Items)
            {
                tab.Refresh(Report);
            }
        }

        /// <summary>
        /// Lets the link tab react to a new vessel, if that tab exists, before the save command is
        /// re-evaluated.
        /// </summary>
        private void RaiseSelectedVesselChanged()
        {
            if (_linkChildReportTab != null)
            {
                _linkChildReportTab.RaiseSelectedVesselChanged();
            }
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Saving requires a report whose selected vessel is under management and that has
            // unsaved changes.
            return _report != null && _report.IsSelectedVesselInManagement && _report.IsDirty;
        }

        private void Save()
        {
            // Without tabs, or when validation fails, Save does nothing.
            if (Items != null && Items.Any())
            {
                if (Validate())
                {
                    SetSaveDetails();
                    // Not awaited; the completion path is handled through the report's
                    // SaveExecuted event instead.
                    _ = SaveAsync();
                }
            }
        }

        private void SetSaveDetails()
        {
            foreach (var tab in Items)
            {
                // Each recognised tab runs its SetSave before the report's save starts.
                if (tab.GetType() == typeof(AddIncidentDetailTabViewModel))
                {
                    ((AddIncidentDetailTabViewModel)tab).SetSave();
                }
                if (tab.GetType() == typeof(LinkChildReportTabViewModel))
                {
                    ((LinkChildReportTabViewModel)tab).SetSave();
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // A cancellation is swallowed; the busy indicator is cleared either way.
                await _report.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_items != null)
            {
                // The tabs are cleaned up and released before the report, which is detached from
                // SaveExecuted and then cleaned up.
                _items.Cleanup();
                _items = null;
            }

            if (_report != null)
            {
                _report.SaveExecuted -= SaveExecuted;
                _report.Cleanup();
                _report = null;
            }

            // Cleared so that a later access to SaveCommand creates a fresh command.
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}

/*
 * Builds copy requests that send one job to several target vessels, each with its own set of
 * mapped components. The vessel list lives in SelectedVessels, and each vessel's IsSelected flag
 * decides which commands are enabled. Components reach a vessel by two routes. The map dialog
 * replies through Messenger on this instance's ID token into AddComponents. The component explorer
 * search calls back SetSelectedComponentsForVessels. Both routes derive calendar and counter flags
 * from SharedObject's intervals. Call SubscribeSelectionChanged after assigning SelectedVessels so
 * that ticking a vessel refreshes the commands. GetRequestForSave then combines the per-vessel
 * data with the shared rank, department and oil-grade settings.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Models;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobCopyToVesselViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised only after the user confirms removing ticked vessels; Cleanup clears it so the
        /// subscriber is no longer referenced.
        /// </summary>
        public Action OnVesselsRemoved;
        #region Fields
        private string _scheduleBasedOn;
        /// <summary>
        /// OnLastCompletionDateChanged copies this value into every vessel's Lastdate.
        /// </summary>
        private DateTime? _lastCompletionDate;
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList = null;
        private string _intervalType;
        private string _counter;
        /// <summary>
        /// Supplies the interval list and indication type that decide the calendar, counter and
        /// standing flags passed to both component pickers.
        /// </summary>
        private GenericJobDetailViewModel _sharedObject;
        /// <summary>
        /// Holds every target vessel; which ones are ticked comes from each item's IsSelected, not
        /// from membership in this list.
        /// </summary>
        private SpecialisedObservableCollection<CopyToVesselRequestViewModel> _selectedVessels;
        /// <summary>
        /// The one vessel that AddComponents writes into and that the map and unmap commands act
        /// on.
        /// </summary>
        private CopyToVesselRequestViewModel _selectedVessel;
        private string _rankId;
        private string _approverRankId;
        private string _responsibleDepartmentId;
        private bool _isCritical;
        private string _oilGradeSourceId;
        private string _selectedAnalysisByCompanyId;
        /// <summary>
        /// Only Entity.Identifier is read, becoming CMTGrade in each saved request.
        /// </summary>
        private BaseScrollItem<Lookup> _selectedOilGrade;
        private string _ttcId;
        private string _originSourceTypeName;
        private SpecialisedObservableCollection<PmsAttributeParameter> _additionalParameter;
        private RelayCommand _mapComponentsCommand;
        private RelayCommand _unmapComponentsCommand;
        private RelayCommand _removeVesselsCommand;
        #endregion
        #region Command Registration
        public RelayCommand MapComponentsCommand
        {
            get
            {
                // Created lazily on first binding; RaiseCommandChanges skips commands that were
                // never created.
                return _mapComponentsCommand ?? (_mapComponentsCommand = new RelayCommand(MapComponents, CanMapComponents));
            }
        }

        public RelayCommand UnmapComponentsCommand
        {
            get
            {
                return _unmapComponentsCommand ?? (_unmapComponentsCommand = new RelayCommand(UnmapComponents, CanUnmapComponents));
            }
        }

        public RelayCommand RemoveVesselsCommand
        {
            get
            {
                return _removeVesselsCommand ?? (_removeVesselsCommand = new RelayCommand(RemoveVessels, CanRemoveVessels));
            }
        }

        private RelayCommand _componentExplorerSearchCommand;

        public RelayCommand ComponentExplorerSearchCommand
        {
            get
            {
                // Enabled when at least one vessel is ticked, unlike map and unmap, which need
                // exactly one.
                return _componentExplorerSearchCommand ?? (_componentExplorerSearchCommand = new RelayCommand(NavigateToComponentExplorerSearch, CanNavigateToComponentExplorerSearch));
            }
        }

        #endregion
        #region Ctor
        public CommonJobCopyToVesselViewModel(INavigationContext context)
            : base(context)
        {
            // The ID token limits delivery to messages sent for this instance; MapComponents
            // passes the same ID as ParentId to the map dialog.
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
        }

        /// <summary>
        /// Design-time constructor; it registers no messenger handler, so AddComponents never runs
        /// for this instance.
        /// </summary>
        public CommonJobCopyToVesselViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                //do nothing
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Emits one request per vessel in SelectedVessels, ticked or not, each carrying that
        /// vessel's date and mapped component ids plus the same shared settings. Example: three
        /// vessels with RankId "R1" give three requests, all with ResponsibleRankId "R1". It
        /// returns null rather than an empty list when the collection is null or empty.
        /// </summary>
        public List<CopyToVesselRequest> GetRequestForSave()
        {
            if (this.SelectedVessels != null && this.SelectedVessels.Any())
            {
                List<CopyToVesselRequest> lst = new List<CopyToVesselRequest>();

                foreach (CopyToVesselRequestViewModel vm in SelectedVessels)
                {
                    lst.Add(new CopyToVesselRequest
                    {
                        Lastdate = vm.Lastdate,
                        ResponsibleDepartmentId = this.ResponsibleDepartmentId,
                        ResponsibleRankId = this.RankId,
                        VesselId = vm.VesselId,
                        VesselName = vm.VesselName,
                        SelectedComponent = vm.GetMappedComponentIds(),
                        ApproverRankId = this.ApproverRankId,
                        CMTAnalysingCompany = _selectedAnalysisByCompanyId,
                        CMTGrade = _selectedOilGrade == null || _selectedOilGrade.Entity == null ? null : _selectedOilGrade.Entity.Identifier,
                        CMTSource = _oilGradeSourceId,
                        CMTTemplate = _ttcId,
                        IsCritical = this.IsCritical,
                    });
                }

                return lst;
            }
            return null;

        }


        /// <summary>
        /// Re-evaluates all four commands; call it after anything that changes ticks or mapped
        /// counts.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_mapComponentsCommand != null)
            {
                _mapComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_unmapComponentsCommand != null)
            {
                _unmapComponentsCommand.RaiseCanExecuteChanged();
            }
            if (_removeVesselsCommand != null)
            {
                _removeVesselsCommand.RaiseCanExecuteChanged();
            }
            if (_componentExplorerSearchCommand != null)
            {
                _componentExplorerSearchCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Add newly selected compoents to selected vessel
        /// </summary>
        private void AddComponents(List<SearchJobMapComponentResponseViewModel> newComponents)
        {
            // With no current vessel the incoming components are dropped, but the commands are
            // still refreshed.
            if (_selectedVessel != null)
            {
                _selectedVessel.MapComponents(newComponents);
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// True only when exactly one vessel is ticked and the current vessel has at least one
        /// mapped component. Example: two ticked vessels give false even if the current one has
        /// five components.
        /// </summary>
        private bool CanUnmapComponents()
        {
            return _selectedVessel != null && _selectedVessel.MappedComponentsCount > 0 &&
                _selectedVessels != null && _selectedVessels.Count(v => v.IsSelected) == 1;
        }

        private void UnmapComponents()
        {
            if (_selectedVessel != null)
            {
                // The unmap dialog receives the current vessel object itself, so its changes apply
                // to that vessel directly.
                VMService.ModuleNavigationService.MarineMaintenance.NavigateUnmapComponentFromVesselDialog(NavigationContext, _selectedVessel, true);
            }
        }

        private bool CanRemoveVessels()
        {
            return _selectedVessels != null && _selectedVessels.Any(v => v.IsSelected);
        }

        /// <summary>
        /// Removal itself is deferred to OnRemoveVesselsConfirmed, which runs when the confirmation
        /// dialog closes.
        /// </summary>
        private void RemoveVessels()
        {
            if (_selectedVessels != null && _selectedVessels.Any(v => v.IsSelected))
            {
                VMService.DialogService.Confirm(new DialogParameters()
                {
                    Content = "Are you sure you want to remove selected vessel(s)?",
                    Closed = OnRemoveVesselsConfirmed
                });
            }
        }

        private void OnRemoveVesselsConfirmed(bool? shouldRemove)
        {
            // A null result from a dismissed dialog is treated like a refusal and keeps all
            // vessels.
            if (shouldRemove == true)
            {
                var vesselsToRemove = _selectedVessels.Where(v => v.IsSelected);
                _selectedVessels.RemoveRange(vesselsToRemove);

                // Subscribers are notified only after the collection has shrunk.
                RaiseOnVesselsRemoved();
            }
        }

        /// <summary>
        /// Assigns, rather than adds to, each vessel's SelectionChanged callback. Vessels added
        /// afterwards are not wired until this is called again.
        /// </summary>
        public void SubscribeSelectionChanged()
        {
            if (_selectedVessels != null && _selectedVessels.Any())
            {
                _selectedVessels.ToList().ForEach(v => v.SelectionChanged = RaiseCommandChanges);
            }
        }

        private bool CanMapComponents()
        {
            // Needs exactly one ticked vessel and a current vessel; unlike unmapping, it does not
            // require any existing components.
            return _selectedVessel != null && _selectedVessels != null && _selectedVessels.Count(v => v.IsSelected) == 1;
        }

        /// <summary>
        /// Opens the map-component dialog for the current vessel, describing which interval kinds
        /// the job uses so the dialog can fit components to them.
        /// </summary>
        private void MapComponents()
        {


            var isStandingWO = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.IndicationtypeId)
                        && SharedObject.IndicationtypeId == WorkOrderIndicationType.Standing.GetKeyValue();
            // check if calendar interval 
            var intervalType = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == true && x.IsDeleted == false).ToList();

            // Calendar intervals take precedence. If any non-deleted calendar interval exists, all
            // three counter flags stay false. Example: a job with a calendar interval and a
            // running-hours interval sends IsCalendarKey true and IsRunningHoursKey false.
            bool isCalendarBased = intervalType != null && intervalType.Any(x => x.IsCalendarBased == true);

            bool isRunningHours = false;
            bool isRevolution = false;
            bool isEvents = false;
            if (!isCalendarBased)
            {
                intervalType = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.IsDeleted == false).ToList();
                if (intervalType != null)
                {
                    // A counter interval counts only with a positive value; a null IntervalValue
                    // is treated as 0 and ignored.
                    isRunningHours = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours) && interval.IntervalValue.GetValueOrDefault() > 0);
                    isRevolution = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution) && interval.IntervalValue.GetValueOrDefault() > 0);
                    isEvents = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events) && interval.IntervalValue.GetValueOrDefault() > 0);
                }
            }
            // These string keys are what the dialog reads. ComponentIdListKey passes the vessel's
            // current mapping, and ParentId is the token AddComponents listens on.
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", _selectedVessel.VesselId },
                { "VesselName", _selectedVessel.VesselName },
                { "ParentId", ID },
                { "ComponentIdListKey", _selectedVessel.GetMappedComponentIds() },
                { "IsCalendarKey", isCalendarBased },
                { "IsRunningHoursKey", isRunningHours },
                { "IsRevolutionsKey", isRevolution },
                { "IsEventsKey", isEvents },
                { "IsStandingWO", isStandingWO },
                { "VlkIdModule", VesselModules.MarineWeb.GetKeyValue() },


                { "IsJobDetailsKey", true }
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapComponentDialog(this.NavigationContext, parameters);


        }
        /// <summary>
        /// Matches when the interval's PjiId equals the counter type's key value; a blank PjiId
        /// never matches.
        /// </summary>
        private bool ContainsInterval(GenericJobIntervalValue interval, CounterIntervalTypes intervalType)
        {
            return !string.IsNullOrWhiteSpace(interval.PjiId)
                && interval.PjiId.Equals(intervalType.GetKeyValue());
        }
        #region Event Handlers
        private void OnLastCompletionDateChanged()
        {
            if (_selectedVessels != null && _selectedVessels.Any())
            {
                // Overwrites Lastdate on every vessel, ticked or not, including any per-vessel
                // date set earlier.
                _selectedVessels.ToList().ForEach(vessel => vessel.Lastdate = _lastCompletionDate);
            }
        }

        private void RaiseOnVesselsRemoved()
        {
            if (OnVesselsRemoved != null)
            {
                OnVesselsRemoved();
            }
        }

        #endregion

        #endregion
        #region Navigate to Component Explorer Search
        private bool CanNavigateToComponentExplorerSearch()
        {
            // Enabled when at least one vessel is ticked.
            return SelectedVessels != null && SelectedVessels.Any(x => x.IsSelected == true);
        }

        /// <summary>
        /// Opens the component explorer search for all ticked vessels. Interval flags are derived
        /// as in MapComponents, and results return through SetSelectedComponentsForVessels.
        /// </summary>
        private void NavigateToComponentExplorerSearch()
        {
            var isStandingWO = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.IndicationtypeId)
                        && SharedObject.IndicationtypeId == WorkOrderIndicationType.Standing.GetKeyValue();
            // check if calendar interval 
            var intervalType = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == true && x.IsDeleted == false);

            bool isCalendarBased = intervalType != null && intervalType.Any(x => x.IsCalendarBased == true);

            bool isRunningHours = false;
            bool isRevolution = false;
            bool isEvents = false;
            if (!isCalendarBased)
            {
                intervalType = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.IsDeleted == false);
                if (intervalType != null)
                {
                    isRunningHours = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours) && interval.IntervalValue.GetValueOrDefault() > 0);
                    isRevolution = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution) && interval.IntervalValue.GetValueOrDefault() > 0);
                    isEvents = intervalType.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events) && interval.IntervalValue.GetValueOrDefault() > 0);
                }
            }
            PMSLibraryNavigationParameter navigationParameter = new PMSLibraryNavigationParameter()
            {
                VesselIds = SelectedVessels != null && SelectedVessels.Any(x => x.IsSelected == true) ? SelectedVessels.Where(x => x.IsSelected == true).Select(x => x.VesselId).ToList() : null,
                HasRevolutionCounter = isRevolution,
                HasRunningHrsCounter = isRunningHours,
                HasEventsCounter = isEvents,
                IsStandingJob = isStandingWO,
                IsCalendarBasedIntervalJob = isCalendarBased,
                ValidateComponentsWithJobInterval = true,
                OnComponentsSelected = SetSelectedComponentsForVessels,
            };

            // Existing mappings from all vessels, ticked or not, are sent tagged with their
            // VesselId so the search can tell which components are already mapped where.
            if (SelectedVessels != null && SelectedVessels.Any())
            {
                navigationParameter.MappedComponents = new List<ComponentExplorerSearchResponse>();

                foreach (var vessel in SelectedVessels)
                {
                    if (vessel.MappedComponents != null && vessel.MappedComponents.Any())
                    {
                        vessel.MappedComponents.ForEach(x =>
                        {
                            navigationParameter.MappedComponents.Add(new ComponentExplorerSearchResponse
                            {
                                VesselId = vessel.VesselId,
                                PtrId = x.ComponentId
                            });
                        });
                    }
                }
            }

            VMService.ModuleNavigationService.MarineMaintenance.NavigateToComponentExplorerSearchView(this.NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Routes each returned component to the vessel with the same VesselId and appends only
        /// component ids that vessel does not already map. Example: vessel A maps X and the result
        /// holds X and Y for A, giving A X and Y with a count of 2. Components for vessels not in
        /// SelectedVessels are ignored, and a null or empty result changes nothing.
        /// </summary>
        private void SetSelectedComponentsForVessels(List<ComponentExplorerSearchResponse> selectedComponents)
        {
            if (SelectedVessels != null && SelectedVessels.Any() && selectedComponents != null && selectedComponents.Any())
            {
                foreach (var vessel in SelectedVessels)
                {
                    var componentsRelatedToVessel = selectedComponents.Where(x => x.VesselId == vessel.VesselId);
                    if (componentsRelatedToVessel != null && componentsRelatedToVessel.Any())
                    {
                        if (vessel.MappedComponents == null)
                        {
                            // Created on demand so a vessel with no prior mapping can receive
                            // components.
                            vessel.MappedComponents = new List<SearchJobMapComponentResponseViewModel>();
                        }

                        componentsRelatedToVessel.ToList().ForEach(x =>
                        {
                            if (!vessel.MappedComponents.Any(y => y.ComponentId == x.PtrId && vessel.VesselId == x.VesselId))
                            {
                                vessel.MappedComponents.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse
                                {
                                    ComponentId = x.PtrId,
                                    ComponentName = x.ComponentName,
                                    Maker = x.MakerName,
                                    Designer = x.Designer,
                                    ComponentType = x.ModelType,
                                    IsActive = x.IsActive,
                                    Position = x.Position,
                                    ClassId = x.ClassCode,
                                    RunningHourCounter = x.HasRunningHoursCounter,
                                    RevolutionCounter = x.HasRevolutionCounter,
                                    EventCounter = x.HasEventsCounter
                                },
                                this.NavigationContext));
                            }
                        });

                        // Keeps the count in step with the list, since CanUnmapComponents reads
                        // MappedComponentsCount rather than the list.
                        vessel.MappedComponentsCount = vessel.MappedComponents != null ? vessel.MappedComponents.Count : 0;
                    }
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters first so no late dialog message reaches a half-cleaned instance. It then
        /// cleans and drops the vessel collections and nulls commands and the removal callback
        /// before calling the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);

            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (_selectedVessels != null)
            {
                _selectedVessels.Cleanup();
                _selectedVessels = null;
            }

            if (_additionalParameter != null)
            {
                _additionalParameter.Cleanup();
                _additionalParameter = null;
            }

            _unmapComponentsCommand = null;
            _removeVesselsCommand = null;
            _mapComponentsCommand = null;
            _componentExplorerSearchCommand = null;

            OnVesselsRemoved = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Read without a null check on Entity by both component pickers, so assign it before
        /// either command can run.
        /// </summary>
        public GenericJobDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                _sharedObject = value;
                RaisePropertyChanged(() => SharedObject);
            }
        }

        /// <summary>
        /// Assigning a new collection does not wire SelectionChanged; call
        /// SubscribeSelectionChanged afterwards.
        /// </summary>
        public SpecialisedObservableCollection<CopyToVesselRequestViewModel> SelectedVessels
        {
            get { return _selectedVessels; }
            set
            {
                _selectedVessels = value;
                RaisePropertyChanged(() => SelectedVessels);
            }
        }

        /// <summary>
        /// Saved as ResponsibleRankId on every request.
        /// </summary>
        public string RankId
        {
            get { return _rankId; }
            set
            {
                _rankId = value;
                RaisePropertyChanged(() => RankId);
            }
        }

        /// <summary>
        /// Copied unchanged into ApproverRankId on every request.
        /// </summary>
        public string ApproverRankId
        {
            get { return _approverRankId; }
            set
            {
                _approverRankId = value;
                RaisePropertyChanged(() => ApproverRankId);
            }
        }

        /// <summary>
        /// Shared by all vessels; each request gets the same department.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return _responsibleDepartmentId; }
            set
            {
                _responsibleDepartmentId = value;
                RaisePropertyChanged(() => ResponsibleDepartmentId);
            }
        }

        /// <summary>
        /// Applied to every vessel's request alike.
        /// </summary>
        public bool IsCritical
        {
            get { return _isCritical; }
            set
            {
                _isCritical = value;
                RaisePropertyChanged(() => IsCritical);
            }
        }

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                _systemAreaHierarchyList = value;
                RaisePropertyChanged(() => SystemAreaHierarchyList);
            }
        }

        public string OriginSourceTypeName
        {
            get { return _originSourceTypeName; }
            set
            {
                _originSourceTypeName = value;
                RaisePropertyChanged(() => OriginSourceTypeName);
            }
        }

        public SpecialisedObservableCollection<PmsAttributeParameter> AdditionalParameter
        {
            get { return _additionalParameter; }
            set
            {
                _additionalParameter = value;
                RaisePropertyChanged(() => AdditionalParameter);
            }
        }

        public string ScheduleBasedOn
        {
            get { return _scheduleBasedOn; }
            set
            {
                _scheduleBasedOn = value;
                RaisePropertyChanged(() => ScheduleBasedOn);
            }
        }

        public string IntervalType
        {
            get { return _intervalType; }
            set
            {
                _intervalType = value;
                RaisePropertyChanged(() => IntervalType);
            }
        }

        /// <summary>
        /// Saved as CMTAnalysingCompany.
        /// </summary>
        public string SelectedAnalysisByCompanyId
        {
            get { return _selectedAnalysisByCompanyId; }
            set
            {
                _selectedAnalysisByCompanyId = value;
                RaisePropertyChanged(() => SelectedAnalysisByCompanyId);
            }
        }

        /// <summary>
        /// Raises a change on every assignment, even when the same item is set again.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get { return _selectedOilGrade; }
            set
            {
                _selectedOilGrade = value;
                RaisePropertyChanged(() => SelectedOilGrade);
            }
        }

        /// <summary>
        /// Saved as CMTSource.
        /// </summary>
        public string OilGradeSourceId
        {
            get { return _oilGradeSourceId; }
            set
            {
                _oilGradeSourceId = value;
                RaisePropertyChanged(() => OilGradeSourceId);
            }
        }

        /// <summary>
        /// Saved as CMTTemplate.
        /// </summary>
        public string TtcId
        {
            get { return _ttcId; }
            set
            {
                _ttcId = value;
                RaisePropertyChanged(() => TtcId);
            }
        }

        public string Counter
        {
            get { return _counter; }
            set
            {
                _counter = value;
                RaisePropertyChanged(() => Counter);
            }
        }

    }
}

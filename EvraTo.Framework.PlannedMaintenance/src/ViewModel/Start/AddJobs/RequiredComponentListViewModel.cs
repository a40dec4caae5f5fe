/*
 * Holds the components (schedule tasks) mapped to one maintenance job and the commands for
 * mapping, unmapping, linking spares and cloning data between components. When the shared job
 * already has a PjbId, the constructor wraps its stored schedule tasks and selects the first one.
 * Later changes come as messenger messages keyed by this instance's ID: picked components, edited
 * resource details, a completion-date flag, and a source component id to copy from. Cloning copies
 * responsibility, intervals, spares and staff for ordinary jobs, and standards, trigger jobs,
 * images, attachments and vibration points for CBM jobs. Edits are reported through ValueChanged,
 * and Cleanup unregisters every handler.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Contracts.Custom.Document;
    using System.Threading.Tasks;
    using System.Threading;
    using EvraTo.Framework.Common.Model.Icons;
    using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
    using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
    using StaffType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.StaffType;

    /// <summary>
    /// Collection of ScheduleTaskViewModel items with a SelectedItem, whose commands act on the
    /// selection and whose item data is kept in step with the shared job view model.
    /// </summary>
    public class RequiredComponentListViewModel : BaseEntityCollection<ScheduleTaskViewModel>
    {
        /// <summary>
        /// Callback the owner supplies, called through RaiseValueChanged after any change to the
        /// list or to a component's data; Cleanup sets it to null.
        /// </summary>
        public Action ValueChanged;
#region Private Variables

        private List<Lookup> _departmentList;
        private bool _isCompletionDateChanged;
        private string _vesselId;
        /// <summary>
        /// Last interval type passed to SetJobIntervalType, kept so AddComponents can apply it
        /// again to newly added components.
        /// </summary>
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        /// <summary>
        /// Chooses the CBM branch in CloneResourceDetails; when false, cloning goes through
        /// ImportDataForNonCBM.
        /// </summary>
        private bool _isCbmTask;
        /// <summary>
        /// The job being edited; it supplies CbtId, PjbId, interval values and job-level schedule
        /// settings, and its Entity.ScheduleTask list is changed directly when a component is
        /// unmapped.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;
        /// <summary>
        /// Gates the import and unmap commands, which both require edit mode.
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// Command backing fields are created on first access of their properties and set to null
        /// in Cleanup.
        /// </summary>
        private RelayCommand _mapComponentCommand;
        private RelayCommand _importDataCommand;
        private RelayCommand _removeComponentMappingCommand;
        private RelayCommand _linkSpareCommand;
        private RelayCommand _removeSpareCommand;
        #endregion
#region Properties

        public bool IsCbmTask
        {
            get
            {
                return _isCbmTask;
            }

            set
            {
                Set(() => IsCbmTask, ref _isCbmTask, value);
            }
        }

        public MaintenanceJobViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public bool IsInEditMode
        {
            get => this._isInEditMode;
            set
            {
                // Set returns true only when the value actually changes, so command states are
                // re-evaluated only on a real switch into or out of edit mode.
                if (Set(() => this.IsInEditMode, ref this._isInEditMode, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }
        #endregion
#region Commands

        /// <summary>
        /// Has no CanExecute, so the command is always enabled; NavigateMapComponent checks the
        /// job's type and intervals itself and shows an alert instead.
        /// </summary>
        public RelayCommand MapComponentCommand => this._mapComponentCommand ?? (this._mapComponentCommand = new RelayCommand(this.NavigateMapComponent));

        /// <summary>
        /// Gets the import data command.
        /// </summary>
        public RelayCommand ImportDataCommand => this._importDataCommand ?? (this._importDataCommand = new RelayCommand(this.NavigateImportData, this.CanNavigateImportData));

        /// <summary>
        /// Gets the remove component mapping command.
        /// </summary>
        public RelayCommand RemoveComponentMappingCommand => this._removeComponentMappingCommand ?? (this._removeComponentMappingCommand = new RelayCommand(this.RemoveMapping, this.CanRemoveMapping));

        /// <summary>
        /// Enabled only for a selected, non-deleted component with a PtrId (see
        /// CanNavigateLinkSpare).
        /// </summary>
        public RelayCommand LinkSpareCommand => this._linkSpareCommand ?? (this._linkSpareCommand = new RelayCommand(this.NavigateLinkSpare, this.CanNavigateLinkSpare));

        /// <summary>
        /// Enabled only when the selected component has at least one spare marked IsSelected.
        /// </summary>
        public RelayCommand RemoveSpareCommand
        {
        get => this._removeSpareCommand 
            ?? (this._removeSpareCommand = new RelayCommand(this.RemoveSpares, this.CanRemoveSpare));
        }
        #endregion
        /// <summary>Initializes a required component view model.</summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">Identifier for the vessel.</param>
        /// <param name="sharedObject">The shared object.</param>
        /// <param name="valueChanged">The value changed.</param>
        public RequiredComponentListViewModel(INavigationContext context, string vesselId, MaintenanceJobViewModel sharedObject, Action valueChanged)
            : base(context)
        {
            // Stored here and copied into every component and into the navigation and attachment
            // parameters.
            this._vesselId = vesselId;
            this.SharedObject = sharedObject;
            if (this.SharedObject != null)
            {
                // Any property change on the job re-evaluates every command's CanExecute, since
                // several checks depend on job state.
                this.SharedObject.PropertyChanged += (sender, eventArgs) => { this.RaiseCommandChanges(); };
            }

            this.ValueChanged = valueChanged;
            // Only a job that already has a PjbId loads components here; a job without one starts
            // empty and is filled through AddComponents.
            if (this.SharedObject != null && !string.IsNullOrWhiteSpace(this.SharedObject.PjbId))
            {
                // Each stored task is wrapped with a CBM flag that is true when CbtId is not
                // blank, and with CbtId itself.
                this.AddRange(this.SharedObject.Entity.ScheduleTask.Select(x => new ScheduleTaskViewModel(x, this.NavigationContext, !string.IsNullOrWhiteSpace(this.SharedObject.CbtId), sharedObject.CbtId)));
                // Wires each item so its edits raise ValueChanged and its actions refresh this
                // list's commands; ToList iterates over a copy of Items.
                this.Items.ToList().ForEach(
                    item =>
                    {
                        item.ValuesChanged = this.RaiseValueChanged;
                        item.RaiseItemCommandAction = this.RaiseCommandChanges;
                        item.VesselId = this._vesselId;
                    });
                if (this.Items != null && this.Items.Any())
                {
                    foreach (var component in this.Items)
                    {
                        // Each component builds its condition list for the job's CBM type.
                        component.SetConditionList(sharedObject.CbtId);
                    }
                }

                // Selects the first component, or null when the list is empty.
                if (this.SelectedItem == null)
                {
                    this.SelectedItem = this.Items != null && this.Items.Any() ? this.Items.FirstOrDefault() : null;
                }
            }

            // All four handlers use this.ID as the token, so only messages sent with that ID reach
            // them, and the message type picks the handler: a component list, a ScheduleTask, a
            // bool or a string. The same ID is passed as ParentId to map-component navigation and
            // to clone-resource navigation.
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, this.ID, this.AddComponents);
            Messenger.Default.Register<ScheduleTask>(this, this.ID, this.AddResourceDetails);
            Messenger.Default.Register<bool>(this, this.ID, this.SetCompletionDateChanged);
            Messenger.Default.Register<string>(this, this.ID, this.CloneResourceDetails);
        }

        /// <summary>
        /// Design-time constructor: no job, no items and no messenger registrations.
        /// </summary>
        public RequiredComponentListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        /// <summary>
        /// Two context-menu entries, Unmap and Import Data, bound to the commands, so their enabled
        /// state follows CanRemoveMapping and CanNavigateImportData.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menuIcons = new List<MenuItem>
            {
                new MenuItem { Command = this.RemoveComponentMappingCommand, Icon = new ResourceIcon("UnMapGeometry"), Label = "Unmap" },
                new MenuItem { Command = this.ImportDataCommand, Icon = new ResourceIcon("ImportDataGeometry"), Label = "Import Data" }
            };

            return menuIcons;
        }

        /// <summary> Executes the 'on selected item changed' action. </summary>
        protected override void OnSelectedItemChanged()
        {
            // Commands are refreshed first, then the new selection runs SetPreviousState, the same
            // call ImportDataForNonCBM makes on a source component that is not yet IsLoaded.
            this.RaiseCommandChanges();
            this.SelectedItem?.SetPreviousState();
            base.OnSelectedItemChanged();
        }

        protected override void RaiseCommandChanges()
        {
            // The spare commands are reached through their fields with ?., so they are notified
            // only if already created; the import and unmap commands are reached through their
            // properties, which create them when missing.
            this._linkSpareCommand?.RaiseCanExecuteChanged();
            this._removeSpareCommand?.RaiseCanExecuteChanged();
            this.ImportDataCommand?.RaiseCanExecuteChanged();
            this.RemoveComponentMappingCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
     

        private bool CanNavigateLinkSpare()
        {
            // Needs a selected, non-deleted component with a non-blank PtrId.
            return this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.PtrId) && !this.SelectedItem.IsDeleted;
        }

        private void NavigateLinkSpare()
        {
            // PartIds of the spares already required by the selection are passed to the link-spare
            // screen; an empty list is sent when there are none.
            var selectedSpares = new List<string>();
            if (this.SelectedItem.RequiredSpareList != null && this.SelectedItem.RequiredSpareList.Any())
            {
                selectedSpares.AddRange(this.SelectedItem.RequiredSpareList.Select(x => x.PartId).ToList());
            }

            // The selected component's PtrId is passed in two argument positions, followed by two
            // false flags.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(this.NavigationContext, this.SelectedItem.VesselId, this.SelectedItem.PtrId, this.SelectedItem.PtrId, selectedSpares, false, false);
        }

        private bool CanRemoveSpare()
        {
            // Same selection checks as linking, plus at least one spare in RequiredSpareList
            // marked IsSelected.
            return this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.PtrId) && !this.SelectedItem.IsDeleted
                  && this.SelectedItem.RequiredSpareList != null && this.SelectedItem.RequiredSpareList.Where(x => x.IsSelected).Any();
        }

        private void RemoveSpares()
        {
            // Spares are removed only from the Closed callback of the confirmation dialog, so
            // nothing changes until the user answers.
            DialogParameters dialog = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected part(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Only a result equal to true continues; the No answer leaves the spare list
                    // untouched.
                    if (value.Equals(true))
                    {
                        if (this.SelectedItem.RequiredSpareList != null && this.SelectedItem.RequiredSpareList.Any())
                        {
                            this.SelectedItem.RequiredSpareList.RemoveRange(this.SelectedItem.RequiredSpareList.Where(x => x.IsSelected).ToList());
                        }

                        // The assignment inside the condition first sets IsAllSelected to whether
                        // any spares remain, and only when some remain is it recomputed as "none
                        // left unselected". Example: 3 spares with 2 selected, Yes removes those
                        // 2, 1 unselected remains, Any is true, then the recomputation gives
                        // false.
                        if (this.SelectedItem.IsAllSelected = this.SelectedItem.RequiredSpareList.Any())
                        {
                            this.SelectedItem.IsAllSelected = !this.SelectedItem.RequiredSpareList.Where(x => !x.IsSelected).Any();
                        }

                        // Notifies the header check box, then refreshes commands so Remove is
                        // disabled when nothing is selected, then reports the change.
                        this.RaisePropertyChanged(() => this.SelectedItem.IsAllSelected);
                        this.RaiseCommandChanges();
                        this.RaiseValueChanged();
                    }
                },
            };

            this.VMService.DialogService.Confirm(dialog);
        }

        /// <summary>
        /// Stores the list, then reruns the selection-changed steps: command refresh and
        /// SetPreviousState on the current selection.
        /// </summary>
        public void SetDepartmentList(List<Lookup> departmentList)
        {
            this._departmentList = departmentList;

            this.OnSelectedItemChanged();
        }

        /// <summary>
        /// Builds an image from a file URI; BitmapCacheOption.OnLoad reads the whole image during
        /// EndInit, so the file is not kept open afterwards.
        /// </summary>
        public ImageSource BitmapFromUri(Uri source)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = source;
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// Handles a string message carrying the PtrId of the component to copy from; the target is
        /// always SelectedItem, which must be non-null here.
        /// </summary>
        private void CloneResourceDetails(string componentId)
        {
            this.AddIsBusy();
            // The source must be a different component from the selection (PtrId not equal) whose
            // PtrId matches componentId; a blank id or no match copies nothing.
            if (!string.IsNullOrWhiteSpace(componentId) && this.Items.Any(x => !x.PtrId.Equals(this.SelectedItem.PtrId) && componentId == x.PtrId))
            {
                ScheduleTaskViewModel sourceComponent = this.Items.FirstOrDefault(x => !x.PtrId.Equals(this.SelectedItem.PtrId) && componentId == x.PtrId);
                if (sourceComponent != null)
                {
                    if (this.IsCbmTask)
                    {
                        // A saved source (non-blank PstId) has its data loaded first: the copy is
                        // placed in OnDataLoadComplete before SetPreviousState, and clears the
                        // callback after one run so later loads of that source copy nothing.
                        if (!string.IsNullOrWhiteSpace(sourceComponent.PstId))
                        {
                            sourceComponent.OnDataLoadComplete = () =>
                            {
                                // CbtId picks the copy routine; a CBM type other than vibration
                                // analysis or fuel-oil fluid analysis copies nothing.
                                if (this.SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                                {
                                    this.CopyDetailsForCBMVibration(sourceComponent);
                                }
                                else if (this.SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue())
                                {
                                    this.CopyDetailsForCBMFluidAnalysisFuelOil(sourceComponent);
                                }

                                sourceComponent.OnDataLoadComplete = null;
                            };

                            sourceComponent.SetPreviousState();
                        }
                        else
                        {
                            // An unsaved source (blank PstId) is copied at once, with no load
                            // step.
                            if (this.SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                            {
                                this.CopyDetailsForCBMVibration(sourceComponent);
                            }
                            else if (this.SharedObject.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue())
                            {
                                this.CopyDetailsForCBMFluidAnalysisFuelOil(sourceComponent);
                            }
                        }
                    }
                    else
                    {
                        // Ordinary jobs copy through ImportDataForNonCBM whatever the source's
                        // PstId.
                        this.ImportDataForNonCBM(sourceComponent);
                    }

                    // Raised as soon as the copy is started, even when the copy is deferred to
                    // OnDataLoadComplete.
                    this.RaiseValueChanged();
                }
            }

            // The busy flag is removed when this method returns, which can be before a deferred
            // copy or the awaited part of CopyDetailsForCBMVibration has finished.
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Copies responsibility, staff type, approver and last completed date from the source onto
        /// SelectedItem; a null source changes nothing.
        /// </summary>
        private void ImportResponsibility(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                this.SelectedItem.ResponsibleDepartment = sourceComponent.ResponsibleDepartment;
                this.SelectedItem.ResponsibleDepartmentId = sourceComponent.ResponsibleDepartmentId;
                this.SelectedItem.ResponsibleRank = sourceComponent.ResponsibleRank;
                this.SelectedItem.ResponsibleRankId = sourceComponent.ResponsibleRankId;
                this.SelectedItem.ResponsibleRankShortCode = sourceComponent.ResponsibleRankShortCode;
                this.SelectedItem.StaffType = sourceComponent.StaffType;
                this.SelectedItem.StaffTypeId = sourceComponent.StaffTypeId;
                this.SelectedItem.LastCompletedDate = sourceComponent.LastCompletedDate;

                this.SelectedItem.ApproverRank = sourceComponent.ApproverRank;
                this.SelectedItem.ApproverRankId = sourceComponent.ApproverRankId;
                this.SelectedItem.ApproverRankShortCode = sourceComponent.ApproverRankShortCode;
                this.SelectedItem.SelectedResponsibility = sourceComponent.SelectedResponsibility;
            }
        }

        /// <summary>
        /// Copies the full non-CBM setup from the source onto SelectedItem; a null source changes
        /// nothing.
        /// </summary>
        public void ImportDataForNonCBM(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                // A source whose data is not loaded yet runs SetPreviousState before its values
                // are read.
                if (!sourceComponent.IsLoaded)
                {
                    sourceComponent.SetPreviousState();
                }

                this.ImportResponsibility(sourceComponent);
                this.SelectedItem.ToleranceValue = sourceComponent.ToleranceValue;
                this.SelectedItem.ToleranceToValue = sourceComponent.ToleranceToValue;
                this.SelectedItem.LastRunningHours = sourceComponent.LastRunningHours;
                this.SelectedItem.LastRevolution = sourceComponent.LastRevolution;
                this.SelectedItem.LastEvent = sourceComponent.LastEvent;

                // Gives the target a list so the Clear in the else branch has one to act on.
                if (this.SelectedItem.RequiredSpareList == null)
                {
                    this.SelectedItem.RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>();
                }

                if (sourceComponent.RequiredSpareList != null && sourceComponent.RequiredSpareList.Any())
                {
                    // Builds fresh SearchPartResponseViewModel objects from the copied fields, so
                    // the target does not share part objects with the source; IsSelected is not
                    // among them.
                    SpecialisedObservableCollection<SearchPartResponseViewModel> requiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>(this.NavigationContext, sourceComponent.RequiredSpareList.Select(x => new SearchPartResponseViewModel(new SearchPartResponse
                    {
                        PartId = x.PartId,
                        VesselInventoryId = x.VesselInventoryId,
                        PtsId = x.PtsId,
                        PartName = x.PartName,
                        MakerReferenceNumber = x.MakerReferenceNumber,
                        DrawingPosition = x.DrawingPosition,
                        MeasurUnit = x.MeasurUnit,
                        NumberFitted = x.NumberFitted,
                        QuantityRequired = x.QuantityRequired,
                    }, this.NavigationContext)));
                    this.SelectedItem.RequiredSpareList = requiredSpareList;
                }
                else
                {
                    // A source with no spares empties the target's spare list.
                    this.SelectedItem.RequiredSpareList.Clear();
                }

                if (sourceComponent.StaffList != null && sourceComponent.StaffList.Any())
                {
                    if (this.SelectedItem.StaffList == null)
                    {
                        this.SelectedItem.StaffList = new StaffCollectionViewModel(this.NavigationContext);
                    }

                    // Replaces the target's staff list with new rank entries carrying only
                    // ManHours, RnkId and Rank.
                    this.SelectedItem.StaffList = new StaffCollectionViewModel(sourceComponent.StaffList.Select(x => new TaskMappedRanksViewModel
                    {
                        ManHours = x.ManHours,
                        RnkId = x.RnkId,
                        Rank = x.Rank,
                    }).ToList(), this.NavigationContext);
                }
                else
                {
                    // A source with no staff empties the target's staff list.
                    this.SelectedItem.StaffList.Clear();
                }

                // Interval counters, ranges, event description and criticality are copied last,
                // with LastCompletedDate set again after ImportResponsibility.
                this.SelectedItem.Counter = sourceComponent.Counter;
                this.SelectedItem.Calendar = sourceComponent.Calendar;
                this.SelectedItem.RevolutionValue = sourceComponent.RevolutionValue;
                this.SelectedItem.RunningHoursFromValue = sourceComponent.RunningHoursFromValue;
                this.SelectedItem.RunningHoursToValue = sourceComponent.RunningHoursToValue;
                this.SelectedItem.RunningHoursValue = sourceComponent.RunningHoursValue;
                this.SelectedItem.EventsValue = sourceComponent.EventsValue;
                this.SelectedItem.DescriptionOfEvent = sourceComponent.DescriptionOfEvent;
                this.SelectedItem.LastCompletedDate = sourceComponent.LastCompletedDate;
                this.SelectedItem.IsScheduleTaskCritical = sourceComponent.IsScheduleTaskCritical;
                // Called once every field has been set.
                this.SelectedItem.ImportDataRaiseAction(true);
            }
        }

        /// <summary>
        /// Fuel-oil fluid analysis copy: responsibility and trigger jobs first, then company,
        /// fuel-oil source, oil grade and analysis parameters.
        /// </summary>
        private void CopyDetailsForCBMFluidAnalysisFuelOil(ScheduleTaskViewModel sourceComponent)
        {
            this.ImportResponsibility(sourceComponent);
            this.CopyTriggeringJobs(sourceComponent);
            this.SelectedItem.SelectedAnalyseCompanyId = sourceComponent.SelectedAnalyseCompanyId;
            this.SelectedItem.SelectedFuelOilSourceId = sourceComponent.SelectedFuelOilSourceId;
            if (sourceComponent.SelectedOilGrade != null)
            {
                // The oil grade is wrapped in a new Lookup holding the same Identifier and
                // Description rather than the source's own object; a source without a grade clears
                // the target's.
                this.SelectedItem.SelectedOilGrade = new BaseScrollItem<Lookup>(new Lookup { Identifier = sourceComponent.SelectedOilGrade.Entity.Identifier, Description = sourceComponent.SelectedOilGrade.Entity.Description });
            }
            else
            {
                this.SelectedItem.SelectedOilGrade = null;
            }

            // Creates the parameter list for the target's PtrId when it has none.
            if (this.SelectedItem.FuelOilParameterList == null)
            {
                this.SelectedItem.FuelOilParameterList = new FuelOilSourceCollectionViewModel(this.NavigationContext, this.SelectedItem.PtrId);
            }

            // An unsaved target (blank PstId) is cleaned before import; a saved target keeps its
            // existing entries.
            if (string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                this.SelectedItem.FuelOilParameterList.Cleanup();
            }

            // Only non-deleted source parameters are imported; a source with none imports nothing.
            if (sourceComponent.FuelOilParameterList != null && sourceComponent.FuelOilParameterList.Any(x => !x.IsDeleted))
            {
                this.SelectedItem.FuelOilParameterList.ImportData(sourceComponent.FuelOilParameterList.Where(x => !x.IsDeleted).ToList());
            }
        }

        /// <summary>
        /// Vibration-analysis copy. It is async void, so the caller does not wait; every step after
        /// the await on GetVesselAttachmentProfile can run after CloneResourceDetails has returned.
        /// </summary>
        private async void CopyDetailsForCBMVibration(ScheduleTaskViewModel sourceComponent)
        {
            this.ImportResponsibility(sourceComponent);
            this.SelectedItem.SelectedStandardId = sourceComponent.SelectedStandardId;
            if (this.SelectedItem.CBMStandardList == null)
            {
                this.SelectedItem.CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();
            }

            // Only an unsaved target gets standard values: each source standard is matched by
            // TcmId and copies its from and to values; standards missing from the target are
            // skipped, not added.
            if (string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                if (sourceComponent.CBMStandardList != null && sourceComponent.CBMStandardList.Any())
                {
                    foreach (var standards in sourceComponent.CBMStandardList)
                    {
                        var component = this.SelectedItem.CBMStandardList.Where(x => x.TcmId == standards.TcmId).FirstOrDefault();
                        if (component != null)
                        {
                            component.FormStandValue = standards.FormStandValue;
                            component.ToStandValue = standards.ToStandValue;
                        }
                    }
                }
            }

            this.CopyTriggeringJobs(sourceComponent);
            // The copy is written to the temp folder as PtrId plus a 17-digit timestamp (year,
            // month, day, 12-hour hour, minutes, seconds, milliseconds) and ".png", and the target
            // shows that file.
            if (!string.IsNullOrWhiteSpace(sourceComponent.ImagePath))
            {
                var componentImage = System.IO.Path.GetTempPath() + this.SelectedItem.PtrId + DateTime.Now.ToString("yyyyMMddhhmmssfff") + ".png";
                System.IO.File.Copy(sourceComponent.ImagePath, componentImage);
                this.SelectedItem.ImagePath = componentImage;
                this.SelectedItem.ComponentImageSource = this.BitmapFromUri(new Uri(componentImage));
            }
            else
            {
                // A source with only an in-memory image has it encoded with JpegBitmapEncoder into
                // a new temp file, which is then loaded back through BitmapFromUri.
                if (sourceComponent.ComponentImageSource != null)
                {
                    var image = (BitmapImage)sourceComponent.ComponentImageSource;
                    var encoder = new JpegBitmapEncoder();
                    var componentImage = System.IO.Path.GetTempPath() + this.SelectedItem.PtrId + DateTime.Now.ToString("yyyyMMddhhmmssfff") + ".png";
                    encoder.Frames.Add(BitmapFrame.Create(image));
                    using (var fileStream = new System.IO.FileStream(componentImage, System.IO.FileMode.Create))
                    {
                        encoder.Save(fileStream);
                    }

                    this.SelectedItem.ImagePath = componentImage;
                    this.SelectedItem.ComponentImageSource = this.BitmapFromUri(new Uri(componentImage));
                }
            }

            // Creates the attachment collection when missing and refreshes commands whenever its
            // documents change.
            if (this.SelectedItem.Items == null)
            {
                this.SelectedItem.Items = new DocumentDetailCollectionViewModel(this.NavigationContext, new AttachmentParameters());
                this.SelectedItem.Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }

            // Points the attachment parameters at this vessel and the target's PstId; a Fluid job
            // gets an image file filter with up to 3 files, a vibration job gets no filter and a
            // count of 0.
            if (this.SelectedItem.Items != null && this.SelectedItem.Items.Parameters != null)
            {
                this.SelectedItem.Items.Parameters.VesselId = this._vesselId;
                this.SelectedItem.Items.Parameters.SourceId = this.SelectedItem.PstId;
                if (this.SharedObject != null && this.SharedObject.CbtId == ConditionBasedMonitoringParameters.Fluid.GetKeyValue())
                {
                    this.SelectedItem.Items.Parameters.FileFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";
                    this.SelectedItem.Items.Parameters.MaxUploadFileCount = 3;
                    this.SelectedItem.Items.Parameters.DocumentSubModule = SubModule.CbmFluidAttachment;
                    this.SelectedItem.Items.Parameters.Category = DocumentCategory.CbmFluidAttachments;
                    this.SelectedItem.Items.Parameters.EtxId = "GLAS00000085";
                }
                else if (this.SharedObject != null && this.SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                {
                    this.SelectedItem.Items.Parameters.FileFilter = null;
                    this.SelectedItem.Items.Parameters.MaxUploadFileCount = 0;
                    this.SelectedItem.Items.Parameters.DocumentSubModule = SubModule.CbmVibrationAttachment;
                    this.SelectedItem.Items.Parameters.Category = DocumentCategory.CbmVibrationAttachments;
                    this.SelectedItem.Items.Parameters.EtxId = "GLAS00000093";
                }
            }

            // After Refresh, an unsaved target is cleaned; for a saved one, documents with an
            // EttId are marked IsDeleted rather than removed, and those without an EttId are taken
            // out of the collection.
            this.SelectedItem.Items.Refresh();
            if (string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                this.SelectedItem.Items.Cleanup();
            }
            else
            {
                if (this.SelectedItem.Items.Any(x => !string.IsNullOrWhiteSpace(x.EttId)))
                {
                    this.SelectedItem.Items.Where(x => !string.IsNullOrWhiteSpace(x.EttId)).ToList().ForEach(y => y.IsDeleted = true);
                }

                if (this.SelectedItem.Items.Any(x => string.IsNullOrWhiteSpace(x.EttId)))
                {
                    var cloneDocs = this.SelectedItem.Items.Where(x => string.IsNullOrWhiteSpace(x.EttId)).ToList();
                    foreach (var doc in cloneDocs)
                    {
                        this.SelectedItem.Items.Remove(doc);
                    }
                }
            }

            // Runs only when the source has non-deleted documents.
            if (sourceComponent.Items != null && sourceComponent.Items.Any(x => !x.IsDeleted))
            {
                // The previous token is released before a new one is taken for the vessel-view
                // status call, whose result is not read here.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                await this.GetVesselAttachmentProfile(token);
                // Only pending source documents (not deleted and no EttId) are copied, as new
                // entries by file name; stored source documents are not copied.
                var items = sourceComponent.Items.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.EttId)).ToList();
                foreach (var item in items)
                {
                    this.SelectedItem.Items.Add(new DocumentDetailViewModel(this.NavigationContext, this.SelectedItem.Items.Parameters, item.FileName, this.SelectedItem.Items.ID, false));
                }

                // Counts non-deleted documents, including those just added and excluding those
                // marked deleted above.
                this.SelectedItem.Items.AttachmentCount = this.SelectedItem.Items.Where(x => !x.IsDeleted).Count();
                if (this.SelectedItem.Items != null && this.SelectedItem.Items.Any())
                {
                    // Every document, deleted ones included, gets validation rules and a dirty
                    // start mark.
                    this.SelectedItem.Items.ToList().ForEach(x =>
                    {
                        x.AddValidationRules();
                        x.SetStartMarkDirty();
                    });
                }
            }

            // Each non-deleted source measurement point is copied with its section name and number
            // and ten parameters: axial, horizontal and vertical acceleration, displacement and
            // velocity, plus RMS velocity.
            var vibrationMeasurementList = new List<VibrationMeasurementPoints>();
            if (sourceComponent.VibrationList != null && sourceComponent.VibrationList.Any(x => !x.IsDeleted))
            {
                foreach (var vibration in sourceComponent.VibrationList.Where(x => !x.IsDeleted).ToList())
                {
                    vibrationMeasurementList.Add(new VibrationMeasurementPoints
                    {
                        AxialAcce = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.AxialAcce.AcceptUserInput,
                            Section = vibration.AxialAcce.Section,
                            SectionNumber = vibration.AxialAcce.SectionNumber,
                            SectionDescription = vibration.AxialAcce.SectionDescription,
                            MlaUnit = vibration.AxialAcce.MlaUnit,
                            MlaSource = vibration.AxialAcce.MlaSource,
                            CjpId = vibration.AxialAcce.CjpId,
                        }, this.NavigationContext)
                        {
                            // Each new parameter value is built only from the listed fields, and
                            // the check state is set on the view model after construction.
                            IsParamterChecked = vibration.AxialAcce.IsParamterChecked,
                        },
                        AxialDisp = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.AxialDisp.AcceptUserInput,
                            Section = vibration.AxialDisp.Section,
                            SectionNumber = vibration.AxialDisp.SectionNumber,
                            SectionDescription = vibration.AxialDisp.SectionDescription,
                            MlaUnit = vibration.AxialDisp.MlaUnit,
                            MlaSource = vibration.AxialDisp.MlaSource,
                            CjpId = vibration.AxialDisp.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.AxialDisp.IsParamterChecked,
                        },
                        AxialVelocity = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.AxialVelocity.AcceptUserInput,
                            Section = vibration.AxialVelocity.Section,
                            SectionNumber = vibration.AxialVelocity.SectionNumber,
                            SectionDescription = vibration.AxialVelocity.SectionDescription,
                            MlaUnit = vibration.AxialVelocity.MlaUnit,
                            MlaSource = vibration.AxialVelocity.MlaSource,
                            CjpId = vibration.AxialVelocity.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.AxialVelocity.IsParamterChecked,
                        },
                        HorizontalAcce = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.HorizontalAcce.AcceptUserInput,
                            Section = vibration.HorizontalAcce.Section,
                            SectionNumber = vibration.HorizontalAcce.SectionNumber,
                            SectionDescription = vibration.HorizontalAcce.SectionDescription,
                            MlaUnit = vibration.HorizontalAcce.MlaUnit,
                            MlaSource = vibration.HorizontalAcce.MlaSource,
                            CjpId = vibration.HorizontalAcce.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.HorizontalAcce.IsParamterChecked,
                        },
                        HorizontalDisp = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.HorizontalDisp.AcceptUserInput,
                            Section = vibration.HorizontalDisp.Section,
                            SectionNumber = vibration.HorizontalDisp.SectionNumber,
                            SectionDescription = vibration.HorizontalDisp.SectionDescription,
                            MlaUnit = vibration.HorizontalDisp.MlaUnit,
                            MlaSource = vibration.HorizontalDisp.MlaSource,
                            CjpId = vibration.HorizontalDisp.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.HorizontalDisp.IsParamterChecked,
                        },
                        HorizontalVelocity = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.HorizontalVelocity.AcceptUserInput,
                            Section = vibration.HorizontalVelocity.Section,
                            SectionNumber = vibration.HorizontalVelocity.SectionNumber,
                            SectionDescription = vibration.HorizontalVelocity.SectionDescription,
                            MlaUnit = vibration.HorizontalVelocity.MlaUnit,
                            MlaSource = vibration.HorizontalVelocity.MlaSource,
                            CjpId = vibration.HorizontalVelocity.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.HorizontalVelocity.IsParamterChecked,
                        },
                        VerticalAcce = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.VerticalAcce.AcceptUserInput,
                            Section = vibration.VerticalAcce.Section,
                            SectionNumber = vibration.VerticalAcce.SectionNumber,
                            SectionDescription = vibration.VerticalAcce.SectionDescription,
                            MlaUnit = vibration.VerticalAcce.MlaUnit,
                            MlaSource = vibration.VerticalAcce.MlaSource,
                            CjpId = vibration.VerticalAcce.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.VerticalAcce.IsParamterChecked,
                        },
                        VerticalDisp = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.VerticalDisp.AcceptUserInput,
                            Section = vibration.VerticalDisp.Section,
                            SectionNumber = vibration.VerticalDisp.SectionNumber,
                            SectionDescription = vibration.VerticalDisp.SectionDescription,
                            MlaUnit = vibration.VerticalDisp.MlaUnit,
                            MlaSource = vibration.VerticalDisp.MlaSource,
                            CjpId = vibration.VerticalDisp.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.VerticalDisp.IsParamterChecked,
                        },
                        VerticalVelocity = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.VerticalVelocity.AcceptUserInput,
                            Section = vibration.VerticalVelocity.Section,
                            SectionNumber = vibration.VerticalVelocity.SectionNumber,
                            SectionDescription = vibration.VerticalVelocity.SectionDescription,
                            MlaUnit = vibration.VerticalVelocity.MlaUnit,
                            MlaSource = vibration.VerticalVelocity.MlaSource,
                            CjpId = vibration.VerticalVelocity.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.VerticalVelocity.IsParamterChecked,
                        },
                        RmsVelocity = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue
                        {
                            AcceptUserInput = vibration.RmsVelocity.AcceptUserInput,
                            Section = vibration.RmsVelocity.Section,
                            SectionNumber = vibration.RmsVelocity.SectionNumber,
                            SectionDescription = vibration.RmsVelocity.SectionDescription,
                            MlaUnit = vibration.RmsVelocity.MlaUnit,
                            MlaSource = vibration.RmsVelocity.MlaSource,
                            CjpId = vibration.RmsVelocity.CjpId,
                        }, this.NavigationContext)
                        {
                            IsParamterChecked = vibration.RmsVelocity.IsParamterChecked,
                        },
                        SectionName = vibration.SectionName,
                        SectionNo = vibration.SectionNo,
                    });
                }
            }

            // Creates the vibration list when missing.
            if (this.SelectedItem.VibrationList == null)
            {
                this.SelectedItem.VibrationList = new VibrationParamterAddEditCollection(this.NavigationContext, false);
            }

            // Same clearing rule as attachments: an unsaved target is cleaned; in a saved one,
            // points with a primary key are marked deleted and the rest are removed.
            if (string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                this.SelectedItem.VibrationList.Cleanup();
            }
            else
            {
                if (this.SelectedItem.VibrationList.Any(x => x.HasPrimaryKeyId))
                {
                    this.SelectedItem.VibrationList.Where(x => x.HasPrimaryKeyId).ToList().ForEach(y => y.IsDeleted = true);
                }

                if (this.SelectedItem.VibrationList.Any(x => !x.HasPrimaryKeyId))
                {
                    var cloneDocs = this.SelectedItem.VibrationList.Where(x => !x.HasPrimaryKeyId).ToList();
                    foreach (var doc in cloneDocs)
                    {
                        this.SelectedItem.VibrationList.Remove(doc);
                    }
                }
            }

            // The copied points are appended after the clearing step.
            this.SelectedItem.VibrationList.AddRange(vibrationMeasurementList);
        }

        /// <summary>
        /// In vessel view, returns the transfer-to-office status while showing busy; a cancelled
        /// call returns null, other exceptions propagate, and busy is removed in every case.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            if (this.IsVesselView)
            {
                this.AddIsBusy();
                try
                {
                    return await this.VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the target's trigger jobs from the source's.
        /// </summary>
        private void CopyTriggeringJobs(ScheduleTaskViewModel sourceComponent)
        {
            if (this.SelectedItem.ConditionJobList == null)
            {
                this.SelectedItem.ConditionJobList = new ConditionalJobAddEditViewModel(this.NavigationContext);
            }

            // Unsaved target: cleaned. Saved target: triggers with a CtjId are marked deleted and
            // the ones without are removed.
            if (string.IsNullOrWhiteSpace(this.SelectedItem.PstId))
            {
                this.SelectedItem.ConditionJobList.Cleanup();
            }
            else
            {
                if (this.SelectedItem.ConditionJobList.Any(x => !string.IsNullOrWhiteSpace(x.CtjId)))
                {
                    this.SelectedItem.ConditionJobList.Where(x => !string.IsNullOrWhiteSpace(x.CtjId)).ToList().ForEach(y => y.IsDeleted = true);
                }

                if (this.SelectedItem.ConditionJobList.Any(x => string.IsNullOrWhiteSpace(x.CtjId)))
                {
                    var cloneDocs = this.SelectedItem.ConditionJobList.Where(x => string.IsNullOrWhiteSpace(x.CtjId)).ToList();
                    foreach (var doc in cloneDocs)
                    {
                        this.SelectedItem.ConditionJobList.Remove(doc);
                    }
                }
            }

            if (sourceComponent.ConditionJobList != null && sourceComponent.ConditionJobList.Any(x => !x.IsDeleted))
            {
                // A non-deleted source trigger is copied only when its job PjbId is in the
                // target's JobList, and the copy's PstIdTrigger comes from that target entry.
                // Example: source triggers on jobs A and B, target JobList holds only A, so one
                // trigger is added.
                foreach (var triggerJob in sourceComponent.ConditionJobList.Where(x => !x.IsDeleted).ToList())
                {
                    if (this.SelectedItem.JobList != null && this.SelectedItem.JobList.Any(x => x.PjbId == triggerJob.SelectedJob.PjbId))
                    {
                        this.SelectedItem.ConditionJobList.Add(new CBMConditionalTriggerJobViewModel(new CBMConditionalTriggerJob { PstIdTrigger = this.SelectedItem.JobList.FirstOrDefault(x => x.PjbId == triggerJob.SelectedJob.PjbId).PstId, TcmId = triggerJob.TcmId },
                            this.NavigationContext, this.SelectedItem.JobList, this.SelectedItem.CBMStandardList, triggerJob.SelectedJob.PjbId, true));
                    }
                }
            }
        }

        /// <summary>
        /// Calls the owner's callback when one is set.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }

        /// <summary>Sets the completion date changed.</summary>
        /// <param name="isCompletionDateChanged">if set to <c>true</c> [is completion date changed].</param>
        private void SetCompletionDateChanged(bool isCompletionDateChanged)
        {
            this._isCompletionDateChanged = isCompletionDateChanged;
        }

        /// <summary>
        /// Handles a ScheduleTask message for the component with the same PtrId, writing both
        /// view-model properties and the underlying Entity's ranks, spares and last values.
        /// </summary>
        private void AddResourceDetails(ScheduleTask resourceDetails)
        {
            if (resourceDetails != null && this.Items != null && this.Items.Any())
            {
                ScheduleTaskViewModel resource = this.Items.FirstOrDefault(x => x.PtrId.Equals(resourceDetails.PtrId));
                resource.ResponsibleDepartment = resourceDetails.ResponsibleDepartment;
                resource.ResponsibleDepartmentId = resourceDetails.ResponsibleDepartmentId;
                resource.ResponsibleRankShortCode = resourceDetails.ResponsibleRankShortCode;
                resource.PtrId = resourceDetails.PtrId;
                resource.ResponsibleRank = resourceDetails.ResponsibleRank;
                resource.ResponsibleRankId = resourceDetails.ResponsibleRankId;
                resource.StaffType = resourceDetails.StaffType;
                resource.StaffTypeId = resourceDetails.StaffTypeId;
                resource.Entity.TaskMappedRanks = resourceDetails.TaskMappedRanks;
                resource.Entity.TaskSparePart = resourceDetails.TaskSparePart;
                resource.Entity.LastEvent = resourceDetails.LastEvent;
                resource.Entity.LastRevolution = resourceDetails.LastRevolution;
                resource.Entity.LastRunningHours = resourceDetails.LastRunningHours;
                resource.Entity.LastCompleteDate = resourceDetails.LastCompleteDate;
                resource.ApproverRank = resourceDetails.ApproverRank;
                resource.ApproverRankId = resourceDetails.ApproverRankId;
                resource.ApproverRankShortCode = resourceDetails.ApproverRankShortCode;
                resource.ToleranceToValue = resourceDetails.ToleranceToValue;
                resource.ToleranceValue = resourceDetails.ToleranceValue;
                resource.ToleranceType = resourceDetails.ToleranceType;
                resource.ToleranceTypeId = resourceDetails.ToleranceTypeId;

                // Ship staff: the first mapped rank with a null RnkId is flagged deleted. Shore
                // staff: every rank with an RnkId is flagged deleted. Example: ranks with ids R1
                // and R2 plus one without an id give one flagged entry for ship staff and two for
                // shore staff.
                if (resourceDetails.StaffTypeId == EnumsHelper.GetKeyValue(StaffType.ShipStaff))
                {
                    resource.StaffType = EnumsHelper.GetDescription(StaffType.ShipStaff);

                    if (resource.Entity.TaskMappedRanks != null && resource.Entity.TaskMappedRanks.Any())
                    {
                        var removeMappedRank = resource.Entity.TaskMappedRanks.FirstOrDefault(x => x.RnkId == null);
                        if (removeMappedRank != null)
                        {
                            removeMappedRank.IsDeleted = true;
                        }
                    }
                }
                else if (resourceDetails.StaffTypeId == EnumsHelper.GetKeyValue(StaffType.ShoreStaff))
                {
                    resource.StaffType = EnumsHelper.GetDescription(StaffType.ShoreStaff);

                    if (resource.Entity.TaskMappedRanks != null && resource.Entity.TaskMappedRanks.Any())
                    {
                        var removeMappedRank = resource.Entity.TaskMappedRanks.Where(x => x.RnkId != null).ToList();
                        foreach (var mappedRank in removeMappedRank)
                        {
                            mappedRank.IsDeleted = true;
                        }
                    }
                }

                // Counts only non-deleted spare parts, or 0 when the message has none.
                resource.NoOfSpares = resourceDetails.TaskSparePart != null ? resourceDetails.TaskSparePart.Where(x => !x.IsDeleted).Count() : 0;
                this.RaiseValueChanged();
            }
        }

        /// <summary>
        /// Handles the picked-component list: each entry becomes a new ScheduleTask carrying the
        /// job's interval type, schedule, schedule basis and criticality.
        /// </summary>
        private void AddComponents(List<SearchJobMapComponentResponseViewModel> components)
        {
            foreach (var component in components)
            {
                var mappedComponent = new ScheduleTask
                {
                    ClassCode = component.ClassId,
                    ComponentType = component.ComponentType,
                    Maker = component.Maker,
                    ComponentName = component.ComponentName,
                    Position = component.Position,
                    PtrId = component.ComponentId,
                    PgrId = component.SystemAreaId,
                    IsEventCounter = Convert.ToBoolean(component.EventCounter),
                    IsRevolutionCounter = Convert.ToBoolean(component.RevolutionCounter),
                    IsRunningHoursCounter = Convert.ToBoolean(component.RunningHourCounter),
                    ResponsibleDepartmentId = component.DepartmentId,
                    JobIntervalTypeId = this.SharedObject.JobIntervalTypeId,
                    JobScheduleId = this.SharedObject.JobScheduleId,
                    ScheduleBasedOnId = this.SharedObject.ScheduleBasedOnId,
                    IsCritical = this.SharedObject.Criticality,
                };

                // Copies each non-deleted job interval into the new task, IntervalToValue taken
                // from ToIntervalValue, with IsDeleted false.
                if (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.JobIntervalValue != null && this.SharedObject.Entity.JobIntervalValue.Any(x => !x.IsDeleted))
                {
                    mappedComponent.TaskIntervalValues = new List<TaskIntervalValue>();
                    this.SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted).ToList().ForEach(interval =>
                    {
                        mappedComponent.TaskIntervalValues.Add(new TaskIntervalValue
                        {
                            PjiId = interval.PjiId,
                            IntervalToValue = interval.ToIntervalValue,
                            IntervalValue = interval.IntervalValue,
                            EventDescription = interval.EventDescription,
                            IsDeleted = false,
                        });
                    });
                }

                // The new item is wired like those built in the constructor, and approver need
                // follows the job's IsHeadofDepartmentYes.
                this.Add(new ScheduleTaskViewModel(mappedComponent, this.NavigationContext, !string.IsNullOrWhiteSpace(this.SharedObject.CbtId), this.SharedObject.CbtId)
                {
                    SystemAreaId = component.SystemAreaId,
                    ValuesChanged = this.RaiseValueChanged,
                    RaiseItemCommandAction = this.RaiseCommandChanges,
                    VesselId = this._vesselId,
                    IsApproverRequired = this.SharedObject.IsHeadofDepartmentYes,
                });
            }

            if (this.Items != null && this.Items.Any())
            {
                // Sends false on the "CheckIntervalTypes" token when the list is non-empty;
                // RemoveMapping sends true when the last component goes.
                Messenger.Default.Send(false, "CheckIntervalTypes");

                foreach (var component in this.Items)
                {
                    component.SetConditionList(this.SharedObject.CbtId);
                }
            }

            // Selects the first unsaved (null PstId), non-deleted component, or null when there is
            // none.
            this.SelectedItem = this.Items.FirstOrDefault(component => component.PstId == null && !component.IsDeleted);
            // Applies the stored interval type, so components added here get the same setting as
            // the existing ones.
            this.SetJobIntervalType(this._selectedJobIntervalType);
            this.RaiseValueChanged();
        }

        /// <summary>
        /// Works out which counter intervals the job uses and pushes them, with the chosen interval
        /// type, to every component.
        /// </summary>
        public void SetJobIntervalType(MaintenanceAttributeLookup selectedJobIntervalType)
        {
            bool isRunningHours = false;
            bool isRevolutions = false;
            bool isEvents = false;

            if (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.Entity.JobIntervalValue != null)
            {
                // A counter type counts only with a non-calendar, non-deleted interval of that
                // PjiId whose value is above zero. Example: a running-hours interval of 500 sets
                // isRunningHours; a value of 0 leaves it false.
                var intervalValues = this.SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
                isRunningHours = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.RunningHours.GetKeyValue()) && (x.IntervalValue > 0));
                isRevolutions = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.Revolution.GetKeyValue()) && (x.IntervalValue > 0));
                isEvents = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.Events.GetKeyValue()) && (x.IntervalValue > 0));
            }

            // Stored even when the list is empty, so AddComponents can apply it later.
            this._selectedJobIntervalType = selectedJobIntervalType;
            if (this.Items != null && this.Items.Any())
            {
                foreach (var component in this.Items)
                {
                    component.SetJobIntervalType(this._selectedJobIntervalType, isRunningHours, isRevolutions, isEvents);
                }
            }
        }

        private void NavigateMapComponent()
        {
            // PtrIds already in the list are passed to the picker.
            var mappedComponentIds = new List<string>();
            if (this.Items != null)
            {
                mappedComponentIds.AddRange(this.Items.Select(x => x.PtrId).ToList());
            }

            bool isRunningHours = false;
            bool isRevolutions = false;
            bool isEvents = false;
            bool isCalendarBased = false;
            // A job with no type, or a condition-monitoring job with no CBM type, shows an alert
            // and stops.
            if (string.IsNullOrWhiteSpace(this.SharedObject.Entity.PjcId))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Type cannot be blank.");
                return;
            }

            if (this.SharedObject.PjcId == EnumsHelper.GetKeyValue(JobType.ConditionMonitoringTask) && string.IsNullOrWhiteSpace(this.SharedObject.CbtId))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Select CMT task type.");
                return;
            }

            if (this.SharedObject.Entity.JobIntervalValue != null)
            {
                // Any non-deleted calendar interval sets only IsCalendar and leaves the three
                // counter flags false; otherwise the counter flags are worked out as in
                // SetJobIntervalType. Example: calendar plus running hours gives only IsCalendar.
                var intervalValues = this.SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).ToList();
                if (intervalValues != null && intervalValues.Any(x => x.IsCalendarBased))
                {
                    isCalendarBased = true;
                }
                else
                {
                    intervalValues = this.SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
                    isRunningHours = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.RunningHours.GetKeyValue()) && (x.IntervalValue > 0));
                    isRevolutions = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.Revolution.GetKeyValue()) && (x.IntervalValue > 0));
                    isEvents = intervalValues != null && intervalValues.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(CounterIntervalTypes.Events.GetKeyValue()) && (x.IntervalValue > 0));
                }

                // ParentId is this.ID, the same token AddComponents is registered on.
                PMSNavigationParameter parameters = new PMSNavigationParameter
                {
                    VesselId = this._vesselId,
                    VesselName = string.Empty,
                    ParentId = this.ID,
                    MappedComponentIds = mappedComponentIds,
                    IsCalendar = isCalendarBased,
                    IsRunningHours = isRunningHours,
                    IsRevolutions = isRevolutions,
                    IsEvents = isEvents,
                    FromJobDetails = true,
                    PopupOriginModuleId = EnumsHelper.GetKeyValue(VesselModules.PlannedMaintenanceSchedule),
                };

                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapComponent(this.NavigationContext, parameters);
            }
            else
            {
                // Shown when the job has no interval list at all.
                this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Interval type cannot be blank.");
            }
        }

        private bool CanNavigateImportData()
        {
            // Needs a selected component with a PtrId while in edit mode.
            return this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.PtrId) && this.IsInEditMode;
        }

        private void RemoveMapping()
        {
            if (this.SelectedItem != null)
            {
                this.VMService.DialogService.Confirm("Are you sure you want to unmap selected component?", (result) =>
                {
                    if (result.HasValue && result.Value)
                    {
                        // An unsaved task (null PstId) for this PtrId is taken out of the job's
                        // list, while a saved one is flagged IsDeleted and stays.
                        if (this.SharedObject.Entity.ScheduleTask != null && this.SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId == null && x.PtrId == this.SelectedItem.PtrId) != null)
                        {
                            this.SharedObject.Entity.ScheduleTask.Remove(this.SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId == null && x.PtrId == this.SelectedItem.PtrId));
                        }

                        if (this.SharedObject.Entity != null && this.SharedObject.Entity.ScheduleTask != null && this.SharedObject.Entity.ScheduleTask.Any(x => x.PstId != null && x.PtrId == this.SelectedItem.PtrId))
                        {
                            this.SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId != null && x.PtrId == this.SelectedItem.PtrId).IsDeleted = true;
                        }

                        // After removal the first remaining component is selected; when none
                        // remain, true is sent on "CheckIntervalTypes".
                        this.Remove(this.SelectedItem);
                        if (this.Items != null && this.Items.Any())
                        {
                            this.SelectedItem = this.Items.FirstOrDefault();
                        }
                        else
                        {
                            Messenger.Default.Send(true, "CheckIntervalTypes");
                        }

                        this.RaiseValueChanged();
                    }
                });
            }
        }

        public bool CanRemoveMapping()
        {
            // Requires the module's security permission for this key, plus a selected component
            // with a PtrId while in edit mode.
            return this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "295817A4-13B4-4C8A-A747-EBFB24DA122C").Permission && this.SelectedItem != null && !string.IsNullOrWhiteSpace(this.SelectedItem.PtrId) && this.IsInEditMode;
        }

        private void NavigateImportData()
        {
            List<SearchJobMapComponentResponse> components = new List<SearchJobMapComponentResponse>();
            if (this.Items != null && this.Items.Any())
            {
                // Candidate sources are the other components in the same non-blank SystemAreaId.
                // Example: A and B in area X, C in area Y, A selected, so only B is offered.
                var componentList = this.Items.Where(x => !x.PtrId.Equals(this.SelectedItem.PtrId) && !string.IsNullOrWhiteSpace(x.SystemAreaId) && x.SystemAreaId.Equals(this.SelectedItem.SystemAreaId)).ToList();
                if (componentList != null && componentList.Any())
                {
                    components.AddRange(componentList.Select(x => new SearchJobMapComponentResponse()
                    {
                        ComponentName = x.ComponentName,
                        ComponentId = x.PtrId,
                        ComponentType = x.ComponentType,
                        Maker = x.Maker,
                        Position = x.Position,
                    }).ToList());
                }
            }

            // The selected component goes as the target, and this.ID is the token
            // CloneResourceDetails listens on for a component id.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateCloneResource(
                this.NavigationContext, this.ID,
                components,
                new SearchJobMapComponentResponse()
                {
                    ComponentName = this.SelectedItem.ComponentName,
                    ComponentId = this.SelectedItem.PtrId,
                    ComponentType = this.SelectedItem.ComponentType,
                    Maker = this.SelectedItem.Maker,
                    Position = this.SelectedItem.Position,
                });
        }

        /// <summary>
        /// Forwards to every component.
        /// </summary>
        public void SetSaveForCBM()
        {
            if (this.Items != null && this.Items.Any())
            {
                foreach (var component in this.Items)
                {
                    component.SetSaveForCBM();
                }
            }
        }

        /// <summary>
        /// Drops the callback, cached lists and commands, and unregisters every messenger handler
        /// with the same ID token before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.ValueChanged != null)
            {
                this.ValueChanged = null;
            }

            if (this._departmentList != null)
            {
                this._departmentList.Clear();
                this._departmentList = null;
            }

            if (this._selectedJobIntervalType != null)
            {
                this._selectedJobIntervalType = null;
            }

            this._mapComponentCommand = null;
            this._importDataCommand = null;
            this._removeComponentMappingCommand = null;
            this._linkSpareCommand = null;
            this._removeSpareCommand = null;

            Messenger.Default.Unregister<bool>(this, this.ID, this.SetCompletionDateChanged);
            Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, this.ID, this.AddComponents);
            Messenger.Default.Unregister<ScheduleTask>(this, this.ID, this.AddResourceDetails);
            Messenger.Default.Unregister<string>(this, this.ID, this.CloneResourceDetails);
            base.Cleanup();
        }
    }
}

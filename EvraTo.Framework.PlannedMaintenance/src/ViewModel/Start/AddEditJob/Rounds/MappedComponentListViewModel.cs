/*
 * Keeps the grid of components mapped to a rounds maintenance job in sync with the shared job
 * being edited. Rows come from the job's schedule tasks, and the job's round parameters are
 * fetched from the vessel service. Each parameter becomes a dynamic grid column that is pushed
 * into every row. Components picked in the map dialog and parameter lists from the manage dialog
 * come back as messenger messages keyed by this view model's ID. The handlers update SharedObject
 * flags, broadcast messenger tokens and call RaiseValueChanged, which refreshes command states and
 * fires OnValueChanged. The copy commands spread the selected row's department, responsibility,
 * last completed date or parameter values to the other rows.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Core;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.Rounds
{
    /// <summary>
    /// Grid view model whose items are ScheduleTaskViewModel rows, one for each mapped component,
    /// with parameter columns shared across those rows.
    /// </summary>
    public class MappedComponentListViewModel : BaseEntityCollection<ScheduleTaskViewModel>
    {
        #region Members

        /// <summary>
        /// Vessel id used for the parameter lookup and the dialog navigation, and copied onto every
        /// row created here.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Round job parameters, either loaded in Refresh or replaced when a parameter list arrives
        /// by message; they are handed to the manage-parameters dialog as they stand.
        /// </summary>
        private List<RoundsJobParameter> _parameters;
        /// <summary>
        /// When set, every Can* method returns false, so all map, unmap, parameter and copy
        /// commands are disabled.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Job being edited, shared with other tabs; its flags are written here and read elsewhere,
        /// and it is cleaned up with this view model.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;

        /// <summary>
        /// Columns built from the parameters; each row gets its own list holding these same column
        /// objects via SetColumns.
        /// </summary>
        private SpecialisedObservableCollection<ParameterGenericColumn> _columnList;

        private RelayCommand _mapComponentCommand;
        private RelayCommand _unmapComponentCommand;
        private RelayCommand _manageParameterCommand;
        private RelayCommand _copyResponsibleDepartmentCommand;
        private RelayCommand _copyResponsibilityCommand;
        private RelayCommand _copyLastCompletedDateCommand;
        private RelayCommand _copyParametersCommand;

        #endregion // Members

        #region Properties

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // Set returns true only when the value actually changes, so command states are
                // re-evaluated only on a real mode switch.
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    RaiseCommandChanges();
                }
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

        public SpecialisedObservableCollection<ParameterGenericColumn> ColumnList
        {
            get
            {
                return _columnList;
            }
            set
            {
                Set(() => ColumnList, ref _columnList, value);
            }
        }

        /// <summary>
        /// Callback raised after any change to rows, columns or parameter values, through
        /// RaiseValueChanged.
        /// </summary>
        public System.Action OnValueChanged;

        #region MapComponent

        public RelayCommand MapComponentCommand
        {
            get
            {
                // Commands are created lazily on first access and cached in their backing fields
                // until Cleanup clears them.
                return _mapComponentCommand ??
                  (_mapComponentCommand = new RelayCommand(NavigateMapComponent, CanNavigateMapComponent));
            }
        }

        public RelayCommand UnmapComponentCommand
        {
            get
            {
                return _unmapComponentCommand ??
                  (_unmapComponentCommand = new RelayCommand(RemoveMapping, CanRemoveMapping));
            }
        }

        public RelayCommand ManageParameterCommand
        {
            get
            {
                return _manageParameterCommand ??
                  (_manageParameterCommand = new RelayCommand(ManageParameter, CanManageParameter));
            }
        }

        #endregion // MapComponent

        #region CopyToAll

        public RelayCommand CopyResponsibleDepartmentCommand
        {
            get
            {
                return _copyResponsibleDepartmentCommand ??
                  (_copyResponsibleDepartmentCommand = new RelayCommand(CopyResponsibleDepartment, CanCopyResponsibleDepartment));
            }
        }

        public RelayCommand CopyResponsibilityCommand
        {
            get
            {
                return _copyResponsibilityCommand ??
                  (_copyResponsibilityCommand = new RelayCommand(CopyResponsibility, CanCopyResponsibility));
            }
        }

        public RelayCommand CopyLastCompletedDateCommand
        {
            get
            {
                return _copyLastCompletedDateCommand ??
                  (_copyLastCompletedDateCommand = new RelayCommand(CopyLastCompletedDate, CanCopyLastCompletedDate));
            }
        }

        public RelayCommand CopyParametersCommand
        {
            get
            {
                return _copyParametersCommand ??
                  (_copyParametersCommand = new RelayCommand(CopyParameters, CanCopyParameters));
            }
        }

        #endregion // CopyToAll

        #endregion // Properties

        #region Constructors

        public MappedComponentListViewModel(INavigationContext navigationContext, string vesselId, string vesselName,
            MaintenanceJobViewModel sharedObject)
            : base(navigationContext)
        {
            // Both registrations use ID as the token, so only messages sent with this instance's
            // ID arrive here; the map and manage-parameter dialogs receive ID as their ParentId.
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            Messenger.Default.Register<List<RoundsJobParameterViewModel>>(this, ID, AddJobParameters);
            _vesselId = vesselId;
            _vesselName = vesselName;
            SharedObject = sharedObject;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context, registers no messages and
        /// sets no vessel or job.
        /// </summary>
        public MappedComponentListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Single context-menu entry bound to UnmapComponentCommand, so whether it is enabled
        /// follows CanRemoveMapping.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var Items = new List<MenuItem>() {
            new MenuItem{ Command = UnmapComponentCommand, Icon = new ResourceIcon("UnMapGeometry"), Label="Unmap Component" }
            };

            return Items;
        }

        /// <summary>
        /// Each getter builds its command if needed, so every check finds a command and every
        /// CanExecute is re-queried.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (UnmapComponentCommand != null)
            {
                UnmapComponentCommand.RaiseCanExecuteChanged();
            }

            if (MapComponentCommand != null)
            {
                MapComponentCommand.RaiseCanExecuteChanged();
            }

            if (ManageParameterCommand != null)
            {
                ManageParameterCommand.RaiseCanExecuteChanged();
            }

            if (CopyResponsibleDepartmentCommand != null)
            {
                CopyResponsibleDepartmentCommand.RaiseCanExecuteChanged();
            }

            if (CopyResponsibilityCommand != null)
            {
                CopyResponsibilityCommand.RaiseCanExecuteChanged();
            }

            if (CopyLastCompletedDateCommand != null)
            {
                CopyLastCompletedDateCommand.RaiseCanExecuteChanged();
            }

            if (CopyParametersCommand != null)
            {
                CopyParametersCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Rows are added before the parameter fetch because SetColumnList only pushes columns into
        /// rows that already exist.
        /// </summary>
        protected async override Task Refresh(CancellationToken token)
        {
            AddScheduleTasksToCollection();

            try
            {
                // Parameters are fetched only for a saved job (non-blank PjbId) on a known vessel;
                // otherwise _parameters keeps its earlier value.
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    var request = new GetRoundJobParameterRequest { VesselId = _vesselId, JobId = SharedObject.PjbId };
                    _parameters = await VMService.DataService.VesselServiceCoreAPI.GetRoundJobParameter(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy indicator is removed whether the call succeeds, is cancelled or throws;
                // cancellation is swallowed, while other exceptions propagate after this runs.
                RemoveIsBusy();
            }

            // With no parameters the existing columns are left as they are, and the calendar flag
            // is still recomputed.
            if (_parameters != null && _parameters.Any())
            {
                SetColumnList(_parameters);
            }

            CheckIsAllComponentsCalendarBased();
        }

        /// <summary>
        /// Central change path used by rows, columns and the message handlers: command states are
        /// refreshed first, then the optional OnValueChanged callback runs.
        /// </summary>
        private void RaiseValueChanged()
        {
            RaiseCommandChanges();

            if (OnValueChanged != null)
            {
                OnValueChanged();
            }
        }

        #region Dynamic Columns

        /// <summary>
        /// Builds a fresh column collection from the parameters, replaces ColumnList and gives
        /// every row the new columns; an empty or null list changes nothing.
        /// </summary>
        private void SetColumnList(List<RoundsJobParameter> parameters)
        {
            if (parameters != null && parameters.Any())
            {
                var columns = new SpecialisedObservableCollection<ParameterGenericColumn>(NavigationContext);

                // Subscribed before the loop, so every Add raises RaiseValueChanged; three
                // parameters give three calls while the columns are built.
                columns.CollectionChanged += ColumnList_CollectionChanged;

                parameters.ForEach(parameter =>
                {
                    // Deleted parameters still get a column but with IsColumnVisible false, so
                    // their values keep their position in the column set.
                    var newColumn = new ParameterGenericColumn(NavigationContext)
                    {
                        Identifier = parameter.RstId,
                        RjpId = parameter.RjpId,
                        IsColumnVisible = !parameter.IsDeleted,
                        SequenceNumber = parameter.SequenceNumber,
                        Header = parameter.ParameterName,
                        HeaderGroupName = "ParameterDetails",
                        HeaderGroupText = "PARAMETER DETAILS",
                        HeaderGroupTemplate = "ParametersGroupHeaderTemplate",
                        JobId = parameter.PjbId,
                        ComponentId = parameter.PtrId,
                        MinWidth = 200,
                        MaxWidth = 250,
                        ContentTemplate = "GenericParameterCellTemplate",
                        OnParameterValueChanged = RaiseValueChanged,
                        IsReadOnly = parameter.IsReadOnly,
                        DataTypeId = parameter.MlaIdDataType
                    };

                    if (!parameter.IsReadOnly) { newColumn.CellStyle = "GridViewCellReadOnlyStyle"; }

                    // The parameter data type key picks the alignment: Text columns align left and
                    // Numeric columns align right, and the edit template is set only for columns
                    // flagged IsReadOnly; any other type keeps the defaults.
                    if (!string.IsNullOrWhiteSpace(parameter.MlaIdDataType))
                    {
                        if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Text))
                        {
                            if (parameter.IsReadOnly) { newColumn.ContentEditTemplate = "GenericParameterTextCellTemplate"; }
                            newColumn.TextAlignment = TextAlignment.Left;
                        }
                        else if (parameter.MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Numeric))
                        {
                            if (parameter.IsReadOnly) { newColumn.ContentEditTemplate = "GenericParameterNumericCellTemplate"; }
                            newColumn.TextAlignment = TextAlignment.Right;
                        }
                    }

                    // Column property changes, including value edits, are also routed to
                    // RaiseValueChanged.
                    newColumn.PropertyChanged += NewColumn_PropertyChanged;

                    columns.Add(newColumn);
                });

                //Cleanup existing ColumnList.
                if (ColumnList != null)
                {
                    // The old collection is cleaned up before being replaced so it no longer holds
                    // its columns.
                    ColumnList.Cleanup();
                    ColumnList = null;
                }

                ColumnList = columns;

                //Set Columns.
                if (Items != null && Items.Any() && ColumnList != null)
                {
                    // Each row receives a separate list, but the column objects themselves are the
                    // ones held in ColumnList.
                    Items.ToList().ForEach(scheduleTask => scheduleTask.SetColumns(ColumnList.ToList()));
                }
            }
        }

        private void NewColumn_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseValueChanged();
        }

        private void ColumnList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseValueChanged();
        }

        #endregion // Dynamic Columns

        #region GridItems 

        /// <summary>
        /// Wraps each schedule task of a saved job in a row view model; it adds to the existing
        /// items without clearing them, and does nothing if the job has no PjbId or no tasks.
        /// </summary>
        private void AddScheduleTasksToCollection()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) &&
                SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null &&
                SharedObject.Entity.ScheduleTask.Any())
            {
                // The fourth row argument is true only when the job's request status equals the
                // Open key; the approver flag comes from RequiredHODApproval through
                // Convert.ToBoolean.
                AddRange(SharedObject.Entity.ScheduleTask.Select(x =>
                    new ScheduleTaskViewModel(x, NavigationContext, SharedObject.CbtId, x.MlaIndicationTypeId,
                    SharedObject.RequestStatus == EnumsHelper.GetKeyValue(PMSRequestStatus.Open), null)
                    {
                        ValuesChanged = RaiseValueChanged,
                        IsApproverRequired = Convert.ToBoolean(SharedObject.RequiredHODApproval),
                        VesselId = _vesselId,
                        VesselName = _vesselName
                    }));

                // The first row is selected only when nothing is selected yet, so a selection made
                // earlier survives the load.
                if (SelectedItem == null) { SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault() : null; }
            }
        }

        #region Map Component

        private bool CanNavigateMapComponent()
        {
            return !_isInViewMode;
        }

        /// <summary>
        /// Opens the map-component dialog. ComponentIdListKey passes the ids already in the grid,
        /// and ParentId carries ID so that the picked components come back to AddComponents.
        /// </summary>
        private void NavigateMapComponent()
        {
            // Of the interval-kind flags only IsCalendarKey is true; running hours, revolutions,
            // events and standing work order are all passed as false.
            var Parameters = new Dictionary<string, object>() {
            { "VesselId", _vesselId},
            { "VesselName", _vesselName},
            { "ParentId", ID },
            { "ComponentIdListKey" , GetMappedComponentIds() },
            { "IsCalendarKey" , true },
            { "IsRunningHoursKey" , false },
            { "IsRevolutionsKey" , false },
            { "IsEventsKey" ,false },
            { "IsStandingWO", false },
            { "VlkIdModule", EnumsHelper.GetKeyValue(VesselModules.Planning) },
            { "IsJobDetailsKey", true }
            };

            VMService.ModuleNavigationService
             .PlannedMaintenance
             .NavigateMapComponentDialog(NavigationContext, Parameters);
        }

        /// <summary>
        /// Collects the PtrId of every row, including rows flagged IsDeleted, because those are
        /// still in Items.
        /// </summary>
        private List<string> GetMappedComponentIds()
        {
            var scheduleTaskIds = new List<string>();

            if (Items != null)
            {
                scheduleTaskIds.AddRange(Items.Select(item => item.PtrId).ToList());
            }

            return scheduleTaskIds;
        }

        #endregion // Map Component

        #region RemoveMapping

        private bool CanRemoveMapping()
        {
            return !_isInViewMode && SelectedItems != null && SelectedItems.Any();
        }

        /// <summary>
        /// Removal only happens after the user confirms; the dialog calls RemoveSelectedComponent
        /// with the answer.
        /// </summary>
        private void RemoveMapping()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                VMService.DialogService.Confirm("Are you sure you want to unmap selected component?", RemoveSelectedComponent);
            }
        }

        /// <summary>
        /// A null or false answer leaves the grid untouched.
        /// </summary>
        private void RemoveSelectedComponent(bool? shouldRemoveComponent)
        {
            if (shouldRemoveComponent == true)
            {
                if (Items != null && Items.Any())
                {
                    // SelectedItems is copied first because Remove changes the collection during
                    // the loop.
                    SelectedItems.ToList().ForEach(x =>
                    {
                        // Rows with no PstId are removed outright; rows with a PstId stay in Items
                        // with IsDeleted set, and later checks skip them.
                        if (string.IsNullOrWhiteSpace(x.PstId))
                        {
                            this.Remove(x);
                        }
                        else
                        {
                            x.IsDeleted = true;
                        }
                    });
                }

                // Selection moves to the first row that is not deleted, or is cleared when none is
                // left.
                if (Items != null && Items.Any(x => !x.IsDeleted))
                {
                    SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted);
                }
                else
                {
                    SelectedItem = null;
                }

                // Marks the grid dirty, refreshes listeners and then updates the job's mapped flag
                // and the dependent tabs.
                AddIsDirty();
                RaiseValueChanged(); 
                CheckDetailsTabValues();
            }
        }

        #endregion // RemoveMapping

        #region Manage Parameter

        /// <summary>
        /// Opens the manage-parameters dialog with the current parameters and view mode; JobId is
        /// null when there is no shared job, and ParentId routes the result to AddJobParameters.
        /// </summary>
        private void ManageParameter()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                JobId = SharedObject == null ? null : SharedObject.PjbId,
                Parameters = _parameters,
                IsInViewMode = IsInViewMode
            };

            VMService.ModuleNavigationService
                .PlannedMaintenance
                .NavigateToManageParameters(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Parameters can be managed only when at least one row exists and the grid is editable.
        /// </summary>
        private bool CanManageParameter()
        {
            return !_isInViewMode && Items != null && Items.Any();
        }

        #endregion // Manage Parameter

        #region AddComponents

        /// <summary>
        /// Handles components returned by the map dialog. It adds a row for each one, recomputes
        /// the mapped and all-calendar flags on the job, selects the first new row and tells the
        /// component tab to refresh.
        /// </summary>
        private void AddComponents(List<SearchJobMapComponentResponseViewModel> newComponents)
        {
            newComponents.ForEach(component => AddNewComponent(component));
            SharedObject.IsComponentMapped = Items != null && Items.Any(component => !component.IsDeleted);
            CheckIsAllComponentsCalendarBased();
            // New rows have a null PstId, so this selects the first row added in this or any
            // earlier unsaved batch.
            SelectedItem = Items.FirstOrDefault(component => component.PstId == null && !component.IsDeleted);
            Messenger.Default.Send(true, "RefreshComponentTabViewToken");
            RaiseValueChanged();
            CheckDetailsTabValues();
        }

        /// <summary>
        /// Builds one unsaved row from a picked component, copies in the job's intervals and
        /// current columns, and marks it dirty before adding it.
        /// </summary>
        private void AddNewComponent(SearchJobMapComponentResponseViewModel component)
        {
            var newScheduleTask = GetNewScheduleTask(component);

            // Only the job intervals that are not deleted are copied; when there are none,
            // TaskIntervalValues keeps whatever GetNewScheduleTask left.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue != null &&
                SharedObject.Entity.JobIntervalValue.Any(x => !x.IsDeleted))
            {
                newScheduleTask.TaskIntervalValues = new List<TaskIntervalValue>();
                SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted)
                    .ToList().ForEach(interval => newScheduleTask.TaskIntervalValues.Add(TransformToTaskIntervalValue(interval)));
            }

            // New rows take the job's indication type and pass false where loaded rows pass
            // whether the request status is Open.
            var newItem = new ScheduleTaskViewModel(newScheduleTask, NavigationContext,
                SharedObject.CbtId, SharedObject.IndicationtypeId, false, null)
            {
                ValuesChanged = RaiseValueChanged,
                IsApproverRequired = Convert.ToBoolean(SharedObject.RequiredHODApproval),
                VesselId = _vesselId,
                VesselName = _vesselName
            };

            // Without this, a row added after the columns were built would show no parameter
            // cells.
            if (ColumnList != null && ColumnList.Any())
            {
                newItem.SetColumns(ColumnList.ToList());
            }

            // UpdateIntervalValuesEnability runs after columns and intervals are set; AddIsDirty
            // flags the row before it joins the collection.
            newItem.UpdateIntervalValuesEnability();
            newItem.AddIsDirty();
            Add(newItem);
        }

        /// <summary>
        /// Maps a job interval onto a task interval; ToIntervalValue becomes IntervalToValue, and
        /// the copy is always marked as not deleted.
        /// </summary>
        private TaskIntervalValue TransformToTaskIntervalValue(JobIntervalValue interval)
        {
            return new TaskIntervalValue
            {
                PjiId = interval.PjiId,
                IntervalToValue = interval.ToIntervalValue,
                IntervalValue = interval.IntervalValue,
                EventDescription = interval.EventDescription,
                IsDeleted = false,
                IsCalenderBased = interval.IsCalendarBased,
                IntervalType = GetIntervalType(interval)
            };
        }

        /// <summary>
        /// Turns the interval's PjiId key into the description of the matching JobIntervalType;
        /// only running hours, revolutions, events, day and week are mapped, and any other key
        /// returns null.
        /// </summary>
        private string GetIntervalType(JobIntervalValue interval)
        {
            if (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return EnumsHelper.GetDescription(JobIntervalType.RunningHours);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                return EnumsHelper.GetDescription(JobIntervalType.Revolutions);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Events))
            {
                return EnumsHelper.GetDescription(JobIntervalType.Events);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Day))
            {
                return EnumsHelper.GetDescription(JobIntervalType.Day);
            }
            else if (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Week))
            {
                return EnumsHelper.GetDescription(JobIntervalType.Week);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Enabled only when the selected row has a department to copy.
        /// </summary>
        private bool CanCopyResponsibleDepartment()
        {
            return !_isInViewMode && SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ResponsibleDepartmentId);
        }

        /// <summary>
        /// Gives every row the selected row's department. A row whose department differs has its
        /// responsibility cleared first, so it never keeps a responsibility from another
        /// department; rows already in that department keep theirs.
        /// </summary>
        private void CopyResponsibleDepartment()
        {
            if (SelectedItem != null)
            {
                Items.ToList().ForEach(x =>
                {
                    if (x.ResponsibleDepartmentId != SelectedItem.ResponsibleDepartmentId)
                    {
                        x.SelectedResponsibility = null;
                    }

                    x.ResponsibleDepartmentId = SelectedItem.ResponsibleDepartmentId;
                });
            }
        }

        /// <summary>
        /// Enabled only when the selected row has a responsibility chosen.
        /// </summary>
        private bool CanCopyResponsibility()
        {
            return !_isInViewMode && SelectedItem != null && SelectedItem.SelectedResponsibility != null;
        }

        /// <summary>
        /// Copies the selected responsibility only to rows in the same department as the selected
        /// row; rows in other departments are left unchanged.
        /// </summary>
        private void CopyResponsibility()
        {
            if (SelectedItem != null)
            {
                Items.ToList().ForEach(x =>
                {
                    if (x.ResponsibleDepartmentId == SelectedItem.ResponsibleDepartmentId)
                    {
                        x.SelectedResponsibility = SelectedItem.SelectedResponsibility;
                    }
                });
            }
        }

        /// <summary>
        /// Enabled only when the selected row has a last completed date.
        /// </summary>
        private bool CanCopyLastCompletedDate()
        {
            return !_isInViewMode && SelectedItem != null && SelectedItem.LastCompletedDate.HasValue;
        }

        /// <summary>
        /// Rows whose IsCompletedOnce is set keep their own date; every other row, including the
        /// selected one, gets the selected row's date.
        /// </summary>
        private void CopyLastCompletedDate()
        {
            if (SelectedItem != null)
            {
                Items.ToList().ForEach(x =>
                {
                    if (!x.IsCompletedOnce)
                    {
                        x.LastCompletedDate = SelectedItem.LastCompletedDate;
                    }
                });
            }
        }

        /// <summary>
        /// Enabled only when the selected row has at least one column flagged IsReadOnly that holds
        /// a value.
        /// </summary>
        private bool CanCopyParameters()
        {
            return !_isInViewMode && SelectedItem != null && SelectedItem.Columns != null
               && SelectedItem.Columns.Any(x => x.IsReadOnly && x.ParameterValue != null);
        }

        /// <summary>
        /// Copies parameter values from the selected row to the other rows, matching columns
        /// between rows and skipping any row with the same PtrId as the selected one.
        /// </summary>
        private void CopyParameters()
        {
            if (SelectedItem != null)
            {
                Items.ToList().ForEach(x =>
                {
                    if (x.PtrId == SelectedItem.PtrId)
                    {
                        return;
                    }
                    else if (x.Columns != null && x.Columns.Any())
                    {
                        x.Columns.ToList().ForEach(column =>
                        {
                            if (column.IsReadOnly)
                            {
                                // && binds tighter than ||, so a column matches either on an equal
                                // non-blank RjpId or on equal SequenceNumber and Header together;
                                // a new column with blank RjpId, sequence 2 and header Pressure
                                // matches the source column with sequence 2 and header Pressure.
                                var selectedColumn = SelectedItem.Columns.FirstOrDefault(y => !string.IsNullOrWhiteSpace(y.RjpId) && y.RjpId == column.RjpId ||
                                    y.SequenceNumber == column.SequenceNumber && y.Header == column.Header);

                                // Columns with no match in the selected row keep their current
                                // value.
                                if (selectedColumn != null)
                                {
                                    column.ParameterValue = selectedColumn.ParameterValue;
                                }
                            }                        
                        });
                    }
                });
            }
        }

        /// <summary>
        /// True when no row that is not deleted has an interval type other than Calendar, so an
        /// empty grid counts as all-calendar; it is false only when Items is null.
        /// </summary>
        private void CheckIsAllComponentsCalendarBased()
        {
            if (SharedObject != null)
            {
                SharedObject.IsAllComponentsCalendarBased = Items != null && !Items.Any(item => !item.IsDeleted &&
                        item.JobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar));
            }
        }

        /// <summary>
        /// Recomputes IsComponentMapped and notifies the other tabs. When nothing is mapped,
        /// CheckIntervalTypes is sent with true and the component tab is told to clear; otherwise
        /// CheckIntervalTypes is sent with false.
        /// </summary>
        private void CheckDetailsTabValues()
        {
            SharedObject.IsComponentMapped = Items != null && Items.Any(component => !component.IsDeleted);

            if (!SharedObject.IsComponentMapped)
            {
                Messenger.Default.Send(true, "CheckIntervalTypes");
                Messenger.Default.Send(true, "ClearComponentTabViewToken");
            }
            else
            {
                 Messenger.Default.Send(false, "CheckIntervalTypes");
            }
        }

        /// <summary>
        /// Component details come from the search result, while interval type, schedule, schedule
        /// basis and criticality come from the shared job; the counter flags go through
        /// Convert.ToBoolean.
        /// </summary>
        private ScheduleTask GetNewScheduleTask(SearchJobMapComponentResponseViewModel newComponent)
        {
            return new ScheduleTask
            {
                ClassCode = newComponent.ClassId,
                ComponentType = newComponent.ComponentType,
                Maker = newComponent.Maker,
                ComponentName = newComponent.ComponentName,
                Position = newComponent.Position,
                PtrId = newComponent.ComponentId,
                PgrId = newComponent.SystemAreaId,
                IsEventCounter = Convert.ToBoolean(newComponent.EventCounter),
                IsRevolutionCounter = Convert.ToBoolean(newComponent.RevolutionCounter),
                IsRunningHoursCounter = Convert.ToBoolean(newComponent.RunningHourCounter),
                ResponsibleDepartmentId = newComponent.DepartmentId,
                JobIntervalTypeId = SharedObject.JobIntervalTypeId,
                JobScheduleId = SharedObject.JobScheduleId,
                ScheduleBasedOnId = SharedObject.ScheduleBasedOnId,
                IsCritical = SharedObject.Criticality,
            };
        }

        #endregion //AddComponents

        #region AddJobParameters

        /// <summary>
        /// Handles the parameter list returned by the manage dialog. It replaces _parameters and
        /// the job entity's Parameters, and rebuilds the columns.
        /// </summary>
        private void AddJobParameters(List<RoundsJobParameterViewModel> parameters)
        {
            _parameters = parameters.Select(x => x.Entity).ToList();

            if (SharedObject != null && SharedObject.Entity != null)
            {
                // The old entity list is cleared before being replaced.
                if (SharedObject.Entity.Parameters != null && SharedObject.Entity.Parameters.Any())
                {
                    SharedObject.Entity.Parameters.Clear();
                    SharedObject.Entity.Parameters = null;
                }

                // The entity always ends with a fresh list, which stays empty when no parameters
                // were returned.
                SharedObject.Entity.Parameters = new List<RoundsJobParameter>();

                // With an empty list the existing columns are kept, so rows still show the
                // previous parameter columns.
                if (parameters != null && parameters.Any())
                {
                    SetColumnList(parameters.Select(x => x.Entity).ToList());
                    SharedObject.Entity.Parameters.AddRange(parameters.Select(y => y.Entity));
                }
            }

            if (Items != null && Items.Any())
            {
                // Every row is marked dirty because its parameter set changed, even if its values
                // did not.
                Items.ToList().ForEach(x => x.AddIsDirty());
            }

            RaiseValueChanged();
        }

        #endregion AddJobParameters

        #endregion // GridItems 

        #endregion // Methods

        #region Cleanup

        /// <summary>
        /// Releases the parameters, cleans up the shared job and the columns, and drops the cached
        /// commands before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameters != null)
            {
                _parameters.Clear();
                _parameters = null;
            }

            if (_sharedObject != null)
            {
                // The shared job is cleaned up here as well, so other holders of the same instance
                // see it cleaned.
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_columnList != null)
            {
                ColumnList.Cleanup();
                ColumnList = null;
            }

            // Clearing the backing fields means any later access to a command property builds a
            // new command.
            _mapComponentCommand = null;
            _unmapComponentCommand = null;
            _manageParameterCommand = null;
            _copyResponsibleDepartmentCommand = null;
            _copyResponsibilityCommand = null;
            _copyLastCompletedDateCommand = null;
            _copyParametersCommand = null;

            base.Cleanup();
        }

        #endregion // Cleanup
    }
}

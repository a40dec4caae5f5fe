/*
 * Backs a dialog that lists invoice schedules and lets the user add, view, edit or delete one in
 * an expandable panel. Refresh loads the schedule list and both attribute tables in parallel, then
 * builds the context menu that the security key allows. Add and Edit create a fresh
 * ScheduleTimingWrapperViewModel in EditedSchedule and two AttributeManager instances. One manager
 * packs the chosen weekday and week ordinal into Interval; the other holds the status flags stored
 * in Attribute. Choosing a schedule type switches which pickers are visible and writes the type's
 * key value into Frequency. Save and delete both go through SaveOrDeleteSchedule, where a delete
 * is a save with the Deleted flag set, and afterwards both reload the list and close the panel via
 * Cancel (Save only when no errors come back).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageSchedules
{
    public class ManageSchedulesDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// True while the add/edit panel is open; AddSchedule and EditSchedule set it and
        /// CloseExpander resets it.
        /// </summary>
        private bool _isExpandable;
        /// <summary>
        /// Options for the schedule-type picker: every ScheduleType value, filled in the
        /// constructor.
        /// </summary>
        private List<ScheduleType> _scheduletype;
        private ScheduleType? _selectedScheduleType;
        /// <summary>
        /// Weekday choices here and week ordinals below; EditSchedule intersects the decoded
        /// Interval values with these two lists to restore the pickers.
        /// </summary>
        private List<Intervals> _scheduleDay;
        private Intervals? _selectedScheduleDay;
        private List<Intervals> _scheduleWeekCount;
        private Intervals? _selectedScheduleWeekCount;
        /// <summary>
        /// Visibility flags for the date-of-month, weekday and week-ordinal pickers, set only by
        /// the SelectedScheduleType setter.
        /// </summary>
        private bool _isScheduleDateVisible;
        private bool _isWeekDayVisible;
        private bool _isWeekDayCountVisible;

        /// <summary>
        /// Rows shown in the list; GetSchedule replaces the whole collection after each load, save
        /// or delete.
        /// </summary>
        private SpecialisedObservableCollection<ScheduleTimingWrapperViewModel> _scheduleCollection;

        /// <summary>
        /// _selectedSchedule is the list row, while _editedSchedule wraps a new ScheduleTimingMain
        /// filled from that row, so panel edits go to the copy rather than to the row.
        /// </summary>
        private ScheduleTimingWrapperViewModel _selectedSchedule;
        private ScheduleTimingWrapperViewModel _editedSchedule;

        /// <summary>
        /// Set false by EditSchedule when the schedule carries the System or SystemNoEdit flag;
        /// AddSchedule sets it true.
        /// </summary>
        private bool _isEditDeleteEnabled;

        /// <summary>
        /// _attributes maps each Intervals value to its bit and is built locally in
        /// InitialiseAttributes; _scheduleAttribute is the flag table for schedule attributes
        /// fetched from the data service.
        /// </summary>
        private List<TableAttribute> _attributes;
        private List<TableAttribute> _scheduleAttribute;

        /// <summary>
        /// _intervalAttributeManager combines the chosen weekday and week-ordinal bits into
        /// EditedSchedule.Interval, and _scheduleAttributeManager holds the status flags written to
        /// Attribute. Both are rebuilt on add and edit, and the schedule manager also on delete.
        /// The picker setters need the interval manager to exist whenever a previous selection is
        /// non-null.
        /// </summary>
        private AttributeManager<Intervals> _intervalAttributeManager;
        private AttributeManager<InvoiceSchdeuleTimingAttribute> _scheduleAttributeManager;

        private string _addEditTitle;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Read from the same security key that gates the Edit/Delete menu entries; it selects the
        /// panel title between Edit and View.
        /// </summary>
        private bool _canEdit;

        #endregion

        #region Properties

        public bool IsExpandable
        {
            get { return _isExpandable; }
            set { Set(() => IsExpandable, ref _isExpandable, value); }
        }

        public List<ScheduleType> ScheduleType
        {
            get { return _scheduletype; }
            set { Set(() => ScheduleType, ref _scheduletype, value); }
        }

        public ScheduleType? SelectedScheduleType
        {
            get { return _selectedScheduleType; }
            set
            {
                // Each recognised type sets the three visibility flags and clears both the day and
                // ordinal selections, so a weekday chosen for the previous type is not left
                // behind. OnDayOfMonth shows the weekday and ordinal pickers, OnDayOfWeek only the
                // weekday, and OnDateOfMonth only the date. A non-null value outside these six
                // leaves the flags and selections as they were.
                if (value != null && (value == Data.Enumerations.ScheduleType.OneTime
                                      || value == Data.Enumerations.ScheduleType.Quarterly
                                      || value == Data.Enumerations.ScheduleType.EveryDay))
                {
                    IsScheduleDateVisible = false;
                    IsWeekDayCountVisible = false;
                    IsWeekDayVisible = false;

                    SelectedScheduleDay = null;
                    SelectedScheduleWeekCount = null;
                }
                else if (value != null && (value == Data.Enumerations.ScheduleType.OnDayOfWeek))
                {
                    IsScheduleDateVisible = false;
                    IsWeekDayCountVisible = false;
                    IsWeekDayVisible = true;

                    SelectedScheduleDay = null;
                    SelectedScheduleWeekCount = null;
                }
                else if (value != null && (value == Data.Enumerations.ScheduleType.OnDateOfMonth))
                {
                    IsScheduleDateVisible = true;
                    IsWeekDayCountVisible = false;
                    IsWeekDayVisible = false;

                    SelectedScheduleDay = null;
                    SelectedScheduleWeekCount = null;
                }
                else if (value != null && (value == Data.Enumerations.ScheduleType.OnDayOfMonth))
                {
                    IsScheduleDateVisible = false;
                    IsWeekDayCountVisible = true;
                    IsWeekDayVisible = true;

                    SelectedScheduleDay = null;
                    SelectedScheduleWeekCount = null;
                }
                else if (value == null)
                {
                    IsScheduleDateVisible = false;
                    IsWeekDayCountVisible = false;
                    IsWeekDayVisible = false;
                    SelectedScheduleDay = null;
                    SelectedScheduleWeekCount = null;
                }
                if (SelectedScheduleType != Data.Enumerations.ScheduleType.OnDateOfMonth && EditedSchedule?.DateOfMonthWrapper != null)
                    EditedSchedule.DateOfMonthWrapper = null;

                Set(() => SelectedScheduleType, ref _selectedScheduleType, value);
                // Written after the Set so it follows the new value: the type's key value parsed
                // as an int, or 0 when the type is cleared.
                if (EditedSchedule != null)
                    EditedSchedule.Frequency = SelectedScheduleType == null ? 0 : Convert.ToInt32(SelectedScheduleType.Value.GetKeyValue());
            }
        }

        public List<Intervals> ScheduleDay
        {
            get { return _scheduleDay; }
            set { Set(() => ScheduleDay, ref _scheduleDay, value); }
        }

        public Intervals? SelectedScheduleDay
        {
            get { return _selectedScheduleDay; }
            set
            {
                // The old day's bit is taken out of the combined interval before the new one is
                // added. Switching from Monday to Friday therefore leaves Friday's bit plus any
                // ordinal bit.
                if (_selectedScheduleDay != null)
                {
                    _intervalAttributeManager.RemoveAttribute(_selectedScheduleDay.Value);
                }

                if (Set(() => SelectedScheduleDay, ref _selectedScheduleDay, value))
                {
                    if (value != null)
                    {
                        // The manager's combined value now holds this weekday together with any
                        // selected ordinal, and that combined value is what the schedule stores as
                        // Interval.
                        _intervalAttributeManager.AddAttribute(value.Value);

                        if (EditedSchedule != null)
                        {
                            EditedSchedule.Interval = (int) _intervalAttributeManager.CurrentAttributeValue;
                        }
                    }
                }
            }
        }

        public List<Intervals> ScheduleWeekCount
        {
            get { return _scheduleWeekCount; }
            set { Set(() => ScheduleWeekCount, ref _scheduleWeekCount, value); }
        }

        /// <summary>
        /// Works like SelectedScheduleDay on the same interval manager, so the ordinal bit and the
        /// weekday bit end up together in one Interval value.
        /// </summary>
        public Intervals? SelectedScheduleWeekCount
        {
            get { return _selectedScheduleWeekCount; }
            set
            {
                if (_selectedScheduleWeekCount != null)
                {
                    _intervalAttributeManager.RemoveAttribute(_selectedScheduleWeekCount.Value);
                }

                if (Set(() => SelectedScheduleWeekCount, ref _selectedScheduleWeekCount, value))
                {
                    if (value != null)
                    {
                        _intervalAttributeManager.AddAttribute(value.Value);

                        if (EditedSchedule != null)
                        {
                            EditedSchedule.Interval = (int) _intervalAttributeManager.CurrentAttributeValue;
                        }
                    }
                }
            }
        }

        public bool IsScheduleDateVisible
        {
            get { return _isScheduleDateVisible; }
            set { Set(() => IsScheduleDateVisible, ref _isScheduleDateVisible, value); }
        }

        public bool IsWeekDayVisible
        {
            get { return _isWeekDayVisible; }
            set { Set(() => IsWeekDayVisible, ref _isWeekDayVisible, value); }
        }

        public bool IsWeekDayCountVisible
        {
            get { return _isWeekDayCountVisible; }
            set { Set(() => IsWeekDayCountVisible, ref _isWeekDayCountVisible, value); }
        }

        public SpecialisedObservableCollection<ScheduleTimingWrapperViewModel> ScheduleCollection
        {
            get { return _scheduleCollection; }
            set { Set(() => ScheduleCollection, ref _scheduleCollection, value); }
        }

        public ScheduleTimingWrapperViewModel SelectedSchedule
        {
            get { return _selectedSchedule; }
            set
            {
                // Only a real change re-evaluates the commands, which is how Edit and Delete
                // become enabled once a row is picked.
                if (Set(() => SelectedSchedule, ref _selectedSchedule, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public ScheduleTimingWrapperViewModel EditedSchedule
        {
            get { return _editedSchedule; }
            set { Set(() => EditedSchedule, ref _editedSchedule, value); }
        }

        public bool IsEditDeleteEnabled
        {
            get { return _isEditDeleteEnabled; }
            set { Set(() => IsEditDeleteEnabled, ref _isEditDeleteEnabled, value); }
        }

        public string AddEditTitle
        {
            get { return _addEditTitle; }
            set { Set(() => AddEditTitle, ref _addEditTitle, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { Set(() => CanEdit, ref _canEdit, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _addCommand;
        /// <summary>
        /// Commands are created on first access; RaiseCommandChanges and Cleanup use the backing
        /// fields so they never force creation.
        /// </summary>
        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddSchedule, CanAddSchedule)); }
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditSchedule, CanEditSchedule)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        #endregion

        #region Constructor

        public ManageSchedulesDialogViewModel() : base("Manage Schedules", "Manage Schedules", new ResourceIcon("ScheduleGeometry"))
        {
            // At design time the view gets sample rows and a prefilled OnDateOfMonth panel instead
            // of service calls.
            if (IsInDesignMode)
            {
                ScheduleCollection = Model.Randomizer.GetSchedules();
                IsExpandable = true;
                IsEditDeleteEnabled = true;
                // The null last argument gives this sample wrapper no command-refresh callback,
                // unlike the wrappers built at run time.
                EditedSchedule = new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext, null) { DateOfMonthWrapper = 5, Description = "Designe Time Scheduling" };
                ScheduleType = EnumsHelper.GetValues<ScheduleType>().ToList();
                SelectedScheduleType = Data.Enumerations.ScheduleType.OnDateOfMonth;
            }
            else
            {
                // ScheduleDay and ScheduleWeekCount are fixed subsets of Intervals; the attribute
                // tables and the schedule list arrive later, in Refresh.
                ScheduleType = EnumsHelper.GetValues<ScheduleType>().ToList();
                ScheduleDay = new List<Intervals>
                {
                    Intervals.Monday,
                    Intervals.Tuesday,
                    Intervals.Wednesday,
                    Intervals.Thursday,
                    Intervals.Friday,
                    Intervals.Saturday,
                    Intervals.Sunday
                };
                ScheduleWeekCount = new List<Intervals>
                {
                    Intervals.First,
                    Intervals.Second,
                    Intervals.Third,
                    Intervals.Fourth,
                    Intervals.Last,
                };
                IsExpandable = false;
            }
        }

        #endregion

        #region Methods

        private async Task InitialiseAttributes(CancellationToken cancelToken)
        {
            // Builds a bit table for every Intervals value from its description and its key value
            // parsed as a long; a key value that is not numeric makes long.Parse throw here.
            var enumValues = Enum.GetValues(typeof(Intervals));
            _attributes = new List<TableAttribute>();

            foreach (var enumValue in enumValues)
            {
                _attributes.Add(new TableAttribute
                {
                    AttributeName = EnumsHelper.GetDescription((Intervals)enumValue),
                    BitValue = long.Parse(((Intervals)enumValue).GetKeyValue())
                });
            }

            try
            {
                // Fetched by table name; on cancellation the previous table is kept, or null on
                // the first load.
                _scheduleAttribute = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("InvScheduleTiming", cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
        }

        /// <summary>
        /// Adding is permitted at any time.
        /// </summary>
        private bool CanAddSchedule()
        {
            return true;
        }

        private void AddSchedule()
        {
            // Clear runs first while the previous managers still exist, because resetting the day
            // and ordinal selections removes their bits through _intervalAttributeManager.
            Clear();
            AddValidationRules();

            if (EditedSchedule != null)
            {
                // The previous wrapper is cleaned up before it is replaced.
                EditedSchedule.Cleanup();
                EditedSchedule = null;
            }

            EditedSchedule = new ScheduleTimingWrapperViewModel(new ScheduleTimingMain(), NavigationContext, RaiseCommandChanges);
            // Fresh managers start the new schedule with no interval bits and with the Normal
            // status flag, which Save copies into Attribute.
            _intervalAttributeManager = new AttributeManager<Intervals>(_attributes);
            _scheduleAttributeManager = new AttributeManager<InvoiceSchdeuleTimingAttribute>(_scheduleAttribute, InvoiceSchdeuleTimingAttribute.Normal);
            // Deselecting the row re-raises command state, so Edit and Delete turn off while a new
            // schedule is being added.
            SelectedSchedule = null;
            AddEditTitle = "Add Schedule";
            IsExpandable = true;
            IsEditDeleteEnabled = true;
            EditedSchedule.SetStartMarkDirty();
        }

        private bool CanEditSchedule()
        {
            return SelectedSchedule != null;
        }

        private void EditSchedule()
        {
            // The selected row's status flags decide whether it may be changed. A System or
            // SystemNoEdit flag shows an alert and disables editing, but the panel still opens in
            // view mode.
            _scheduleAttributeManager = new AttributeManager<InvoiceSchdeuleTimingAttribute>(_scheduleAttribute, SelectedSchedule.Attribute);

            if (_scheduleAttributeManager.AttributeExists(InvoiceSchdeuleTimingAttribute.System) || _scheduleAttributeManager.AttributeExists(InvoiceSchdeuleTimingAttribute.SystemNoEdit))
            {
                VMService.DialogService.Alert("This schedule is a system schedule.\nAs such, you are not allowed to modify it.\nYou can however create new schedule.");
                IsEditDeleteEnabled = false;
            }
            else
            {
                IsEditDeleteEnabled = true;
            }

            // Clear resets the pickers through the previous interval manager; the new manager is
            // created further down from the stored Interval.
            Clear();
            AddValidationRules();

            // CanEdit comes from the security key read in Refresh.
            AddEditTitle = CanEdit? "Edit Schedule" : "View Schedule";
            IsExpandable = true;

            if (EditedSchedule != null)
            {
                EditedSchedule.Cleanup();
                EditedSchedule = null;
            }

            // The panel works on a new entity filled from the row's values, so unsaved changes do
            // not show up in the list.
            EditedSchedule = new ScheduleTimingWrapperViewModel(new ScheduleTimingMain
            {
                Description = SelectedSchedule.Description,
                Frequency = SelectedSchedule.Frequency,
                Interval = SelectedSchedule.Interval,
                InvoiceScheduleId = SelectedSchedule.InvoiceScheduleId,
                QuarterStart = SelectedSchedule.QuarterStart,
                Attribute = SelectedSchedule.Attribute,
            }, NavigationContext, RaiseCommandChanges);

            // Frequency holds a key value, which is turned back into a ScheduleType by finding the
            // enum item with that key and parsing its name. Setting the type also resets the
            // pickers and can null DateOfMonthWrapper, so the date and interval are restored after
            // it.
            SelectedScheduleType = (ScheduleType)Enum.Parse(typeof(ScheduleType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ScheduleType), EditedSchedule.Frequency.ToString()));
            // Must follow the type assignment above, which can clear DateOfMonthWrapper.
            EditedSchedule.DateOfMonthWrapper = SelectedSchedule.DateOfMonth == null ? null as int? : SelectedSchedule.DateOfMonth;
            // Seeds the interval manager with the stored Interval so its bits can be decoded back
            // into picker values.
            _intervalAttributeManager = new AttributeManager<Intervals>(_attributes, EditedSchedule.Interval);

            // With no interval bits stored, the pickers stay empty.
            if (EditedSchedule.Interval > 0)
            {
                var intervalResult = _intervalAttributeManager.GetSelectedAttributeEnums();
                // Intersecting the decoded values with ScheduleDay picks the weekday. For an
                // Interval holding the Tuesday and Last bits, this join yields Tuesday and the
                // next one yields Last.
                SelectedScheduleDay = intervalResult.Join(ScheduleDay, r => r, ae => ae, (r, ae) => r).First();

                // The ordinal is optional because an OnDayOfWeek schedule stores only a weekday.
                var selectedResult = intervalResult
                    .Join(ScheduleWeekCount, r => r, sw => sw, (r, sw) => sw)
                    .ToArray();
                if (selectedResult.Any())
                {
                    SelectedScheduleWeekCount = selectedResult.First();
                }
                else
                {
                    SelectedScheduleWeekCount = null;
                }
            }

            // Re-evaluates the commands now that EditedSchedule and the selections are in place.
            RaiseCommandChanges();
            EditedSchedule.SetStartMarkDirty();
        }

        private bool CanDelete()
        {
            return SelectedSchedule != null;
        }

        private void Delete()
        {
            // Rebuilt from the row's Attribute so DeleteSchedule can change its flags; system
            // schedules stop here with the same alert Edit uses.
            _scheduleAttributeManager = new AttributeManager<InvoiceSchdeuleTimingAttribute>(_scheduleAttribute, SelectedSchedule.Attribute);

            if (_scheduleAttributeManager.AttributeExists(InvoiceSchdeuleTimingAttribute.System) || _scheduleAttributeManager.AttributeExists(InvoiceSchdeuleTimingAttribute.SystemNoEdit))
            {
                VMService.DialogService.Alert("This schedule is a system schedule.\nAs such, you are not allowed to modify it.\nYou can however create new schedule.");
            }
            else
            {
                // The delete only runs when the confirm dialog closes with true; choosing No does
                // nothing.
                var content = new DialogParameters
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = returnValue =>
                    {
                        if (Equals(returnValue, true))
                        {
                            DeleteSchedule();
                        }
                    }
                };
                VMService.DialogService.Confirm(content);
            }
        }

        private async void DeleteSchedule()
        {
            // A delete is a save with Normal replaced by Deleted in the row's status flags, not a
            // separate removal call.
            _scheduleAttributeManager.RemoveAttribute(InvoiceSchdeuleTimingAttribute.Normal);
            _scheduleAttributeManager.AddAttribute(InvoiceSchdeuleTimingAttribute.Deleted);

            // Writes the new flags onto the selected row, whose Entity is then sent through
            // SaveOrDeleteSchedule.
            SelectedSchedule.Attribute = (int)_scheduleAttributeManager.CurrentAttributeValue;
            // Success is reported only for a non-null, empty error list; null means the request
            // was cancelled.
            var errors = await SaveOrDeleteSchedule(SelectedSchedule.Entity);
            if (errors != null && !errors.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Schedule deleted successfully");
            }

            // The list is reloaded whether or not the delete succeeded, then the first row is
            // selected and the panel closed.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await GetSchedule(token);
            SelectedSchedule = ScheduleCollection.FirstOrDefault();
            Cancel();
        }

        /// <summary>
        /// Save is enabled only while the navigation context reports unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async void Save()
        {
            // The non-short-circuit & runs both validations, so errors on the pickers and on the
            // wrapper's fields all show at once.
            if (Validate() & EditedSchedule.Validate())
            {
                // Dates outside 1 to 28 are rejected so every month contains the chosen day: 31
                // fails, 28 passes. A null date makes both lifted comparisons false and passes.
                if (EditedSchedule.DateOfMonthWrapper <= 0 || EditedSchedule.DateOfMonthWrapper > 28)
                {
                    VMService.DialogService.Alert("Please choose any date of the month which is less than 29 as otherwise there would be some months which would not generate an invoice.");
                    return;
                }

                // Only OnDateOfMonth schedules keep a date of month.
                if (SelectedScheduleType != Data.Enumerations.ScheduleType.OnDateOfMonth) { EditedSchedule.DateOfMonth = null; }

                // The manager's flags are stored on the entity: Normal for a new schedule, or the
                // row's own flags for an edited one.
                EditedSchedule.Attribute = (int)_scheduleAttributeManager.CurrentAttributeValue;
                var errors = await SaveOrDeleteSchedule(EditedSchedule.Entity);

                // Service errors are joined into one message, one per line.
                if (errors != null && errors.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Join("\n", errors).Trim());
                }
                else
                {
                    // On success the list is reloaded under a fresh token. The saved schedule is
                    // then found again by Description, and when several rows share a description
                    // the first match wins.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    await GetSchedule(token);

                    if (EditedSchedule.Description != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Schedule saved successfully");
                    }

                    SelectedSchedule = ScheduleCollection.Where(x => x.Description == EditedSchedule.Description).FirstOrDefault();
                    // Dirty state is cleared on this view model, on its navigation context and the
                    // parent context, and on every row, so the Cancel below closes the panel
                    // without the discard prompt.
                    ClearIsDirty();

                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }

                    if (ScheduleCollection != null && ScheduleCollection.Any())
                    {
                        foreach (var item in ScheduleCollection)
                        {
                            item?.ClearIsDirty();
                        }
                    }
                    Cancel();
                }
            }
        }

        /// <summary>
        /// Shared by Save and DeleteSchedule: sends the entity under a new token and returns the
        /// service's error list. An empty list means success and null means the call was cancelled.
        /// </summary>
        private async Task<List<string>> SaveOrDeleteSchedule(ScheduleTimingMain entity)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<string> errors = null;

            try
            {
                errors = await VMService.DataService.AccountsServiceCoreAPI.SaveInvoiceSchedule(entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is released in finally, so it stays balanced even when the call
                // throws.
                RemoveIsBusy();
            }

            return errors;
        }

        private void Cancel()
        {
            // With unsaved changes the user must confirm before the panel closes; any answer other
            // than true keeps it open.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        CloseExpander();
                    }
                });
            }
            else
            {
                CloseExpander();
            }
        }

        /// <summary>
        /// Closes the panel and resets the pickers and validation. The edited wrapper is disposed
        /// through its backing field, so no change notification is raised for EditedSchedule.
        /// </summary>
        private void CloseExpander()
        {
            IsExpandable = false;
            Clear();

            if (_editedSchedule != null)
            {
                _editedSchedule.Cleanup();
                _editedSchedule = null;
            }
        }

        private void Clear()
        {
            // The type goes first because its setter already clears day and ordinal; the next two
            // assignments then find them null and change nothing.
            SelectedScheduleType = null;
            SelectedScheduleDay = null;
            SelectedScheduleWeekCount = null;
            // Removing the rules last, with a property-changed raise for each, clears any error
            // markers left on the pickers.
            RemoveValidationRules();
        }

        /// <summary>
        /// Rules are keyed by property name and added only when absent, so repeated add/edit cycles
        /// do not register duplicates.
        /// </summary>
        private void AddValidationRules()
        {
            var selectedScheduleTypeProperty = ObservableObject.GetPropertyName(() => SelectedScheduleType);
            if (!ValidationRules.ContainsKey(selectedScheduleTypeProperty))
            {
                ValidationRules.Add(selectedScheduleTypeProperty, () =>
                {
                    if (SelectedScheduleType == null)
                    {
                        return "Schedule type is missing.";
                    }

                    return null;
                });
            }

            var selectedScheduleDayProperty = ObservableObject.GetPropertyName(() => SelectedScheduleDay);
            if (!ValidationRules.ContainsKey(selectedScheduleDayProperty))
            {
                // A weekday is required for OnDayOfMonth and OnDayOfWeek.
                ValidationRules.Add(selectedScheduleDayProperty, () =>
                {
                    if (SelectedScheduleType != null
                        && (SelectedScheduleType == EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations.ScheduleType.OnDayOfMonth
                            || SelectedScheduleType == EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations.ScheduleType.OnDayOfWeek))
                    {
                        if (SelectedScheduleDay == null)
                        {
                            return "Schedule day is missing.";
                        }
                    }

                    return null;
                });
            }

            var selectedScheduleWeekCountProperty = ObservableObject.GetPropertyName(() => SelectedScheduleWeekCount);
            if (!ValidationRules.ContainsKey(selectedScheduleWeekCountProperty))
            {
                // A week ordinal is required only for OnDayOfMonth; the third Friday, for example,
                // needs both Friday and Third.
                ValidationRules.Add(selectedScheduleWeekCountProperty, () =>
                {
                    if (SelectedScheduleType != null && SelectedScheduleType == EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations.ScheduleType.OnDayOfMonth)
                    {
                        if (SelectedScheduleWeekCount == null)
                        {
                            return "Schedule week day is missing.";
                        }
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Each property-changed raise after a rule is removed makes the binding query that
        /// property's errors again.
        /// </summary>
        private void RemoveValidationRules()
        {
            if (ValidationRules != null)
            {
                if (ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedScheduleType)))
                {
                    RemovePropertyValidation(() => SelectedScheduleType);
                    RaisePropertyChanged(() => SelectedScheduleType);
                }

                if (ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedScheduleDay)))
                {
                    RemovePropertyValidation(() => SelectedScheduleDay);
                    RaisePropertyChanged(() => SelectedScheduleDay);
                }

                if (ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedScheduleWeekCount)))
                {
                    RemovePropertyValidation(() => SelectedScheduleWeekCount);
                    RaisePropertyChanged(() => SelectedScheduleWeekCount);
                }
            }
        }

        /// <summary>
        /// Replaces the current token, then fetches the schedule list and both attribute tables in
        /// parallel before building the menu.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetSchedule(token), InitialiseAttributes(token));
            ContextMenu = new List<MenuItem>();

            // One security key gates both the Edit and Delete menu entries and CanEdit; without
            // that permission the context menu stays empty.
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "6B457778-D0C6-4116-AF3F-95CEE9C5E2A7").Permission)
            {
                ContextMenu.Add(new MenuItem { Label = "Edit", Command = EditCommand, Icon = "EditGeometry" });
                ContextMenu.Add(new MenuItem { Label = "Delete", Command = DeleteCommand, Icon = "DeleteGeometry" });
            }

            CanEdit = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "6B457778-D0C6-4116-AF3F-95CEE9C5E2A7").Permission;
            // The base refresh runs last, after data and permissions are in place.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Loads schedules under the busy indicator; on cancellation schedules stays null and the
        /// existing collection is left as it was.
        /// </summary>
        private async Task GetSchedule(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ScheduleTimingMain> schedules = null;

            try
            {
                schedules = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceScheduleList(cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (schedules != null)
            {
                // Each row gets the navigation context and RaiseCommandChanges, the same way the
                // edited wrapper is built.
                ScheduleCollection = new SpecialisedObservableCollection<ScheduleTimingWrapperViewModel>(schedules
                    .Select(x => new ScheduleTimingWrapperViewModel(x, NavigationContext, RaiseCommandChanges))
                    .ToList());
            }
        }

        /// <summary>
        /// Uses the backing fields with null checks because commands may not have been created yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _addCommand?.RaiseCanExecuteChanged();
            _editCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
            _saveCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            #region Commands

            // Dropping the commands releases their delegates bound to this instance; the getters
            // would create new ones if read again.
            _addCommand = null;
            _editCommand = null;
            _cancelCommand = null;
            _saveCommand = null;
            _deleteCommand = null;

            #endregion

            #region Collections

            if (_scheduletype != null)
            {
                _scheduletype.Clear();
                _scheduletype = null;
            }

            if (_scheduleDay != null)
            {
                _scheduleDay.Clear();
                _scheduleDay = null;
            }

            if (_scheduleWeekCount != null)
            {
                _scheduleWeekCount.Clear();
                _scheduleWeekCount = null;
            }

            // Rows are cleaned through the collection's own Cleanup before the field is released.
            if (_scheduleCollection != null)
            {
                _scheduleCollection.Cleanup();
            }

            _scheduleCollection = null;

            if (_selectedSchedule != null)
            {
                _selectedSchedule.Cleanup();
                _selectedSchedule = null;
            }

            if (_editedSchedule != null)
            {
                _editedSchedule.Cleanup();
                _editedSchedule = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_scheduleAttribute != null)
            {
                _scheduleAttribute.Clear();
                _scheduleAttribute = null;
            }

            if (_attributes != null)
            {
                _attributes.Clear();
                _attributes = null;
            }

            // Picker selections are cleared through their fields, bypassing the setters and their
            // interval-manager calls.
            _selectedScheduleType = null;
            _selectedScheduleDay = null;
            _selectedScheduleWeekCount = null;

            #endregion

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}

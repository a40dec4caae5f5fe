/*
 * Drives the work-orders step of the wizard that updates historical counter readings. It shows the
 * recent work orders affected by the chosen history date and counter adjustment, lets the user
 * edit them, and passes the edited ones on. OnSelected rebuilds the
 * RecentWorkOrderHistoryEditableCollection from the navigation parameters and the shared
 * UpdateHistoricalCounterReadingRequestViewModel whenever the date or adjustment has changed, and
 * wires the collection's ExternalChanges to RaiseCommandChanges. GoNext copies only the dirty rows
 * into the shared entity, and Validate checks every row. A multi-select list of optional columns
 * drives three visibility flags, and a command opens the component's detail screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading
{
    public class RecentWorkOrderHistoryWizardStepViewModel : WizardStepViewModel<UpdateHistoricalCounterReadingRequestViewModel>
    {
        PMSNavigationParameter _parameters;
        /// <summary>
        /// These hold the date and adjustment used for the last load. OnSelected compares against
        /// them to skip reloading when nothing has changed.
        /// </summary>
        DateTime? _selectedHistoryReadingDate;
        int? _adjustedReading;

        //PREREQUISITE PROPERTY
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// This is set from outside the class and read in NavigateComponentDetail to build the
        /// vessel menu item.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        ComponentSearchResponseViewModel _componentDetail;
        /// <summary>
        /// Navigation to the component screen happens only while this is set and has a non-blank
        /// ComponentId.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }
            set
            {
                Set(() => ComponentDetail, ref _componentDetail, value);
            }
        }

        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        bool _isStatusColumnVisible;
        /// <summary>
        /// The three column flags start false and change only when AdditionalColumnCheckUnchecked
        /// runs SetSelectedColumnsNumber.
        /// </summary>
        public bool IsStatusColumnVisible
        {
            get { return _isStatusColumnVisible; }
            set
            {
                Set(() => IsStatusColumnVisible, ref _isStatusColumnVisible, value);
            }
        }

        bool _isResponsibilityColumnVisible;
        public bool IsResponsibilityColumnVisible
        {
            get { return _isResponsibilityColumnVisible; }
            set
            {
                Set(() => IsResponsibilityColumnVisible, ref _isResponsibilityColumnVisible, value);
            }
        }

        bool _isLeftHoursColumnVisible;
        public bool IsLeftHoursColumnVisible
        {
            get { return _isLeftHoursColumnVisible; }
            set
            {
                Set(() => IsLeftHoursColumnVisible, ref _isLeftHoursColumnVisible, value);
            }
        }

        #region Wizard Step properties
        RecentWorkOrderHistoryEditableCollection _workOrders;
        /// <summary>
        /// Replaced with a new collection each time OnSelected detects a changed date or
        /// adjustment.
        /// </summary>
        public RecentWorkOrderHistoryEditableCollection WorkOrders
        {
            get { return _workOrders; }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }
        #endregion

       #region Commands
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        RelayCommand _additionalColumnCheckUnchecked;
        /// <summary>
        /// Bound to the checking and unchecking of the optional column list. It recounts the
        /// selection and updates the visibility flags.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }
       #endregion
        #region Constructors and Destructor
        public RecentWorkOrderHistoryWizardStepViewModel(INavigationContext navigationContext, PMSNavigationParameter navigationParameter, Action raiseCommandChanges, UpdateHistoricalCounterReadingRequestViewModel sharedObject)
            : base(navigationContext, "Work Orders", raiseCommandChanges, sharedObject, 3)
        {
            _parameters = navigationParameter;
            // Builds the optional column choices once, at construction.
            SetAdditionalColumnsList();
        }

        /// <summary>
        /// Design-time constructor: with no shared data, OnSelected loads nothing and CanGoNext
        /// returns false.
        /// </summary>
        public RecentWorkOrderHistoryWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Work Orders", null, null, 3)
        {
            if (IsInDesignMode) { }
        }
        public override void Cleanup()
        {
            // Cleans up the owned children, including the work-order collection, which in turn
            // cleans up the shared data it was given. It then clears the cached commands, and
            // their getters recreate them if used again.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if (_workOrders != null)
            {
                _workOrders.Cleanup();
                _workOrders = null;
            }

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            if (_parameters != null)
            { _parameters = null; }

            _navigateComponentDetailCommand = null;
            _additionalColumnCheckUnchecked = null;
            base.Cleanup();
        }
        #endregion

        protected override void OnSelected()
        {
            if (SharedData != null)
            {
                // A reload happens when the selected date differs from the last loaded one, or
                // when an adjustment exists and differs from the last one. For example, revisiting
                // the step with the same date and adjustment keeps the existing rows and their
                // edits.
                if (_selectedHistoryReadingDate != SharedData.SelectedHistoryDate || (SharedData.CounterToUpdate != null && SharedData.CounterToUpdate.AdjustmentValue != _adjustedReading))
                {
                    var req = new RecentWorkOrderHistoryRequest();

                    // Without navigation parameters, the request goes out with no vessel,
                    // component or interval type set.
                    if (_parameters != null)
                    {
                        req.VesselId = _parameters.VesselId;
                        req.PtrId = _parameters.ComponentId;
                        req.PprId = _parameters.ComponentRuntimeId;
                        req.PjiId = _parameters.IntervalTypeId;
                    }

                    if (SharedData.SelectedHistoryDate != null)
                    {
                        // The day is sent at 23:59:59, so the request covers the whole selected
                        // day whatever time of day was chosen.
                        req.CounterHistoryReadingDate = new DateTime(SharedData.SelectedHistoryDate.Value.Year, SharedData.SelectedHistoryDate.Value.Month, SharedData.SelectedHistoryDate.Value.Day, 23, 59, 59);
                        _selectedHistoryReadingDate = SharedData.SelectedHistoryDate;
                    }

                    if (SharedData.CounterToUpdate != null)
                    {
                        _adjustedReading = SharedData.CounterToUpdate.AdjustmentValue;
                    }

                    // ExternalChanges is assigned and the shared data passed before Refresh. This
                    // lets the loaded rows pick up the shared readings and the wizard commands be
                    // re-evaluated.
                    WorkOrders = new RecentWorkOrderHistoryEditableCollection(NavigationContext, req) { ExternalChanges = RaiseCommandChanges};
                    WorkOrders.UpdateSharedDataObject(SharedData);
                    WorkOrders.Refresh();
                }
            }
        }

        public override bool CanGoNext()
        {
            if (SharedData != null)
            {
                // The step can advance whenever shared data exists, whatever the row count or
                // dirty state; without shared data it cannot.
                if (WorkOrders != null && (WorkOrders.Count == 0 || WorkOrders.Any(x => x.IsDirty)))
                { return true; }

                return true;
            }

            return false;
        }

        public override void GoNext()
        {
            if (SharedData != null)
            {
                // With no rows, WorkOrderHistoryToUpdate is set to an empty list.
                if (WorkOrders != null)
                {
                    // Only rows the user changed are handed on; unchanged rows are left out of the
                    // update.
                    SharedData.Entity.WorkOrderHistoryToUpdate = WorkOrders.Where(wo => wo.IsDirty).Select(x => x.Entity).ToList();
                }
            }
        }

        public override bool Validate()
        {
            bool isValid = true;

            if (WorkOrders != null && WorkOrders.Any())
            {
                // Each row's Validate is called before the &&, so every row's validation runs even
                // after one has failed.
                WorkOrders.ToList().ForEach(x => isValid = x.Validate() && isValid);
            }
            return isValid;
        }

        private void SetAdditionalColumnsList()
        {
            // These identifiers must match the cases in SetSelectedColumnsNumber, or that column's
            // visibility flag never changes.
            var lookups = new List<Lookup>() {
                new Lookup() { Description = "Status", Identifier = "Status" },
                new Lookup() { Description = "Responsibility", Identifier = "Responsibility" },
                new Lookup() { Description = "Left Hours", Identifier = "Left Hours" }
            };

            AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(lookups.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
        }

        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // For example, with Status and Left Hours checked the count is 2:
                // IsStatusColumnVisible and IsLeftHoursColumnVisible become true, and
                // IsResponsibilityColumnVisible becomes false.
                AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();

                foreach(var col in AdditionalColumns.ToList())
                {
                    switch (col.Entity.Identifier)
                    {
                        case "Status":
                            IsStatusColumnVisible = col.IsSelected;
                            break;

                        case "Responsibility":
                            IsResponsibilityColumnVisible = col.IsSelected;
                            break;

                        case "Left Hours":
                            IsLeftHoursColumnVisible = col.IsSelected;
                            break;
                    }
                }
            }
        }

        private void NavigateComponentDetail()
        {
            // The vessel id and name come from the header detail when present; otherwise both are
            // null.
            var menu = new UserMenuItem()
            {
                Identifier = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null,
                DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
            };

            if (ComponentDetail != null)
            {
                if (!string.IsNullOrWhiteSpace(ComponentDetail.ComponentId))
                {
                    // The component's system area and id select which component screen opens.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, ComponentDetail.ComponentId, null, menu, null);
                }
            }
        }
    }
}

/*
 * Wraps one MappedWorkOrderResponse entity for binding. Its fields are exposed as properties that
 * write through to the entity, and two commands open related planned-maintenance screens. Each
 * data property reads from the wrapped entity. Its setter acts only when an entity exists, marks
 * the wrapper dirty only when the value actually changes, and then raises a change notification.
 * Both commands are built on first access and, when run, pass the entity's identifiers and the
 * vessel held in _selectedVessel to the navigation service, so navigation uses whatever vessel is
 * current at execution time.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.SpareForecast;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MappedWorkOrderResponseViewModel : BaseEntityWrapper<MappedWorkOrderResponse>
    {
        /// <summary>
        /// Backing flags for CanNavigateComponentDetails and CanNavigateViewWorkOrder; both start
        /// false until a caller sets them.
        /// </summary>
        private bool _canNavigateComponentDetails;
        private bool _canNavigateViewWorkOrder;
        #region Private Declaration
        /// <summary>
        /// Vessel context handed to both navigation calls; it is read when a command runs, not
        /// captured when the command is created.
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Created lazily by the command properties and then cached, so every binding receives the
        /// same instance.
        /// </summary>
        private RelayCommand _navigateComponentDetailsCommand;
        private RelayCommand _viewWorkOrderCommand;
        #endregion Private Declaration

        #region Constructors

        /// <summary>
        /// Wraps a work order mapped to a spare, opened in the context of the given vessel.
        /// </summary>
        public MappedWorkOrderResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, MappedWorkOrderResponse entity, UserMenuItem selectedVessel)
            : base(entity, context)
        {
            // Stored as given, with no null check; a null vessel is passed on to navigation
            // unchanged.
            _selectedVessel = selectedVessel;
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Pattern shared by every entity-backed property below: with no entity the getter yields
        /// null and the setter does nothing, not even notify. With an entity, AddConditionalIsDirty
        /// runs only when Equals reports a difference, so assigning "A" over "A" leaves dirty state
        /// alone.
        /// </summary>
        public string PwoId
        {
            get => Entity?.PwoId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so bindings refresh even on a same-value
                    // assignment.
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// Used as the component id by both navigation methods.
        /// </summary>
        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string PjbId
        {
            get => Entity?.PjbId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }

        public string JobName
        {
            get => Entity?.JobName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string PgrId
        {
            get => Entity?.PgrId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Unlike the other value properties, a missing entity reads as 0 here, so 0 alone cannot
        /// distinguish a zero interval from an absent entity.
        /// </summary>
        public int JobInterval
        {
            get => Entity?.JobInterval ?? 0;
            set
            {
                if (Entity is not null)
                {
                    // Equals compares the boxed ints, which gives the same result as == for these
                    // values.
                    if (!Equals(Entity.JobInterval, value))
                    {
                        Entity.JobInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobInterval);
                }
            }
        }

        public int? JobFromInterval
        {
            get => Entity?.JobFromInterval;
            set
            {
                if (Entity is not null)
                {
                    // With nullable ints, null against null counts as unchanged, while null
                    // against 5 counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.JobFromInterval, value))
                    {
                        Entity.JobFromInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobFromInterval);
                }
            }
        }

        public string JobIntervalShortCode
        {
            get => Entity?.JobIntervalShortCode;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.JobIntervalShortCode, value))
                    {
                        Entity.JobIntervalShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalShortCode);
                }
            }
        }

        public string JobIntervalDescription
        {
            get => Entity?.JobIntervalDescription;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.JobIntervalDescription, value))
                    {
                        Entity.JobIntervalDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobIntervalDescription);
                }
            }
        }

        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Schedule task id; NavigateViewWorkOrder navigates only when this has non-whitespace
        /// content.
        /// </summary>
        public string PstId
        {
            get => Entity?.PstId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// The ?? assignment builds the command on the first read only; later reads return the
        /// cached instance.
        /// </summary>
        public RelayCommand NavigateComponentDetailsCommand => _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand = new RelayCommand(NavigateComponentDetails, CanNavigateComponentDetails));

        public RelayCommand ViewWorkOrderCommand => _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder));
        #endregion Properties

        #region Methods
        /// <summary>
        /// Opens the component screen for PtrId, with this wrapper's ID as the first argument and
        /// the current vessel; the remaining arguments are fixed literals.
        /// </summary>
        private void NavigateComponentDetails()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, PtrId, null, _selectedVessel, null, true, false, false, null, false);
        }

        private void NavigateViewWorkOrder()
        {
            // Without a schedule task id the command returns quietly; for example, a PstId of " "
            // skips navigation entirely.
            if (!string.IsNullOrWhiteSpace(PstId))
            {
                // Bundles the work order, schedule task and component ids, with this wrapper's ID
                // as parent and the vessel read at this moment.
                var parameter = new EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter
                {
                    WorkOrderId = PwoId,
                    ScheduleTaskId = PstId,
                    ComponentId = PtrId,
                    ParentId = ID,
                    ShowBlueRibbonActions = true,
                    SelectedVessel = _selectedVessel,
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(parameter);
            }
        }
        #endregion Methods

        /// <summary>
        /// Replacing the vessel changes the context of the next command execution, because both
        /// commands read the field when run.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        /// <summary>
        /// Plain notifying flag; the setter raises PropertyChanged on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public bool CanNavigateComponentDetails
        {
            get { return _canNavigateComponentDetails; }
            set
            {
                _canNavigateComponentDetails = value;
                RaisePropertyChanged(() => CanNavigateComponentDetails);
            }
        }

        /// <summary>
        /// Same plain notifying pattern as CanNavigateComponentDetails, kept separately for the
        /// work order command.
        /// </summary>
        public bool CanNavigateViewWorkOrder
        {
            get { return _canNavigateViewWorkOrder; }
            set
            {
                _canNavigateViewWorkOrder = value;
                RaisePropertyChanged(() => CanNavigateViewWorkOrder);
            }
        }
    }
}

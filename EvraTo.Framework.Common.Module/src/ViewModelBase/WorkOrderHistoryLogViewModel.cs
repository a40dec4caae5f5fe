/*
 * Holds the dated and reading properties of the history log, the computation of the Show flags,
 * and the command that opens a history screen. OnInitialised reads PwhRunningHours, PwhRevolutions
 * and PwhEvents once and writes the private flag fields, and none of the reading setters calls it
 * again. ViewMaintenanceHistoryCommand is built on its first read. When it executes,
 * ViewMaintenanceHistory gathers the vessel and record identifiers as they are at that moment and
 * hands them to the planned-maintenance navigation service.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderHistoryLogViewModel : BaseEntityWrapper<WorkOrderHistoryLog>
    {
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// The three flag fields are written only by OnInitialised, and the Show properties expose
        /// them without setters.
        /// </summary>
        private bool _showRunningHoursReading;
        private bool _showRevolutionsReading;
        private bool _showEventsReading;

        public DateTime CompletionDate
        {
            get { return Entity != null ? Entity.CompletionDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so assigning the same
                    // tick count with a different Kind is not a change and marks nothing dirty.
                    if (!Equals( Entity.CompletionDate, value ))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => CompletionDate );
                }
            }
        }

        public DateTime DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.DueDate, value ))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => DueDate );
                }
            }
        }

        public DateTime LastUpdatedDate
        {
            get { return Entity != null ? Entity.LastUpdatedDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.LastUpdatedDate, value ))
                    {
                        Entity.LastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => LastUpdatedDate );
                }
            }
        }

        /// <summary>
        /// Changing this reading does not recompute ShowRunningHoursReading, so the flag keeps its
        /// constructed value.
        /// </summary>
        public int? PwhRunningHours
        {
            get { return Entity != null ? Entity.PwhRunningHours : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed before comparison. Null equals null, but null and 0
                    // differ, so replacing null with 0 marks the model dirty even though both
                    // count as no reading for the Show flags.
                    if (!Equals( Entity.PwhRunningHours, value ))
                    {
                        Entity.PwhRunningHours = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => PwhRunningHours );
                }
            }
        }

        /// <summary>
        /// Like PwhRunningHours, setting PwhRevolutions or PwhEvents leaves the matching Show flag
        /// untouched.
        /// </summary>
        public int? PwhRevolutions
        {
            get { return Entity != null ? Entity.PwhRevolutions : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.PwhRevolutions, value ))
                    {
                        Entity.PwhRevolutions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => PwhRevolutions );
                }
            }
        }

        public int? PwhEvents
        {
            get { return Entity != null ? Entity.PwhEvents : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals( Entity.PwhEvents, value ))
                    {
                        Entity.PwhEvents = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged( () => PwhEvents );
                }
            }
        }

        /// <summary>
        /// A reading flag is on only for a non-null, non-zero value, so a stored 0 hides the
        /// reading just as null does. The backing fields are set directly, which is why each change
        /// is raised by hand.
        /// </summary>
        private void OnInitialised()
        {
            // HasValue is needed because a lifted null != 0 is true. For example, 125 gives true,
            // while 0 and null both give false.
            _showRunningHoursReading = PwhRunningHours.HasValue && PwhRunningHours != 0;
            RaisePropertyChanged( () => ShowRunningHoursReading );
            _showRevolutionsReading = PwhRevolutions.HasValue && PwhRevolutions != 0;
            RaisePropertyChanged( () => ShowRevolutionsReading );
            _showEventsReading = PwhEvents.HasValue && PwhEvents != 0;
            RaisePropertyChanged( () => ShowEventsReading );
        }

        /// <summary>
        /// One instance per view model between cleanups, so every binding to the command shares it.
        /// </summary>
        private RelayCommand _viewMaintenanceHistoryCommand;

        public RelayCommand ViewMaintenanceHistoryCommand
        {
            get
            {
                // Created on first read with CanViewMaintenanceHistory as its can-execute check,
                // which always allows execution.
                return _viewMaintenanceHistoryCommand ??
                       ( _viewMaintenanceHistoryCommand = new RelayCommand( ViewMaintenanceHistory, CanViewMaintenanceHistory ) );
            }
        }

        /// <summary>
        /// Picks the history screen from the indication type. Rounds and Certificate get their own
        /// dialogs and every other type, including an unset one, opens the general work history
        /// detail. The vessel is passed as a menu item built from VesselId and VesselName.
        /// </summary>
        private void ViewMaintenanceHistory()
        {
            // Built afresh on every execution, so it reflects VesselId and VesselName at click
            // time.
            var userMenuItem = new UserMenuItem() { Identifier = VesselId, DisplayText = VesselName };

            // IndicationTypeId is compared with the enum's key value, not with the enum itself, so
            // it must hold that key form.
            if (IndicationTypeId == EnumsHelper.GetKeyValue( WorkOrderIndicationType.Rounds ))
            {
                // All three navigation calls take the identifiers in the same order: work order,
                // history record, schedule task, component, job.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog( NavigationContext, userMenuItem, WorkOrderId, WorkOrderHistoryId, ScheduleTaskId,
                    ComponentId, JobId );
            }
            else if (IndicationTypeId == EnumsHelper.GetKeyValue( WorkOrderIndicationType.Certificate ))
            {
                // Certificate records use the same argument list as Rounds, differing only in the
                // dialog opened.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesHistoryDialog( NavigationContext, userMenuItem, WorkOrderId, WorkOrderHistoryId,
                    ScheduleTaskId, ComponentId, JobId );
            }
            else
            {
                // The trailing false, null, false, false arguments open the detail with the
                // navigation service's default options for this entry point.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail( NavigationContext, userMenuItem, WorkOrderId, WorkOrderHistoryId, ScheduleTaskId, ComponentId,
                    JobId, false, null, false, false );
            }
        }
    }
}

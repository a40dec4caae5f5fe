/*
 * Wraps a single pending-action response entity so a view can bind to it, and offers two commands
 * that open related office and incident screens. Every property reads straight through to the
 * wrapped entity and returns null while no entity is set. A setter writes only when an entity
 * exists, and flags the wrapper dirty only when the value really changes. Both commands are built
 * on first use and read OfficeId, ImrId and OccurenceDate at the moment they run, so they always
 * act on the current entity values. Cleanup drops the cached commands before handing over to the
 * base cleanup.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Marine.OfficeHazOcc;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    /// <summary>
    /// Holds no copy of the data: each property reads and writes base.Entity directly. Swapping the
    /// entity changes what every property and command sees.
    /// </summary>
    public class OfficeHazOccPendingActionResponseViewModel:BaseEntityWrapper<OfficeHazOccPendingActionResponse>
    {
        /// <summary>
        /// Shows the pattern every property below follows. The getter gives null when no entity is
        /// wrapped. The setter throws nothing and stores nothing in that case, so a value assigned
        /// before an entity is attached is lost.
        /// </summary>
        public string OfficeId
        {
            get { return base.Entity != null ? base.Entity.OfficeId : null; }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null to a field that
                    // is already null leaves the dirty state alone. Setting "A" over "A" does the
                    // same.
                    if (!object.Equals(base.Entity.OfficeId, value))
                    {
                        base.Entity.OfficeId = value;
                        base.AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change. A binding
                    // that pushes back an unchanged value still gets a refresh, while the dirty
                    // flag stays untouched.
                    this.RaisePropertyChanged<string>(() => this.OfficeId);
                }
            }
        }

        public string OfficeName
        {
            get { return base.Entity != null ? base.Entity.OfficeName : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OfficeName, value))
                    {
                        base.Entity.OfficeName = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OfficeName);
                }
            }
        }

        public string OfficeType
        {
            get { return base.Entity != null ? base.Entity.OfficeType : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.OfficeType, value))
                    {
                        base.Entity.OfficeType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.OfficeType);
                }
            }
        }

        /// <summary>
        /// NavigateShipRefIncidentReporting reads this value as both the selected incident and the
        /// only incident-id filter. The command does nothing while it is blank.
        /// </summary>
        public string ImrId
        {
            get { return base.Entity != null ? base.Entity.ImrId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ImrId, value))
                    {
                        base.Entity.ImrId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ImrId);
                }
            }
        }

        public string ShipRefNo
        {
            get { return base.Entity != null ? base.Entity.ShipRefNo : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ShipRefNo, value))
                    {
                        base.Entity.ShipRefNo = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ShipRefNo);
                }
            }
        }

        public string TypeId
        {
            get { return base.Entity != null ? base.Entity.TypeId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.TypeId, value))
                    {
                        base.Entity.TypeId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.TypeId);
                }
            }
        }

        public string Type
        {
            get { return base.Entity != null ? base.Entity.Type : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Type, value))
                    {
                        base.Entity.Type = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.Type);
                }
            }
        }

        /// <summary>
        /// The setters do not link this field to Category or to any other field. Changing one
        /// leaves the other as it was, so the caller must set both to keep them in step.
        /// </summary>
        public string CategoryId
        {
            get { return base.Entity != null ? base.Entity.CategoryId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CategoryId, value))
                    {
                        base.Entity.CategoryId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.CategoryId);
                }
            }
        }

        public string Category
        {
            get { return base.Entity != null ? base.Entity.Category : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Category, value))
                    {
                        base.Entity.Category = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.Category);
                }
            }
        }
        
        public string ActualSeverityId
        {
            get { return base.Entity != null ? base.Entity.ActualSeverityId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActualSeverityId, value))
                    {
                        base.Entity.ActualSeverityId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ActualSeverityId);
                }
            }
        }

        public string ActualSeverity
        {
            get { return base.Entity != null ? base.Entity.ActualSeverity : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActualSeverity, value))
                    {
                        base.Entity.ActualSeverity = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ActualSeverity);
                }
            }
        }

        public string PotentialSeverityId
        {
            get { return base.Entity != null ? base.Entity.PotentialSeverityId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PotentialSeverityId, value))
                    {
                        base.Entity.PotentialSeverityId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.PotentialSeverityId);
                }
            }
        }

        public string PotentialSeverity
        {
            get { return base.Entity != null ? base.Entity.PotentialSeverity : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.PotentialSeverity, value))
                    {
                        base.Entity.PotentialSeverity = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.PotentialSeverity);
                }
            }
        }

        /// <summary>
        /// Both navigation commands read the day from this value. While it is null, and also while
        /// no entity is wrapped, neither command does anything.
        /// </summary>
        public DateTime? OccurenceDate
        {
            get { return base.Entity?.OccurenceDate; }
            set
            {
                if (base.Entity != null)
                {
                    // For a nullable DateTime, object.Equals compares the underlying ticks and
                    // ignores DateTime.Kind. A value that differs only in Kind is therefore not
                    // stored and does not mark the wrapper dirty.
                    if (!object.Equals(base.Entity.OccurenceDate, value))
                    {
                        base.Entity.OccurenceDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<DateTime?>(() => this.OccurenceDate);
                }
            }
        }

        public string IaeId
        {
            get { return base.Entity != null ? base.Entity.IaeId : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IaeId, value))
                    {
                        base.Entity.IaeId = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.IaeId);
                }
            }
        }

        public string ActionType
        {
            get { return base.Entity != null ? base.Entity.ActionType : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActionType, value))
                    {
                        base.Entity.ActionType = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ActionType);
                }
            }
        }

        public string ActionToBeTaken
        {
            get { return base.Entity != null ? base.Entity.ActionToBeTaken : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.ActionToBeTaken, value))
                    {
                        base.Entity.ActionToBeTaken = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.ActionToBeTaken);
                }
            }
        }

        /// <summary>
        /// Follows the same null-safe read and change-checked write as OccurenceDate. Neither
        /// command reads it.
        /// </summary>
        public DateTime? DueDate
        {
            get { return base.Entity?.DueDate; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DueDate, value))
                    {
                        base.Entity.DueDate = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<DateTime?>(() => this.DueDate);
                }
            }
        }

        public string Description
        {
            get { return base.Entity != null ? base.Entity.Description : null; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.Description, value))
                    {
                        base.Entity.Description = value;
                        base.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<string>(() => this.Description);
                }
            }
        }
        
        #region RelayCommands

        /// <summary>
        /// Created on first access to NavigateOfficeCommand and cached, so every binding that reads
        /// the property shares one instance.
        /// </summary>
        private RelayCommand _navigateOfficeCommand;
        public RelayCommand NavigateOfficeCommand
        {
            get
            {
                // The ?? assignment builds the command only while the field is null. After Cleanup
                // clears the field, the next read builds a fresh command.
                return this._navigateOfficeCommand ?? (this._navigateOfficeCommand = new RelayCommand(NavigateOffice));
            }
        }

        private RelayCommand _navigateShipRefIncidentReportingCommand;
        public RelayCommand NavigateShipRefIncidentReportingCommand
        {
            get
            {
                return this._navigateShipRefIncidentReportingCommand ?? (this._navigateShipRefIncidentReportingCommand = new RelayCommand(NavigateShipRefIncidentReporting));
            }
        }

        #endregion RelayCommands

        #region Private Methods

        /// <summary>
        /// Opens the office safe-act view, filtered to this response's office and to the calendar
        /// day of its occurrence.
        /// </summary>
        private void NavigateOffice()
        {
            // A blank office id means there is nothing to filter on, and without an occurrence
            // date there is no day to open, so the command does nothing.
            if (!string.IsNullOrWhiteSpace(OfficeId) && OccurenceDate.HasValue)
            {
                var navigationParameter = new OfficeHazOccNavigationParameter();
                // Marks the menu selection as an office entry, keyed by the same OfficeId that
                // goes into the id filter on the next line.
                navigationParameter.IncidentFilter.UserMenuItem = new UserMenuItem()
                    { UserMenuItemType = UserMenuItemType.Offices, Identifier = OfficeId };
                // VesselIds here carries exactly one entry, the office id.
                navigationParameter.IncidentFilter.VesselIds = new List<string>() { OfficeId };
                // The time of day is dropped and the window starts at midnight. An occurrence at
                // 14:30 gives 00:00:00 through 23:59:59 of that same day. The new DateTime has
                // Kind Unspecified, whatever Kind the source value had.
                navigationParameter.IncidentFilter.StartDateTime =new DateTime(OccurenceDate.Value.Year,OccurenceDate.Value.Month,OccurenceDate.Value.Day,0, 0, 0);
                // The end is the last whole second of the day, so a time after 23:59:59 on that
                // day, still inside its final second, falls outside the window.
                navigationParameter.IncidentFilter.EndDateTime = new DateTime(OccurenceDate.Value.Year,OccurenceDate.Value.Month,OccurenceDate.Value.Day,23,59,59);
                // The navigation service receives the filled parameter object. This method sets
                // only the filter fields shown above.
                VMService.ModuleNavigationService.OfficeHazOcc.NavigateToOfficeHazOccSafeActNaivigationView(navigationParameter);
            }
        }

        /// <summary>
        /// Opens an existing office incident from the pending-actions list. The filter is narrowed
        /// to one incident on its occurrence day, and that incident is preselected.
        /// </summary>
        private void NavigateShipRefIncidentReporting()
        {
            // This command is keyed on the incident id rather than the office id. With a blank
            // ImrId or no occurrence date it does nothing.
            if (!string.IsNullOrWhiteSpace(ImrId) && OccurenceDate.HasValue)
            {
                var navigationParameter = new OfficeHazOccNavigationParameter();
                // Builds the same midnight-to-23:59:59 window as NavigateOffice, from the same
                // OccurenceDate.
                navigationParameter.IncidentFilter.StartDateTime = new DateTime(OccurenceDate.Value.Year,OccurenceDate.Value.Month,OccurenceDate.Value.Day,0, 0, 0);
                navigationParameter.IncidentFilter.EndDateTime = new DateTime(OccurenceDate.Value.Year,OccurenceDate.Value.Month,OccurenceDate.Value.Day,23,59,59);
                // ImrId goes into two places, the selection and the id filter on the incident-ids
                // line, so the filtered list holds the incident being selected.
                navigationParameter.SelectedIncidentId = ImrId;
                // OfficeId is passed as it stands, because the guard above tests only ImrId and
                // OccurenceDate.
                navigationParameter.IncidentFilter.VesselIds = new List<string>() { OfficeId };
                navigationParameter.IncidentFilter.IncidentIds = new List<string>() { ImrId };
                // Tells the receiving view that this navigation came from the pending-actions path
                // rather than from a normal entry.
                navigationParameter.IsFromPendingActions = true;
                VMService.ModuleNavigationService.OfficeHazOcc.NavigateToOfficeStartExisting(navigationParameter);
            }
        }

        #endregion

        /// <summary>
        /// Releases both cached commands so they no longer hold delegates bound to this instance.
        /// Any later read of a command property builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (this._navigateOfficeCommand != null)
            {
                this._navigateOfficeCommand = null;
            }
            if (this._navigateShipRefIncidentReportingCommand != null)
            {
                this._navigateShipRefIncidentReportingCommand = null;
            }
            // Runs after the command fields are cleared, so base cleanup always runs, whether or
            // not either command was ever created.
            base.Cleanup();
        }
    }
}

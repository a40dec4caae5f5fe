/*
 * Wraps one hazard-occurrence report linked to a component so a view can bind to it and open the
 * report. The report fields read and write through Entity: a setter does nothing when Entity is
 * null, marks the wrapper dirty only when the value really changes, and raises a change notice
 * otherwise. VesselId, ReportStatusKPI and ReportStatusShortCode are held in fields on the wrapper
 * itself, so setting them never marks it dirty. GetStatusShortCode turns StatusId into a colour
 * and a code. NavigateHazoccCommand runs NavigateHazocc, which builds an incident filter from
 * VesselId, ImrId and OccurrenceDate and hands it to the navigation service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedHazoccForComponentResponseViewModel : BaseEntityWrapper<LinkedHazoccForComponentResponse>
    {
        /// <summary>
        /// Until an entity is attached, every entity-backed getter returns null and every
        /// entity-backed setter is ignored.
        /// </summary>
        public LinkedHazoccForComponentResponseViewModel()
        {
        }

        /// <summary>
        /// Only the entity and the context are passed on, so any other start-up behaviour of the
        /// wrapper comes from the base constructor.
        /// </summary>
        public LinkedHazoccForComponentResponseViewModel(LinkedHazoccForComponentResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// _vesselId, _reportStatusKPI and _reportStatusShortCode back the VesselId,
        /// ReportStatusKPI and ReportStatusShortCode properties, which live in the other part of
        /// this partial class.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set by GetStatusShortCode or by the public setter; nothing in the wrapper derives it
        /// from StatusId on its own.
        /// </summary>
        private KPI _reportStatusKPI;
        /// <summary>
        /// Null until a status mapping or a caller sets it.
        /// </summary>
        private string _reportStatusShortCode;

        /// <summary>
        /// ImrId identifies the report. NavigateHazocc sends it as the single incident id to open.
        /// </summary>
        public string ImrId
        {
            // The explicit null check gives the same result as the ?. form used by the date
            // properties.
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is exact and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    // The notice is raised even when the value did not change, so bound controls
                    // refresh on every assignment.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }
        /// <summary>
        /// Each id and its text are stored as separate fields, and setting one never updates the
        /// other. A caller that changes an id must also set the matching text, or the two disagree.
        /// </summary>
        public string ParentReportTypeId
        {
            get { return Entity != null ? Entity.ParentReportTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportTypeId, value))
                    {
                        Entity.ParentReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportTypeId);
                }
            }
        }
        public string ParentReportType
        {
            get { return Entity != null ? Entity.ParentReportType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportType, value))
                    {
                        Entity.ParentReportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportType);
                }
            }
        }
        /// <summary>
        /// The category id and text pair behaves the same way as the parent report type pair.
        /// </summary>
        public string CategoryTypeId
        {
            get { return Entity != null ? Entity.CategoryTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryTypeId, value))
                    {
                        Entity.CategoryTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryTypeId);
                }
            }
        }
        public string CategoryType
        {
            get { return Entity != null ? Entity.CategoryType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryType, value))
                    {
                        Entity.CategoryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryType);
                }
            }
        }
        /// <summary>
        /// The classification pair is independent in the same way.
        /// </summary>
        public string ClassificationId
        {
            get { return Entity != null ? Entity.ClassificationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }
        public string Classification
        {
            get { return Entity != null ? Entity.Classification : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Classification);
                }
            }
        }
        /// <summary>
        /// Changing StatusId here does not run GetStatusShortCode. The status colour and short code
        /// only update when that method is called.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// Setting the description does not change StatusId, and it does not change the colour or
        /// short code either.
        /// </summary>
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// The severity pair is also independent, and severity plays no part in the status colour.
        /// </summary>
        public string SeverityId
        {
            get { return Entity != null ? Entity.SeverityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeverityId);
                }
            }
        }
        public string Severity
        {
            get { return Entity != null ? Entity.Severity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Severity, value))
                    {
                        Entity.Severity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Severity);
                }
            }
        }
        /// <summary>
        /// NavigateHazocc filters by ImrId, not by this number.
        /// </summary>
        public string ReferenceNumber
        {
            get { return Entity != null ? Entity.ReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        /// <summary>
        /// This date decides the date window that NavigateHazocc sends. For nullable dates, Equals
        /// compares ticks only, so the same instant with a different Kind counts as unchanged.
        /// </summary>
        public DateTime? OccurrenceDate
        {
            get { return Entity?.OccurrenceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OccurrenceDate, value))
                    {
                        Entity.OccurrenceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OccurrenceDate);
                }
            }
        }
        /// <summary>
        /// Only OccurrenceDate drives the navigation window, so ReportDate has no effect on it.
        /// </summary>
        public DateTime? ReportDate
        {
            get { return Entity?.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }
        public string ReportDescription
        {
            get { return Entity != null ? Entity.ReportDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDescription, value))
                    {
                        Entity.ReportDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDescription);
                }
            }
        }
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
            set
            {
                if (Entity != null)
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


        /// <summary>
        /// The command is created on first access and the same instance is reused after that. It
        /// has no can-execute check, so it is always enabled.
        /// </summary>
        private RelayCommand _navigateHazoccCommand;
        public RelayCommand NavigateHazoccCommand
        {
            // The ?? assignment builds the command once. Every later read returns that same
            // instance.
            get { return _navigateHazoccCommand ?? (_navigateHazoccCommand = new RelayCommand(this.NavigateHazocc)); }
        }

        /// <summary>
        /// Sets the status colour and a two-letter code for the three handled statuses: Closed is
        /// OK/"RC", Raised is warning/"RR", Draft is error/"OR".
        /// </summary>
        private void GetStatusShortCode()
        {
            // The matches are exact string comparisons. Any other or null StatusId changes
            // nothing, so the previous colour and code stay as they were.
            if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed))
            {
                // The three branches are mutually exclusive and checked in order, so at most one
                // colour and code pair is written per call.
                ReportStatusKPI = KPI.KPIOkColor;
                ReportStatusShortCode = "RC";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Raised))
            {
                ReportStatusKPI = KPI.KPIWarningColor;
                ReportStatusShortCode = "RR";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft))
            {
                ReportStatusKPI = KPI.KPIErrorColor;
                ReportStatusShortCode = "OR";
            }
        }

        /// <summary>
        /// Opens the incident area for an existing report, filtered down to this report on this
        /// vessel.
        /// </summary>
        private void NavigateHazocc()
        {
            // A new parameter object is built on every call, so no filter from an earlier
            // navigation carries over.
            var hazOcsParameter = new HazOcsParameter();
            // The menu item is set to the vessel so the incident area opens in that vessel's
            // context.
            hazOcsParameter.IncidentFilter.UserMenuItem = new UserMenuItem
            {
                Identifier = this.VesselId,
                UserMenuItemType = UserMenuItemType.Vessel
            };
            // VesselId comes from the other part of this class. If it is null, the list still
            // holds one null entry.
            hazOcsParameter.IncidentFilter.VesselIds = new List<string>() { this.VesselId };
            // The list always holds exactly one id. A null ImrId gives a single null entry, not an
            // empty list.
            hazOcsParameter.IncidentFilter.IncidentIds = new List<string>() { this.ImrId };
            // Without an occurrence date no date range is set, so the incident area uses its own
            // default range.
            if (this.OccurrenceDate.HasValue)
            {
                // The start keeps the full date and time. An occurrence at 14:30 on 10 March gives
                // a window from 10 March 14:30 to 10 April 14:30.
                hazOcsParameter.IncidentFilter.StartDateTime = this.OccurrenceDate.Value;
                // The window starts at the occurrence date and ends one calendar month later. For
                // example, 31 January gives 28 or 29 February, because AddMonths clamps to the
                // last day of the month.
                hazOcsParameter.IncidentFilter.EndDateTime = this.OccurrenceDate.Value.AddMonths(1);
            }
            // The service is reached through VMService, and the call is made even when VesselId or
            // ImrId is null.
            VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOcsParameter);

        }

        /// <summary>
        /// This field is not stored on Entity, so setting it never marks the wrapper dirty. The
        /// notice is raised on every assignment, including when the value does not change.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// The colour is set from outside Entity. Views see it through this notice, not through any
        /// change to StatusId.
        /// </summary>
        public KPI ReportStatusKPI
        {
            get { return _reportStatusKPI; }
            set
            {
                _reportStatusKPI = value;
                RaisePropertyChanged(() => ReportStatusKPI);
            }
        }

        /// <summary>
        /// The code is raised together with the colour, so a binding to either one updates when
        /// GetStatusShortCode matches a status.
        /// </summary>
        public string ReportStatusShortCode
        {
            get { return _reportStatusShortCode; }
            set
            {
                _reportStatusShortCode = value;
                RaisePropertyChanged(() => ReportStatusShortCode);
            }
        }
    }
}

using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Message;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Shows the basic incident preview details of what is returned from the database.
    /// </summary>
    public partial class IncidentPreviewViewModel: BaseEntityWrapper<IncidentPreview>
    {
        #region Constructor

        /// <summary>
        /// Builds an empty item, as the side lists create their rows.
        /// </summary>
        public IncidentPreviewViewModel()
        {
        }

        public IncidentPreviewViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new IncidentPreview(), context, true, isStartMarkingDirty)
        {
        }

        public IncidentPreviewViewModel(IncidentPreview entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        #region constant
            // constants for the report status to be shown in the list
        const string _reportDeleted = "DELETED";
        /// <summary>
        /// Shown in place of Status by ReportStatus when ClosurePending is set and the report is
        /// not deleted.
        /// </summary>
        const string _reportPendingClosure = "Closure Pending - Awaiting Sign-off";

        #endregion

        #region binding properties


        /// <summary>
        /// Unique identifier for the report
        /// </summary>
        public string Identifier
        {
            // Every wrapped property returns the type's default (null, 0, false or
            // DateTime.MinValue) while no entity is attached, and its setter then does nothing at
            // all, not even raising a change notification.
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty; assigning the same value still
                    // raises PropertyChanged so bindings refresh.
                    if (!(Equals(Entity.Identifier, value)))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }


        /// <summary>
        /// Vessel Id of the vessel the report is attached to
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.VesselId, value)))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        /// <summary>
        /// Vessel name of the vessel the report is attached to
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.VesselName, value)))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        /// <summary>
        /// Vessel type of the vessel the report is attached to
        /// </summary>
        public string VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.VesselType, value)))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }


        /// <summary>
        /// Vessel master of the vessel the report is attached to
        /// </summary>
        public string VesselMaster
        {
            get { return Entity != null ? Entity.VesselMaster : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.VesselMaster, value)))
                    {
                        Entity.VesselMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselMaster);
                }
            }
        }


        /// <summary>
        /// Report status value
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Status, value)))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }


        /// <summary>
        /// Current status of report
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.StatusId, value)))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }


        /// <summary>
        /// Type of report e.g. Incident
        /// </summary>
        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Type, value)))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Class of report e.g. Lost Time, Medically treated, hazard
        /// </summary>
        public string Class
        {
            get { return Entity != null ? Entity.Class : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Class, value)))
                    {
                        Entity.Class = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Class);
                }
            }
        }


        /// <summary>
        /// Unique id for class of report
        /// </summary>
        public string ClassID
        {
            get { return Entity != null ? Entity.ClassID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ClassID, value)))
                    {
                        Entity.ClassID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassID);
                }
            }
        }


        /// <summary>
        /// Date of the report
        /// </summary>
        public DateTime ReportDate
        {
            // With no entity the date reads as DateTime.MinValue rather than null, since the
            // property is not nullable.
            get { return Entity != null ? Entity.ReportDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ReportDate, value)))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }


        /// <summary>
        /// Date of the incident
        /// </summary>
        public DateTime IncidentDate
        {
            get { return Entity != null ? Entity.IncidentDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IncidentDate, value)))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }


        /// <summary>
        /// Number of actions overdue from the report
        /// </summary>
        public int ActionsOverdueCount
        {
            // Reads as 0 with no entity, which cannot be told apart from a report with no overdue
            // actions.
            get { return Entity != null ? Entity.ActionsOverdueCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ActionsOverdueCount, value)))
                    {
                        Entity.ActionsOverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionsOverdueCount);
                }
            }
        }


        /// <summary>
        /// Shipsure generated reference number for the report
        /// </summary>
        public string ShipReferenceNumber
        {
            get { return Entity != null ? Entity.ShipReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ShipReferenceNumber, value)))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }


        /// <summary>
        /// Report close date for the report
        /// </summary>
        public DateTime? ReportCloseDate
        {
            get { return Entity != null ? Entity.ReportCloseDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals on two nullable dates treats null and null as equal, so clearing an
                    // already empty close date does not mark the wrapper dirty.
                    if (!(Equals(Entity.ReportCloseDate, value)))
                    {
                        Entity.ReportCloseDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportCloseDate);
                }
            }
        }


        /// <summary>
        /// Type Id of the Report
        /// </summary>
        public string TypeID
        {
            get { return Entity != null ? Entity.TypeID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.TypeID, value)))
                    {
                        Entity.TypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeID);
                }
            }
        }


        /// <summary>
        /// The high level severity that is linked to this report
        /// </summary>
        public string Severity
        {
            get { return Entity != null ? Entity.Severity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Severity, value)))
                    {
                        Entity.Severity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Severity);
                }
            }
        }


        /// <summary>
        /// Description of the Report Severity
        /// </summary>
        public string SeverityDesc
        {
            get { return Entity != null ? Entity.SeverityDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.SeverityDesc, value)))
                    {
                        Entity.SeverityDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeverityDesc);
                }
            }
        }


        /// <summary>
        /// High level description/overview of the substandard actions
        /// </summary>
        public string SubstandardActsComment
        {
            get { return Entity != null ? Entity.SubstandardActsComment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.SubstandardActsComment, value)))
                    {
                        Entity.SubstandardActsComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubstandardActsComment);
                }
            }
        }


        /// <summary>
        /// High level description/overview of the substandard conditions
        /// </summary>
        public string SubstandardCondsComment
        {
            get { return Entity != null ? Entity.SubstandardCondsComment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.SubstandardCondsComment, value)))
                    {
                        Entity.SubstandardCondsComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubstandardCondsComment);
                }
            }
        }


        /// <summary>
        /// Whether the report has been deleted
        /// </summary>
        public bool Deleted
        {
            // With no entity a report reads as not deleted, so ReportStatus then falls through to
            // ClosurePending and Status.
            get { return Entity != null ? Entity.Deleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.Deleted, value)))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }


        /// <summary>
        /// Whether the report closure is pending
        /// </summary>
        public bool ClosurePending
        {
            get { return Entity != null ? Entity.ClosurePending : false; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ClosurePending, value)))
                    {
                        Entity.ClosurePending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosurePending);
                }
            }
        }


        /// <summary>
        /// Indicator to show whether this report is a parent report or not
        /// </summary>
        public bool IsParentReport
        {
            get { return Entity != null ? Entity.IsParentReport : false; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsParentReport, value)))
                    {
                        Entity.IsParentReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsParentReport);
                }
            }
        }


        /// <summary>
        /// Indicator to show whether this report is a child report or not
        /// </summary>
        public bool IsChildReport
        {
            get { return Entity != null ? Entity.IsChildReport : false; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.IsChildReport, value)))
                    {
                        Entity.IsChildReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChildReport);
                }
            }
        }


        /// <summary>
        /// Gets the Id of the operation for the Report.
        /// </summary>
        public string ShipOperation
        {
            get { return Entity != null ? Entity.ShipOperation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.ShipOperation, value)))
                    {
                        Entity.ShipOperation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipOperation);
                }
            }
        }


        /// <summary>
        /// Gets the Id of the Vessel Generated Reference.
        /// </summary>
        public string VesGenType
        {
            get { return Entity != null ? Entity.VesGenType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.VesGenType, value)))
                    {
                        Entity.VesGenType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesGenType);
                }
            }
        }


        /// <summary>
        /// Gets the Id of the Tech Office.
        /// </summary>
        public string TechOffice
        {
            get { return Entity != null ? Entity.TechOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!(Equals(Entity.TechOffice, value)))
                    {
                        Entity.TechOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechOffice);
                }
            }
        }


        #endregion

        #region Initialisation
        /// <summary>
        /// Additional Method for Initialising and Subscribing
        /// </summary>
        void OnInitialised()
        {
            // Kpi is derived from Status and has no setter, so its binding is refreshed here
            // explicitly once the entity is in place.
            RaisePropertyChanged(
                () => Kpi);
            // IncidentCommon is built from TypeID, StatusId and VesselType as they stand at
            // initialisation; later edits to these properties do not rebuild it, so CanCloseReport
            // keeps using the values captured here.
            IncidentCommon = new IncidentCommon(TypeID, StatusId, null, VesselType);
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets the type from the Report
        /// </summary>
        public string ReportType
        {
            // Prefers the description of the HazOccTypeCodes member matching TypeID, and falls
            // back to the raw Type text when TypeID is blank or matches no member.
            get
            {
                //Set Report Type to empty for a new report.
                _reportType = string.Empty;
                // The key lookup runs twice, once to test for a match and once to parse the member
                // name it returns.
                if (!string.IsNullOrWhiteSpace(TypeID) &&
                   EnumsHelper.GetEnumItemFromKeyValue(typeof(HazOccTypeCodes), TypeID) != null)
                    _reportType = EnumsHelper.GetDescription((HazOccTypeCodes)Enum.Parse(typeof(HazOccTypeCodes),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(HazOccTypeCodes), TypeID)));
                // Falls back to Type for new reports and unknown type codes.
                return !string.IsNullOrEmpty(_reportType) ? _reportType : Type;
            }
        }


        // private variable for report type
        private string _reportType;

        /// <summary>
        /// Gets the report class to show in the original Shipsure list
        /// </summary>
        public string ReportClass
        {
            // Reads _reportType as left by the last ReportType get, so ReportType must be read
            // first or this compares Class against null and always returns Class.
            get
            {
                // Hides Class when it would only repeat the type description already shown.
                return _reportType != Class ? Class : string.Empty;
            }
        }

        // private variable for report class
        private string _reportClass;


        /// <summary>
        /// Gets the status of the report based on the passed in values on deletion and closure
        /// </summary>
        public string ReportStatus
        {
            // Deleted outranks closure pending, which outranks the stored Status text.
            get
            {
                if (!Deleted)
                {
                    if (ClosurePending)
                    {
                        return _reportPendingClosure;
                    }
                    return Status;
                }
                return _reportDeleted;
            }
        }


        // private variable for report status
        private string _reportStatus;

        /// <summary>
        /// Gets the 3 letter abbreviation for the status
        /// </summary>
        public string Abr
        {
            // Known statuses map to fixed codes, matched case-insensitively, with null treated as
            // draft. Any other status takes three characters starting at its second one, so
            // "Pending" gives "END". A status of fewer than four characters throws
            // ArgumentOutOfRangeException.
            get
            {
                switch ((Status ?? "").ToLower())
                {
                    case "":
                    case "draft":
                        return "DR";

                    case "actions in progress":
                        return "AIP";

                    case "in review":
                        return "IR";

                    case "closed":
                        return "CL";

                    case "actions signed off":
                        return "ASO";
                }
                return Status.Substring(1, 3).ToUpper();
            }
        }

        // private variable for 3 letter Abr text
        private string _abr;

        /// <summary>
        /// Gets the KPI status
        /// </summary>
        public KPI Kpi
        {
            // Null, empty and "draft" map to Draft and "closed" maps to Closed, ignoring case;
            // every other status, including an unknown one, counts as InProgress.
            get
            {
                switch ((Status ?? "").ToLower())
                {
                    case "":
                    case "draft":
                        return KPI.Draft;

                    case "closed":
                        return KPI.Closed;
                }
                return KPI.InProgress;
            }
        }
        //private variable for KPI
        private KPI _kpi;

        /// <summary>
        /// Can Close Report restrictions based on edit access
        /// </summary>
        public bool CanCloseReport(string ModuleName, string RoleAction)
        {
            // The permission is always looked up first, whichever view is active.
            var RoleSecurity = VMService.ModuleService.GetSecurityKey(ModuleName, RoleAction).Permission;
            // In vessel view only Observation and Near Miss reports can be closed, and only when
            // their severity is blank or is the "no severity applied" key; every other report type
            // is refused there whatever the role allows. Outside vessel view the role permission
            // alone decides.
            if (IsVesselView)
            {
                return (IncidentCommon.IsObservationOrNearMs) ? (Severity == EnumsHelper.GetKeyValue(HazOccReportSeverity.NoSeverityApplied) || string.IsNullOrEmpty(Severity)) && RoleSecurity : false;
            }

            return RoleSecurity;
        }


        /// <summary>
        /// Behavioural changes associated with Observation and Near Miss reports in Vessel view
        /// </summary>
        private IncidentCommon _incidentCommon;

        #endregion

        #region Service methods

        /// <summary>
        /// Gets the Conditions/Act/Action details for the report 
        /// </summary>
        /// <param name="codeType">Type of menu to drop down: Actions/Conditions/Acts</param>
        /// <param name="token">The Cancellation Token</param>
        /// <returns>The details incident list</returns>
        public async Task<List<IncidentDetConditions>> RetreiveCausations(string codeType, CancellationToken token)
        {

            // get the list from the returned data in asynch call
            try
            {
                // The lookup is keyed by this report's Identifier, so it needs an attached entity;
                // with none, a null identifier is passed to the service.
                var result = await VMService.DataService.VesselHazoccService.GetIncidentDetailedConditions(codeType,
                    Identifier, token);
                // A cancelled request yields null rather than an empty list, so callers must check
                // for null.
                return result;
            }
            catch (OperationCanceledException)
            {
                //// Ignore Cancellation Request.
            }

            // return the incidents loaded as a list
            return null;
        }

        #endregion

        #region overrides

        /// <summary>
        /// Call for saving the report
        /// </summary>
        /// <returns>The update response holding the saved report</returns>
        protected override async Task<UpdateResponse<IncidentPreview>> ExecuteSave(IncidentPreview entity, CancellationToken token)
        {
            //Save the incident details first
            bool isSaved = false;
            try
            {
                // The save call is awaited and its answer read. A cancellation is caught here, and
                // any other exception goes to the caller.
                isSaved = await VMService.DataService.VesselHazoccService.SaveIncidentPreview(entity, token);
            }
            catch (OperationCanceledException)
            {
                //// Ignore Cancellation Request.
            }

            // A save the service refused, or one cancelled, gives no response, so it counts as
            // failed.
            if (!isSaved)
            {
                return null;
            }

            // The response always carries the same entity that was passed in, not one read back
            // from the service. The token also governs Task.Run, so a token already cancelled
            // gives a cancelled task instead of this response.
            return await Task.Run(() => new UpdateResponse<IncidentPreview>
            {
                Result = entity
            }, token);
        }
        #endregion

        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set
            {
                _incidentCommon = value;
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

    }
}

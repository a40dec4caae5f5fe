/*
 * Wraps a hazardous-occurrence preview record so a view can bind to it. Each entity field goes
 * through a property that writes to the wrapped HazOccPreviewResponse, marks it dirty when the
 * value really changes and raises a change notification. The two constructors that take a
 * navigation context call OnInitialised once. That method derives display state from the loaded
 * values: whether related-report links apply, which severity columns show, the status colour and
 * short code, the work-related text and the parent label. This derived state lives in separate
 * fields and is not recomputed when entity properties are set later. Two commands, built on first
 * use, navigate through VMService to the related-events view or to the parent report's vessel
 * list, and Cleanup drops held references before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccPreviewResponseViewModel : BaseEntityWrapper<HazOccPreviewResponse>
    {
        #region Constructor

        /// <summary>
        /// Builds an empty item, as the side lists create their rows.
        /// </summary>
        public HazOccPreviewResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps a newly built HazOccPreviewResponse and passes true to the base, where the other
        /// entity constructor passes false. Unlike the parameterless constructor, this one runs
        /// OnInitialised, so the derived display fields are filled from whatever values the new
        /// entity holds.
        /// </summary>
        public HazOccPreviewResponseViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccPreviewResponse(), context, true, isStartMarkingDirty)
        {
            // Runs only after the base constructor has stored the entity, because OnInitialised
            // reads Entity directly as well as through the properties.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes false to the base. isStartMarkingDirty is forwarded
        /// unchanged, as in the other constructor.
        /// </summary>
        public HazOccPreviewResponseViewModel(HazOccPreviewResponse entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Built once in OnInitialised from the type, status, category and vessel-type ids. Its
        /// flags decide ShowActualSeverity and ShowPotentialSeverity.
        /// </summary>
        private IncidentCommon _incidentCommon;
        /// <summary>
        /// Computed once from HasChildReports or HasParent. It does not follow later changes to
        /// either property.
        /// </summary>
        private bool _isChildParentAvailable;
        /// <summary>
        /// Colour key for the status, chosen by GetReportStatus from IsDeleted and StatusId.
        /// </summary>
        private KPI _reportStatusKPI;

        /// <summary>
        /// True only for the types Observation and Near Miss, as set in OnInitialised.
        /// </summary>
        private bool _isPotentialSeverity;
        /// <summary>
        /// GetSeverity is the only method in this class that sets it, from the text of the two
        /// severity ratings.
        /// </summary>
        private KPI _severityKpi;

        private RelayCommand _viewRelatedEventsCommand;

        /// <summary>
        /// Code shown with the status. GetReportStatus leaves it unchanged when no branch matches,
        /// so on a first run it stays null in that case.
        /// </summary>
        private string _reportStatusShortCode;
        /// <summary>
        /// Display text for the status. It is normally the entity's Status and is replaced with
        /// Deleted for deleted reports.
        /// </summary>
        private string _reportStatus;
        /// <summary>
        /// Created on first access, so the same instance is returned on every later binding.
        /// </summary>
        public RelayCommand ViewRelatedEventsCommand => _viewRelatedEventsCommand ?? (_viewRelatedEventsCommand = new RelayCommand(ViewRelatedEvents, CanViewRelatedEvents));

        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or invoke it
        /// directly. Cleanup sets it to null.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> OnSelectedCraftChanged;

        /// <summary>
        /// Both severity flags are set in OnInitialised from IncidentCommon and are only changed
        /// afterwards through their public setters.
        /// </summary>
        private bool _showActualSeverity;
        private bool _showPotentialSeverity;
        /// <summary>
        /// Yes or No text derived once from IsWorkRelated.
        /// </summary>
        private string _workRelated;
        /// <summary>
        /// Label of the form reference [category]. It stays null unless OnInitialised finds a
        /// parent with both parts.
        /// </summary>
        private string _parentRecordDetail;

        private bool _isFromPendingActions;
        /// <summary>
        /// Held only in this view model and kept apart from the entity's ParentReportId. Only the
        /// ParentId setter writes it.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Filled from outside through ApplicableWorkflowDetail and dropped again by Cleanup.
        /// </summary>
        private HazOccApplicableWorkflowDetail _applicableWorkflowDetail;
        /// <summary>
        /// Filled from outside through HazoccReportCompletedByUserDetails. Cleanup empties it in
        /// place before dropping the reference.
        /// </summary>
        private List<HazoccReportCompletedByUserDetail> _hazoccReportCompletedByUserDetails;

        private RelayCommand _viewReportCommand;

        /// <summary>
        /// ViewReport has no CanExecute, so this command is always enabled.
        /// </summary>
        public RelayCommand ViewReportCommand => _viewReportCommand ?? (_viewReportCommand = new RelayCommand(ViewReport));

        /// <summary>
        /// Maps the two severity texts to a colour key in SeverityKpi. Every assignment goes
        /// through the property, so a matched rating raises two notifications: one for the default
        /// and one for the match. Both texts are read through the entity properties, so with no
        /// entity both are null and the default stands. For example, Potential "Serious" with
        /// Actual "Minor" gives KPI.ResolutionAtRisk1, because Serious is tested before Minor.
        /// </summary>
        private void GetSeverity()
        {
            // This default is kept when neither rating matches any branch, for example when a
            // rating is null or "NA".
            SeverityKpi = KPI.ConfirmedRating;
            // Checks run from High down and the first match wins, so the stronger of the two
            // ratings decides. For example, Potential "Low" with Actual "High" gives KPI.High.
            // Only exact, case-sensitive text matches count.
            if (PotentialSeverity == "High" || ActualSeverity == "High")
            {
                SeverityKpi = KPI.High;
            }
            else if (PotentialSeverity == "Medium" || ActualSeverity == "Medium")
            {
                SeverityKpi = KPI.Medium;
            }
            else if (PotentialSeverity == "Low" || ActualSeverity == "Low")
            {
                SeverityKpi = KPI.Low;
            }
            else if (PotentialSeverity == "Very Serious" || ActualSeverity == "Very Serious")
            {
                // "Very Serious" and the ratings below are reached only when neither rating is
                // High, Medium or Low, and run from Very Serious down to Minor in the same way.
                SeverityKpi = KPI.ResolutionComplete;
            }
            else if (PotentialSeverity == "Serious" || ActualSeverity == "Serious")
            {
                SeverityKpi = KPI.ResolutionAtRisk1;
            }
            else if (PotentialSeverity == "Moderate" || ActualSeverity == "Moderate")
            {
                SeverityKpi = KPI.MajorIssue1;
            }
            else if (PotentialSeverity == "Minor" || ActualSeverity == "Minor")
            {
                SeverityKpi = KPI.Standard1;
            }
            
        }

        /// <summary>
        /// Chooses the status text, colour key and short code from IsDeleted and StatusId. StatusId
        /// is compared as a string with the value EnumsHelper.GetKeyValue returns for each
        /// HazOccReportStatus member, in the order closed, in review, open. With no entity
        /// IsDeleted reads false, so only the StatusId tests decide. It runs once from
        /// OnInitialised, and setting StatusId, Status or IsDeleted later does not call it again.
        /// </summary>
        private void GetReportStatus()
        {
            // Fallback colour for a status id that matches none of the known states.
            ReportStatusKPI = KPI.ResolutionIssue;
            // The displayed status starts as the entity's text and is replaced only for deleted
            // reports.
            _reportStatus = Status;
            // Deleted is checked first, so a deleted report shows "DL" whatever its StatusId
            // holds.
            if (IsDeleted)
            {
                // Only the field changes here. The single notification for ReportStatus is raised
                // at the end of the method.
                _reportStatus = "Deleted";
                ReportStatusKPI = KPI.ResolutionOverdue;
                ReportStatusShortCode = "DL";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportClosed))
            {
                ReportStatusKPI = KPI.ResolutionAtRisk;
                ReportStatusShortCode = "RC";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ReportInReview))
            {
                ReportStatusKPI = KPI.MajorIssue;
                ReportStatusShortCode = "RR";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.OpenReport))
            {
                ReportStatusKPI = KPI.Standard;
                ReportStatusShortCode = "OR";
            }

            // _reportStatus is written to the field directly, so the binding has to be told about
            // it here.
            RaisePropertyChanged(() => ReportStatus);
        }

        /// <summary>
        /// Related events are those of a saved report.
        /// </summary>
        private bool CanViewRelatedEvents()
        {
            // A blank or whitespace identifier disables the command. Identifier is read through
            // the entity property, so a missing entity disables it as well.
            return !string.IsNullOrWhiteSpace(Identifier);
        }

        private void ViewRelatedEvents()
        {
            // SelectedIncidentId is this report's identifier and ParentReportId comes from the
            // entity. ParentId is this view model's ID from the base class, not the ParentId
            // property.
            var hazOcsParameter = new HazOcsParameter()
            {
                SelectedIncidentId = Identifier,
                ParentReportId = ParentReportId,
                VesselId = VesselId,
                ParentId = ID
            };
            // Passes this view model's navigation context, so the related-events view opens within
            // it.
            VMService.ModuleNavigationService.HazOcs.NavigateViewRelatedEventsView(NavigationContext,
                hazOcsParameter);
        }
        private void ViewReport()
        {
            // The IncidentFilter members are set with no null check, so this relies on a new
            // HazOccPreviewResponse parameter already holding an IncidentFilter.
            var hazOcsParameter = new HazOcsParameter();
            // The menu item carries the vessel id as its identifier with type HazOcs, and the
            // vessel list below holds that one vessel.
            hazOcsParameter.IncidentFilter.UserMenuItem = new UserMenuItem() { Identifier = VesselId, UserMenuItemType = UserMenuItemType.HazOcs};
            hazOcsParameter.IncidentFilter.VesselIds = new List<string>() { VesselId };
            // The search is narrowed to the parent report on this vessel.
            hazOcsParameter.IncidentFilter.IncidentIds = new List<string>() { ParentReportId };
            // With a parent incident date the search window runs from one day before it to 30 days
            // after. For example, a date of 10 March gives 9 March to 9 April. Without a date the
            // window runs from one year ago to one month ahead of now.
            hazOcsParameter.IncidentFilter.StartDateTime = ParentIncidentDate.HasValue ? ParentIncidentDate.Value.AddDays(-1) : DateTime.Now.AddYears(-1);
            // Both fallback bounds use local time from DateTime.Now, read separately for start and
            // end.
            hazOcsParameter.IncidentFilter.EndDateTime = ParentIncidentDate.HasValue ? ParentIncidentDate.Value.AddDays(30) : DateTime.Now.AddMonths(1);
            // The parent's ship reference number is also used as search text, so the list opens on
            // that report.
            hazOcsParameter.HazOccSearchText = ParentShipReferenceNumber;
            // Unlike ViewRelatedEvents, this call takes no navigation context.
            VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOcsParameter);
        }

        /// <summary>
        /// Releases the callback, the workflow detail and the completed-by list, in that order,
        /// before the base class cleans up. The fields are cleared directly, so no change
        /// notification is raised for ApplicableWorkflowDetail or
        /// HazoccReportCompletedByUserDetails.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the callback releases whatever subscribed to it, so this view model does
            // not keep that subscriber alive.
            OnSelectedCraftChanged = null;
            if (_applicableWorkflowDetail != null)
            {
                _applicableWorkflowDetail = null;
            }

            if (_hazoccReportCompletedByUserDetails != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list also sees it empty.
                _hazoccReportCompletedByUserDetails.Clear();
                _hazoccReportCompletedByUserDetails = null;
            }

            // Base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }

        #region EntityProperties

        /// <summary>
        /// Both navigation commands use this value as the vessel filter, and ViewReport also uses
        /// it as the menu item identifier.
        /// </summary>
        public string VesselId
        {
            // Reads return null when there is no entity. Writes are ignored when there is no
            // entity.
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // The report is marked dirty only on a real change. The change notification is
                    // raised even when the value is unchanged.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// CanViewRelatedEvents and ViewRelatedEvents both read this. A blank value keeps the
        /// related-events command disabled.
        /// </summary>
        public string Identifier
        {
            get => Entity?.Identifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }
        /// <summary>
        /// The report's own reference. ViewReport searches by ParentShipReferenceNumber instead.
        /// </summary>
        public string ShipReferenceNumber
        {
            get => Entity?.ShipReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipReferenceNumber, value))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }

        /// <summary>
        /// One of the ids passed to IncidentCommon in OnInitialised. Changing it later does not
        /// rebuild IncidentCommon.
        /// </summary>
        public string TypeId
        {
            get => Entity?.TypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// Compared as text in OnInitialised to decide IsPotentialSeverity.
        /// </summary>
        public string Type
        {
            get => Entity?.Type;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Passed to IncidentCommon together with TypeId, StatusId and VesselType.
        /// </summary>
        public string CategoryId
        {
            get => Entity?.CategoryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get => Entity?.Category;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public string ClassId
        {
            get => Entity?.ClassId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassId, value))
                    {
                        Entity.ClassId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassId);
                }
            }
        }

        public string Class
        {
            get => Entity?.Class;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Class, value))
                    {
                        Entity.Class = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Class);
                }
            }
        }

        /// <summary>
        /// Compared by GetReportStatus with the status keys and also passed to IncidentCommon. Both
        /// happen only during OnInitialised.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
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
        /// Copied into ReportStatus by GetReportStatus unless the report is deleted. The copy does
        /// not follow later writes here.
        /// </summary>
        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Equals on nullable dates treats two equal values, or two nulls, as no change, so neither
        /// marks the report dirty.
        /// </summary>
        public DateTime? IncidentDate
        {
            get => Entity?.IncidentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }

        public DateTime? ReportDate
        {
            get => Entity?.ReportDate;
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

        /// <summary>
        /// Read as text by GetSeverity, together with PotentialSeverity.
        /// </summary>
        public string ActualSeverity
        {
            get => Entity?.ActualSeverity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverity, value))
                    {
                        Entity.ActualSeverity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverity);
                }
            }
        }

        /// <summary>
        /// When IncidentCommon.IsSafeObs is true, OnInitialised overwrites this with "NA" on the
        /// entity itself, bypassing this setter.
        /// </summary>
        public string PotentialSeverity
        {
            get => Entity?.PotentialSeverity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverity, value))
                    {
                        Entity.PotentialSeverity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotentialSeverity);
                }
            }
        }

        /// <summary>
        /// Together with HasChildReports this sets IsChildParentAvailable. It is also the first
        /// test before ParentRecordDetail is built in OnInitialised.
        /// </summary>
        public bool HasParent
        {
            // With no entity this reads false rather than null. The other bool properties behave
            // the same way.
            get => Entity != null && Entity.HasParent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasParent, value))
                    {
                        Entity.HasParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasParent);
                }
            }
        }

        public bool HasChildReports
        {
            get => Entity != null && Entity.HasChildReports;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasChildReports, value))
                    {
                        Entity.HasChildReports = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasChildReports);
                }
            }
        }

        /// <summary>
        /// Fourth argument to IncidentCommon in OnInitialised.
        /// </summary>
        public string VesselType
        {
            get => Entity?.VesselType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        public DateTime? MsqCommentDate
        {
            get => Entity?.MsqCommentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqCommentDate);
                }
            }
        }

        public DateTime? FleetManagerCommentDate
        {
            get => Entity?.FleetManagerCommentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerCommentDate);
                }
            }
        }

        /// <summary>
        /// GetReportStatus checks this before any status id, so a deleted report never gets the
        /// open, review or closed code.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null && Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// The severity ids are kept alongside the severity texts, but only the texts are read by
        /// GetSeverity.
        /// </summary>
        public string ActualSeverityId
        {
            get => Entity?.ActualSeverityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        public string PotentialSeverityId
        {
            get => Entity?.PotentialSeverityId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }

        /// <summary>
        /// Nullable, so it reads null both when the entity holds no count and when there is no
        /// entity. Equals treats null to null as unchanged.
        /// </summary>
        public int? MappedDefectCount
        {
            get => Entity?.MappedDefectCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedDefectCount, value))
                    {
                        Entity.MappedDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedDefectCount);
                }
            }
        }

        public string ReopenAuthorisedBy
        {
            get => Entity?.ReopenAuthorisedBy;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReopenAuthorisedBy, value))
                    {
                        Entity.ReopenAuthorisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenAuthorisedBy);
                }
            }
        }

        public string ReopenComments
        {
            get => Entity?.ReopenComments;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReopenComments, value))
                    {
                        Entity.ReopenComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenComments);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get => Entity?.ClosedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised turns this into the WorkRelated text once. Later writes here leave
        /// WorkRelated as it was.
        /// </summary>
        public bool IsWorkRelated
        {
            get => Entity != null && Entity.IsWorkRelated;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsWorkRelated, value))
                    {
                        Entity.IsWorkRelated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWorkRelated);
                }
            }
        }

        /// <summary>
        /// Sent by both commands: as ParentReportId for related events, and as the only incident id
        /// in the ViewReport filter.
        /// </summary>
        public string ParentReportId
        {
            get => Entity?.ParentReportId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        /// <summary>
        /// Used as search text in ViewReport and as the first part of ParentRecordDetail.
        /// </summary>
        public string ParentShipReferenceNumber
        {
            get => Entity?.ParentShipReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentShipReferenceNumber, value))
                    {
                        Entity.ParentShipReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentShipReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Second part of ParentRecordDetail. A blank value leaves that label unset.
        /// </summary>
        public string ParentCategory
        {
            get => Entity?.ParentCategory;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentCategory, value))
                    {
                        Entity.ParentCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentCategory);
                }
            }
        }

        public int ChildCount
        {
            // With no entity this reads 0.
            get => Entity != null ? Entity.ChildCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChildCount, value))
                    {
                        Entity.ChildCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChildCount);
                }
            }
        }

        /// <summary>
        /// Anchors the date window that ViewReport searches. When it is null, that method falls
        /// back to a window around the current time.
        /// </summary>
        public DateTime? ParentIncidentDate
        {
            get => Entity?.ParentIncidentDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentIncidentDate, value))
                    {
                        Entity.ParentIncidentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentIncidentDate);
                }
            }
        }

        public string AppId
        {
            get => Entity?.AppId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        public string ApplicationName
        {
            get => Entity?.ApplicationName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApplicationName, value))
                    {
                        Entity.ApplicationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicationName);
                }
            }
        }

        public string ReportTitle
        {
            get => Entity?.ReportTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        #endregion

        /// <summary>
        /// Derives every display-only field from the entity in one pass, right after construction.
        /// Most flags are written to their fields and then notified once, while IncidentCommon, the
        /// status KPI and the parent label go through their setters. IncidentCommon must be
        /// assigned before its flags are read, and the safe-observation overwrite happens after the
        /// entity's PotentialSeverity has already been passed to nothing else here.
        /// </summary>
        private void OnInitialised()
        {
            // Related-report links are available when the report has either a parent or children.
            _isChildParentAvailable = HasChildReports || HasParent;
            RaisePropertyChanged(() => IsChildParentAvailable);
            // Exact text match on the type name, so a change in spelling or case turns this off.
            _isPotentialSeverity = Type == "Observation" || Type == "Near Miss";
            RaisePropertyChanged(() => IsPotentialSeverity);

            // Status is worked out before IncidentCommon is built, and it does not depend on it.
            GetReportStatus();
            // IncidentCommon is built from the current ids, so it reflects the entity as loaded at
            // this point.
            IncidentCommon = new IncidentCommon(TypeId, StatusId, CategoryId, VesselType);
            if (IncidentCommon != null)
            {
                // Actual severity shows for accident or illness reports, as IncidentCommon
                // classifies them.
                _showActualSeverity = IncidentCommon.IsAccidentIncident || IncidentCommon.IsIllnessReport;
                RaisePropertyChanged(() => ShowActualSeverity);
                // IncidentCommon makes this test itself, separately from the text match on Type
                // that sets IsPotentialSeverity.
                _showPotentialSeverity = IncidentCommon.IsObservationOrNearMs;
                RaisePropertyChanged(() => ShowPotentialSeverity);

                if (IncidentCommon.IsSafeObs)
                {
                    // This writes to the entity directly rather than through PotentialSeverity.
                    // Because of that it neither marks the report dirty nor raises a change
                    // notification.
                    Entity.PotentialSeverity = "NA";
                }
            }

            // Entity is read directly here, so this method needs a non-null entity.
            _workRelated = Entity.IsWorkRelated ? "Yes" : "No";
            RaisePropertyChanged(() => WorkRelated);

            // The parent detail is set only when both parts are present. Otherwise
            // ParentRecordDetail keeps its previous value.
            if (HasParent && !string.IsNullOrWhiteSpace(ParentShipReferenceNumber)
                          && !string.IsNullOrWhiteSpace(ParentCategory))
            {
                // For example, reference "SR-12" and category "Injury" give "SR-12 [Injury]".
                ParentRecordDetail = ParentShipReferenceNumber + " [" + ParentCategory + "]";
            }

        }

      

        /// <summary>
        /// The setter notifies on every assignment, even when the same instance is assigned again.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set
            {
                _incidentCommon = value;
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

        /// <summary>
        /// Not filled by this class. Callers set it, and Cleanup clears the field behind it.
        /// </summary>
        public HazOccApplicableWorkflowDetail ApplicableWorkflowDetail
        {
            get { return _applicableWorkflowDetail; }
            set
            {
                _applicableWorkflowDetail = value;
                RaisePropertyChanged(() => ApplicableWorkflowDetail);
            }
        }

        /// <summary>
        /// Only replacing the list raises a notification. Adding to or removing from it does not.
        /// </summary>
        public List<HazoccReportCompletedByUserDetail> HazoccReportCompletedByUserDetails
        {
            get { return _hazoccReportCompletedByUserDetails; }
            set
            {
                _hazoccReportCompletedByUserDetails = value;
                RaisePropertyChanged(() => HazoccReportCompletedByUserDetails);
            }
        }

        /// <summary>
        /// OnInitialised sets this once from HasParent and HasChildReports, but it can be
        /// overwritten afterwards through this setter.
        /// </summary>
        public bool IsChildParentAvailable
        {
            get { return _isChildParentAvailable; }
            set
            {
                _isChildParentAvailable = value;
                RaisePropertyChanged(() => IsChildParentAvailable);
            }
        }

        public KPI ReportStatusKPI
        {
            get { return _reportStatusKPI; }
            set
            {
                _reportStatusKPI = value;
                RaisePropertyChanged(() => ReportStatusKPI);
            }
        }

        public bool IsPotentialSeverity
        {
            get { return _isPotentialSeverity; }
            set
            {
                _isPotentialSeverity = value;
                RaisePropertyChanged(() => IsPotentialSeverity);
            }
        }

        public KPI SeverityKpi
        {
            get { return _severityKpi; }
            set
            {
                _severityKpi = value;
                RaisePropertyChanged(() => SeverityKpi);
            }
        }

        public string ReportStatusShortCode
        {
            get { return _reportStatusShortCode; }
            set
            {
                _reportStatusShortCode = value;
                RaisePropertyChanged(() => ReportStatusShortCode);
            }
        }

        /// <summary>
        /// Notifies on every set. GetReportStatus writes the field instead and notifies once at its
        /// end.
        /// </summary>
        public string ReportStatus
        {
            get { return _reportStatus; }
            set
            {
                _reportStatus = value;
                RaisePropertyChanged(() => ReportStatus);
            }
        }

        public bool ShowActualSeverity
        {
            get { return _showActualSeverity; }
            set
            {
                _showActualSeverity = value;
                RaisePropertyChanged(() => ShowActualSeverity);
            }
        }

        public bool ShowPotentialSeverity
        {
            get { return _showPotentialSeverity; }
            set
            {
                _showPotentialSeverity = value;
                RaisePropertyChanged(() => ShowPotentialSeverity);
            }
        }

        public string WorkRelated
        {
            get { return _workRelated; }
            set
            {
                _workRelated = value;
                RaisePropertyChanged(() => WorkRelated);
            }
        }

        public string ParentRecordDetail
        {
            get { return _parentRecordDetail; }
            set
            {
                _parentRecordDetail = value;
                RaisePropertyChanged(() => ParentRecordDetail);
            }
        }

        /// <summary>
        /// Stored only here, not on the entity, so setting it never marks the report dirty.
        /// ViewRelatedEvents sends ID, not this value, as its ParentId.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// True when the report was opened from the pending-actions list.
        /// </summary>
        public bool IsFromPendingActions
        {
            get { return _isFromPendingActions; }
            // MVVM Light's Set raises the notification only when the value changes, unlike the
            // other setters in this class, which notify on every write.
            set { Set(() => IsFromPendingActions, ref _isFromPendingActions, value); }
        }

        /// <summary>
        /// Tells the listeners in this navigation context that this report changed.
        /// </summary>
        public void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            // Sends through the global default messenger, so every recipient registered for this
            // message type receives it. The context id falls back to an empty string when there is
            // no navigation context.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<HazOccPreviewResponseViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }
    }
}

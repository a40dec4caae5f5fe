/*
 * Wraps an OfficeHazOccPreviewResponse so the UI can bind to a HazOcc report preview. Most public
 * properties read from the wrapped Entity and write changes back to it, marking the view model
 * dirty only when a value really changes. Construction always starts from a new, empty response
 * entity, then runs OnCreated followed by OnInitialised. OnInitialised derives display state once
 * from the entity's current fields: the status KPI, short code and text, the severity visibility
 * flags, the Yes/No work-related text and the parent record label. The entity-backed setters never
 * recompute that derived state. Each of them calls an optional partial Changing hook, which can
 * rewrite the incoming value, and a Changed hook that runs only after an actual change.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    /// <summary>
    /// Class represents a View Model that can be used for binding <see cref="OfficeHazOccPreviewResponse"/> with UI
    /// </summary>
    public partial class OfficeHazOccPreviewResponseViewModel : BaseEntityWrapper<OfficeHazOccPreviewResponse>
    {
        #region Constructor(s)

        /// <summary>
        /// Constructor to instantiate <see cref="OfficeHazOccPreviewResponseViewModel"/> with a new store procedure's response entity
        /// </summary>
        /// <param name="context">A set of information to assist with the navigation logic. This is commonly used for passing an id that identifies the item to be viewed.</param>
        /// <param name="isStartMarkingDirty">Mark model as changed so that user cannot navigate without seeing changes confirmation</param>
        public OfficeHazOccPreviewResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeHazOccPreviewResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it puts on the entity or the view model is already
            // in place when OnInitialised reads the fields to derive display state. Reversing the
            // two calls would derive from values OnCreated has not yet applied.
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods

        #region OnInitialised

        /// <summary>
        /// calls when ViewModel initialised
        /// </summary>
        private void OnInitialised()
        {
            // IsChildParentAvailable has only a getter, so its field is written here and the
            // change is announced by hand. The flag is true when the report has child reports, a
            // parent, or both.
            _isChildParentAvailable = HasChildReports || HasParent;
            RaisePropertyChanged(() => IsChildParentAvailable);

            // This is an exact, case-sensitive match on the type name: "Near Miss" gives true,
            // while "near miss" or a null Type gives false. This flag is separate from
            // ShowPotentialSeverity below, which comes from IncidentCommon instead.
            _isPotentialSeverity = Type == "Observation" || Type == "Near Miss";
            RaisePropertyChanged(() => IsPotentialSeverity);

            // GetReportStatus reads only IsDeleted, StatusId and Status, so running it before
            // IncidentCommon exists does not change its result.
            GetReportStatus();

            // IncidentCommon is built from TypeId, StatusId, CategoryId and VesselType as they
            // stand now, and is assigned through its setter so bindings are notified. Later
            // changes to any of those four properties do not rebuild it.
            IncidentCommon = new OfficeHazOccIncidentCommon(TypeId, StatusId, CategoryId, VesselType);

            if (IncidentCommon != null)
            {
                // Actual severity is shown when IncidentCommon reports IsAccidentIncident or
                // IsIllnessReport. Either flag alone is enough.
                _showActualSeverity = IncidentCommon.IsAccidentIncident || IncidentCommon.IsIllnessReport;
                RaisePropertyChanged(() => ShowActualSeverity);

                // Potential severity visibility follows IncidentCommon.IsObservationOrNearMs
                // alone, independent of the string test that set IsPotentialSeverity above.
                _showPotentialSeverity = IncidentCommon.IsObservationOrNearMs;
                RaisePropertyChanged(() => ShowPotentialSeverity);

                if (IncidentCommon.IsSafeObs)
                {
                    // This writes straight to the entity instead of through the PotentialSeverity
                    // property. As a result the view model is not marked dirty,
                    // OnPotentialSeverityChanging and OnPotentialSeverityChanged do not run, and
                    // no PropertyChanged is raised for PotentialSeverity.
                    Entity.PotentialSeverity = "NA";
                }
            }

            // Converts the boolean to display text: true gives "Yes" and false gives "No". It
            // reads Entity directly, bypassing the IsWorkRelated property, and is announced by
            // hand because WorkRelated is get-only.
            _workRelated = Entity.IsWorkRelated ? "Yes" : "No";
            RaisePropertyChanged(() => WorkRelated);

            // Parent Record Reference No. [Category]
            if (HasParent && !string.IsNullOrWhiteSpace(ParentShipReferenceNumber) && !string.IsNullOrWhiteSpace(ParentCategory))
            {
                // Built only when the report has a parent and both parts are non-blank. For
                // example, reference "A-7" and category "Cat" give "A-7 [Cat]". Otherwise
                // ParentRecordDetail keeps its current value, which is null on a new instance. It
                // is assigned through the setter, so bindings are notified.
                ParentRecordDetail = $"{ParentShipReferenceNumber} [{ParentCategory}]";
            }
        }

        #region GetReportStatus

        /// <summary>
        /// It will set the report status
        /// </summary>
        private void GetReportStatus()
        {
            // KPI.Closed is the fallback. A status id that matches none of the branches below, and
            // is not deleted, leaves the KPI at Closed.
            ReportStatusKPI = KPI.Closed;
            // The display text defaults to the entity's Status string, and only the deleted branch
            // replaces it. Every other branch changes just the KPI and the short code.
            _reportStatus = Status;

            // Deletion is checked first, so a deleted report shows "Deleted" and "DL" whatever its
            // StatusId. A deleted report carrying the Open status id never reaches the Open
            // branch.
            if (IsDeleted)
            {
                _reportStatus = "Deleted";
                ReportStatusKPI = KPI.Deleted;
                ReportStatusShortCode = "DL";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.ClosedAddedChanged))
            {
                // A StatusId equal to the key EnumsHelper gives for
                // HazOccReportStatus.ClosedAddedChanged maps to the Reopen KPI and code "RC". The
                // text still comes from Status.
                ReportStatusKPI = KPI.Reopen;
                ReportStatusShortCode = "RC";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Reopened))
            {
                // The Reopened status maps to the ReadyToReview KPI, not to Reopen, and to code
                // "RR".
                ReportStatusKPI = KPI.ReadyToReview;
                ReportStatusShortCode = "RR";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Open))
            {
                // Open maps to KPI.Open and code "OR". When no branch matches,
                // ReportStatusShortCode is not assigned, so it stays at its current value, which
                // is null on a new instance.
                ReportStatusKPI = KPI.Open;
                ReportStatusShortCode = "OR";
            }

            // ReportStatus is get-only and its field is written directly above, so this raise is
            // what tells bindings the text changed. ReportStatusKPI and ReportStatusShortCode
            // notify through their own setters.
            RaisePropertyChanged(() => ReportStatus);
        }

        #endregion

        #endregion

        #endregion

        #region Property Changed Methods

        #region VesselId

        /// <summary>
        /// Bindable Property VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                // Reads through to the wrapped entity. With no entity, this and every other
                // entity-backed getter return the type's default instead of throwing.
                return (Entity != null ? Entity.VesselId : default(string));
            }

            set
            {
                // With no entity, the write is ignored entirely: no hook, no dirty mark and no
                // notification. Every entity-backed setter below follows this same sequence.
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may replace it, so both the
                    // comparison and the stored value use the hook's result. If no part of the
                    // class implements a hook, calls to it do nothing.
                    OnVesselIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares values otherwise.
                    // Assigning the current value therefore skips the write, the dirty mark and
                    // the Changed hook.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // The dirty mark comes after the entity holds the new value, and the
                        // Changed hook runs after that. The hook therefore sees both the updated
                        // entity and the dirty state.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised on every set while an entity exists, even when the value was equal
                    // and nothing was stored. Bindings are notified even after a no-op assignment.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #endregion

        #region VesselName

        /// <summary>
        /// Bindable Property VesselName
        /// </summary>
        public string VesselName
        {
            get
            {
                return (Entity != null ? Entity.VesselName : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Nothing derived in OnInitialised reads VesselName, so changing it affects
                    // only this property and the entity field.
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        #endregion

        #region Identifier

        /// <summary>
        /// Bindable Property Identifier
        /// </summary>
        public string Identifier
        {
            get
            {
                return (Entity != null ? Entity.Identifier : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Identifier follows the same pass-through pattern, and no derived state in
                    // this class depends on it.
                    OnIdentifierChanging(ref value);
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                        OnIdentifierChanged();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        #endregion

        #region ShipReferenceNumber

        /// <summary>
        /// Bindable Property ShipReferenceNumber
        /// </summary>
        public string ShipReferenceNumber
        {
            get
            {
                return (Entity != null ? Entity.ShipReferenceNumber : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ShipReferenceNumber does not feed ParentRecordDetail, which is built only
                    // from ParentShipReferenceNumber and ParentCategory.
                    OnShipReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.ShipReferenceNumber, value))
                    {
                        Entity.ShipReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnShipReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ShipReferenceNumber);
                }
            }
        }

        #endregion

        #region TypeId

        /// <summary>
        /// Bindable Property TypeId
        /// </summary>
        public string TypeId
        {
            get
            {
                return (Entity != null ? Entity.TypeId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // IncidentCommon was built from TypeId during initialisation and is not
                    // rebuilt here. ShowActualSeverity and ShowPotentialSeverity keep the values
                    // derived from the earlier id.
                    OnTypeIdChanging(ref value);
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                        OnTypeIdChanged();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// Bindable Property Type
        /// </summary>
        public string Type
        {
            get
            {
                return (Entity != null ? Entity.Type : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // IsPotentialSeverity was derived from Type only once. Setting a new value
                    // here, such as "Near Miss", leaves that flag as it was.
                    OnTypeChanging(ref value);
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        #endregion

        #region CategoryId

        /// <summary>
        /// Bindable Property CategoryId
        /// </summary>
        public string CategoryId
        {
            get
            {
                return (Entity != null ? Entity.CategoryId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // CategoryId is another input to IncidentCommon and shares the same once-only
                    // derivation, so changing it does not refresh the severity visibility flags.
                    OnCategoryIdChanging(ref value);
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        #endregion

        #region Category

        /// <summary>
        /// Bindable Property Category
        /// </summary>
        public string Category
        {
            get
            {
                return (Entity != null ? Entity.Category : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Category describes this report. ParentRecordDetail uses ParentCategory, not
                    // this value.
                    OnCategoryChanging(ref value);
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        #endregion

        #region ClassId

        /// <summary>
        /// Bindable Property ClassId
        /// </summary>
        public string ClassId
        {
            get
            {
                return (Entity != null ? Entity.ClassId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ClassId follows the plain pass-through pattern and feeds no derived state
                    // here.
                    OnClassIdChanging(ref value);
                    if (!object.Equals(Entity.ClassId, value))
                    {
                        Entity.ClassId = value;
                        AddConditionalIsDirty();
                        OnClassIdChanged();
                    }
                    RaisePropertyChanged(() => ClassId);
                }
            }
        }

        #endregion

        #region Class

        /// <summary>
        /// Bindable Property Class
        /// </summary>
        public string Class
        {
            get
            {
                return (Entity != null ? Entity.Class : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Class follows the same pass-through pattern, stored separately from ClassId,
                    // so setting one does not touch the other.
                    OnClassChanging(ref value);
                    if (!object.Equals(Entity.Class, value))
                    {
                        Entity.Class = value;
                        AddConditionalIsDirty();
                        OnClassChanged();
                    }
                    RaisePropertyChanged(() => Class);
                }
            }
        }

        #endregion

        #region StatusId

        /// <summary>
        /// Bindable Property StatusId
        /// </summary>
        public string StatusId
        {
            get
            {
                return (Entity != null ? Entity.StatusId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // StatusId drove both IncidentCommon and the KPI and short code chosen in
                    // GetReportStatus, and neither is recomputed here. Setting the Open key after
                    // construction leaves ReportStatusKPI and ReportStatusShortCode unchanged.
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Bindable Property Status
        /// </summary>
        public string Status
        {
            get
            {
                return (Entity != null ? Entity.Status : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ReportStatus copied this text during initialisation unless the report was
                    // deleted. Later changes here are not reflected in ReportStatus.
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        #endregion

        #region IncidentDate

        /// <summary>
        /// Bindable Property IncidentDate
        /// </summary>
        public DateTime? IncidentDate
        {
            get
            {
                return (Entity != null ? Entity.IncidentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // Nullable dates are boxed for object.Equals, so null equals null. Two values
                    // with the same ticks count as equal even when their DateTimeKind differs, and
                    // that assignment skips the dirty mark.
                    OnIncidentDateChanging(ref value);
                    if (!object.Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                        OnIncidentDateChanged();
                    }
                    RaisePropertyChanged(() => IncidentDate);
                }
            }
        }

        #endregion

        #region ReportDate

        /// <summary>
        /// Bindable Property ReportDate
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                return (Entity != null ? Entity.ReportDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // ReportDate uses the same nullable-date comparison as IncidentDate.
                    OnReportDateChanging(ref value);
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        #endregion

        #region ActualSeverity

        /// <summary>
        /// Bindable Property ActualSeverity
        /// </summary>
        public string ActualSeverity
        {
            get
            {
                return (Entity != null ? Entity.ActualSeverity : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Whether this text is shown is governed by ShowActualSeverity, which this
                    // setter does not change.
                    OnActualSeverityChanging(ref value);
                    if (!object.Equals(Entity.ActualSeverity, value))
                    {
                        Entity.ActualSeverity = value;
                        AddConditionalIsDirty();
                        OnActualSeverityChanged();
                    }
                    RaisePropertyChanged(() => ActualSeverity);
                }
            }
        }

        #endregion

        #region PotentialSeverity

        /// <summary>
        /// Bindable Property PotentialSeverity
        /// </summary>
        public string PotentialSeverity
        {
            get
            {
                return (Entity != null ? Entity.PotentialSeverity : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Going through this setter runs both hooks, marks the view model dirty and
                    // raises notification, unlike the direct "NA" write in OnInitialised.
                    OnPotentialSeverityChanging(ref value);
                    if (!object.Equals(Entity.PotentialSeverity, value))
                    {
                        Entity.PotentialSeverity = value;
                        AddConditionalIsDirty();
                        OnPotentialSeverityChanged();
                    }
                    RaisePropertyChanged(() => PotentialSeverity);
                }
            }
        }

        #endregion

        #region HasParent

        /// <summary>
        /// Bindable Property HasParent
        /// </summary>
        public bool HasParent
        {
            get
            {
                return (Entity != null ? Entity.HasParent : default(bool));
            }

            set
            {
                if (Entity != null)
                {
                    // OnInitialised read HasParent both for IsChildParentAvailable and for the
                    // ParentRecordDetail guard. This setter refreshes neither value.
                    OnHasParentChanging(ref value);
                    if (!object.Equals(Entity.HasParent, value))
                    {
                        Entity.HasParent = value;
                        AddConditionalIsDirty();
                        OnHasParentChanged();
                    }
                    RaisePropertyChanged(() => HasParent);
                }
            }
        }

        #endregion

        #region HasChildReports

        /// <summary>
        /// Bindable Property HasChildReports
        /// </summary>
        public bool HasChildReports
        {
            get
            {
                return (Entity != null ? Entity.HasChildReports : default(bool));
            }

            set
            {
                if (Entity != null)
                {
                    // HasChildReports fed IsChildParentAvailable at initialisation. Turning it off
                    // here leaves that flag true if it was true.
                    OnHasChildReportsChanging(ref value);
                    if (!object.Equals(Entity.HasChildReports, value))
                    {
                        Entity.HasChildReports = value;
                        AddConditionalIsDirty();
                        OnHasChildReportsChanged();
                    }
                    RaisePropertyChanged(() => HasChildReports);
                }
            }
        }

        #endregion

        #region VesselType

        /// <summary>
        /// Bindable Property VesselType
        /// </summary>
        public string VesselType
        {
            get
            {
                return (Entity != null ? Entity.VesselType : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // VesselType is the fourth input to IncidentCommon and, like the ids, does not
                    // cause it to be rebuilt.
                    OnVesselTypeChanging(ref value);
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                        OnVesselTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        #endregion

        #region MsqCommentDate

        /// <summary>
        /// Bindable Property MsqCommentDate
        /// </summary>
        public DateTime? MsqCommentDate
        {
            get
            {
                return (Entity != null ? Entity.MsqCommentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // MsqCommentDate uses the same nullable-date comparison as IncidentDate and
                    // feeds no derived state here.
                    OnMsqCommentDateChanging(ref value);
                    if (!object.Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        AddConditionalIsDirty();
                        OnMsqCommentDateChanged();
                    }
                    RaisePropertyChanged(() => MsqCommentDate);
                }
            }
        }

        #endregion

        #region FleetManagerCommentDate

        /// <summary>
        /// Bindable Property FleetManagerCommentDate
        /// </summary>
        public DateTime? FleetManagerCommentDate
        {
            get
            {
                return (Entity != null ? Entity.FleetManagerCommentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // FleetManagerCommentDate behaves like MsqCommentDate, and the two are stored
                    // independently.
                    OnFleetManagerCommentDateChanging(ref value);
                    if (!object.Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        AddConditionalIsDirty();
                        OnFleetManagerCommentDateChanged();
                    }
                    RaisePropertyChanged(() => FleetManagerCommentDate);
                }
            }
        }

        #endregion

        #region IsDeleted

        /// <summary>
        /// Bindable Property IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return (Entity != null ? Entity.IsDeleted : default(bool));
            }

            set
            {
                if (Entity != null)
                {
                    // The deleted check in GetReportStatus ran only once. Setting true here does
                    // not switch ReportStatus to "Deleted" or the short code to "DL".
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        #region ActualSeverityId

        /// <summary>
        /// Bindable Property ActualSeverityId
        /// </summary>
        public string ActualSeverityId
        {
            get
            {
                return (Entity != null ? Entity.ActualSeverityId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ActualSeverityId and the ActualSeverity text are separate entity fields, so
                    // setting one leaves the other as it was.
                    OnActualSeverityIdChanging(ref value);
                    if (!object.Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                        OnActualSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        #endregion

        #region PotentialSeverityId

        /// <summary>
        /// Bindable Property PotentialSeverityId
        /// </summary>
        public string PotentialSeverityId
        {
            get
            {
                return (Entity != null ? Entity.PotentialSeverityId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // Likewise, PotentialSeverityId is independent of the PotentialSeverity text,
                    // including the "NA" value OnInitialised may have written.
                    OnPotentialSeverityIdChanging(ref value);
                    if (!object.Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        AddConditionalIsDirty();
                        OnPotentialSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }

        #endregion

        #region MappedDefectCount

        /// <summary>
        /// Bindable Property MappedDefectCount
        /// </summary>
        public int? MappedDefectCount
        {
            get
            {
                return (Entity != null ? Entity.MappedDefectCount : default(int?));
            }

            set
            {
                if (Entity != null)
                {
                    // Under object.Equals, null and 0 differ for int?, so changing from null to 0
                    // counts as a change and marks the view model dirty.
                    OnMappedDefectCountChanging(ref value);
                    if (!object.Equals(Entity.MappedDefectCount, value))
                    {
                        Entity.MappedDefectCount = value;
                        AddConditionalIsDirty();
                        OnMappedDefectCountChanged();
                    }
                    RaisePropertyChanged(() => MappedDefectCount);
                }
            }
        }

        #endregion

        #region ReopenAuthorisedBy

        /// <summary>
        /// Bindable Property ReopenAuthorisedBy
        /// </summary>
        public string ReopenAuthorisedBy
        {
            get
            {
                return (Entity != null ? Entity.ReopenAuthorisedBy : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ReopenAuthorisedBy follows the plain pass-through pattern, with no effect on
                    // the status KPI.
                    OnReopenAuthorisedByChanging(ref value);
                    if (!object.Equals(Entity.ReopenAuthorisedBy, value))
                    {
                        Entity.ReopenAuthorisedBy = value;
                        AddConditionalIsDirty();
                        OnReopenAuthorisedByChanged();
                    }
                    RaisePropertyChanged(() => ReopenAuthorisedBy);
                }
            }
        }

        #endregion

        #region ReopenComments

        /// <summary>
        /// Bindable Property ReopenComments
        /// </summary>
        public string ReopenComments
        {
            get
            {
                return (Entity != null ? Entity.ReopenComments : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ReopenComments likewise feeds no derived state and is stored as given, or as
                    // rewritten by its Changing hook.
                    OnReopenCommentsChanging(ref value);
                    if (!object.Equals(Entity.ReopenComments, value))
                    {
                        Entity.ReopenComments = value;
                        AddConditionalIsDirty();
                        OnReopenCommentsChanged();
                    }
                    RaisePropertyChanged(() => ReopenComments);
                }
            }
        }

        #endregion

        #region ClosedDate

        /// <summary>
        /// Bindable Property ClosedDate
        /// </summary>
        public DateTime? ClosedDate
        {
            get
            {
                return (Entity != null ? Entity.ClosedDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // ClosedDate uses the nullable-date comparison and does not influence
                    // ReportStatusKPI, which depends only on StatusId and IsDeleted.
                    OnClosedDateChanging(ref value);
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                        OnClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        #endregion

        #region IsWorkRelated

        /// <summary>
        /// Bindable Property IsWorkRelated
        /// </summary>
        public bool IsWorkRelated
        {
            get
            {
                return (Entity != null ? Entity.IsWorkRelated : default(bool));
            }

            set
            {
                if (Entity != null)
                {
                    // The "Yes"/"No" WorkRelated text was set during initialisation and is not
                    // refreshed when this flag changes.
                    OnIsWorkRelatedChanging(ref value);
                    if (!object.Equals(Entity.IsWorkRelated, value))
                    {
                        Entity.IsWorkRelated = value;
                        AddConditionalIsDirty();
                        OnIsWorkRelatedChanged();
                    }
                    RaisePropertyChanged(() => IsWorkRelated);
                }
            }
        }

        #endregion

        #region ParentReportId

        /// <summary>
        /// Bindable Property ParentReportId
        /// </summary>
        public string ParentReportId
        {
            get
            {
                return (Entity != null ? Entity.ParentReportId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ParentReportId is not part of ParentRecordDetail, which uses only the parent
                    // reference number and category.
                    OnParentReportIdChanging(ref value);
                    if (!object.Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                        OnParentReportIdChanged();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        #endregion

        #region ParentShipReferenceNumber

        /// <summary>
        /// Bindable Property ParentShipReferenceNumber
        /// </summary>
        public string ParentShipReferenceNumber
        {
            get
            {
                return (Entity != null ? Entity.ParentShipReferenceNumber : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ParentRecordDetail was built from this value during initialisation. Changing
                    // it, even to blank, leaves the label as it was.
                    OnParentShipReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.ParentShipReferenceNumber, value))
                    {
                        Entity.ParentShipReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnParentShipReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ParentShipReferenceNumber);
                }
            }
        }

        #endregion

        #region ParentCategory

        /// <summary>
        /// Bindable Property ParentCategory
        /// </summary>
        public string ParentCategory
        {
            get
            {
                return (Entity != null ? Entity.ParentCategory : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ParentCategory is the bracketed part of ParentRecordDetail and, like the
                    // reference number, is read only once.
                    OnParentCategoryChanging(ref value);
                    if (!object.Equals(Entity.ParentCategory, value))
                    {
                        Entity.ParentCategory = value;
                        AddConditionalIsDirty();
                        OnParentCategoryChanged();
                    }
                    RaisePropertyChanged(() => ParentCategory);
                }
            }
        }

        #endregion

        #region ChildCount

        /// <summary>
        /// Bindable Property ChildCount
        /// </summary>
        public int ChildCount
        {
            get
            {
                return (Entity != null ? Entity.ChildCount : default(int));
            }

            set
            {
                if (Entity != null)
                {
                    // ChildCount is separate from HasChildReports. Setting it to 0 leaves
                    // HasChildReports and IsChildParentAvailable as they were.
                    OnChildCountChanging(ref value);
                    if (!object.Equals(Entity.ChildCount, value))
                    {
                        Entity.ChildCount = value;
                        AddConditionalIsDirty();
                        OnChildCountChanged();
                    }
                    RaisePropertyChanged(() => ChildCount);
                }
            }
        }

        #endregion

        #region ParentIncidentDate

        /// <summary>
        /// Bindable Property ParentIncidentDate
        /// </summary>
        public DateTime? ParentIncidentDate
        {
            get
            {
                return (Entity != null ? Entity.ParentIncidentDate : default(DateTime?));
            }

            set
            {
                if (Entity != null)
                {
                    // ParentIncidentDate follows the nullable-date pattern and is independent of
                    // IncidentDate.
                    OnParentIncidentDateChanging(ref value);
                    if (!object.Equals(Entity.ParentIncidentDate, value))
                    {
                        Entity.ParentIncidentDate = value;
                        AddConditionalIsDirty();
                        OnParentIncidentDateChanged();
                    }
                    RaisePropertyChanged(() => ParentIncidentDate);
                }
            }
        }

        #endregion

        #region AppId

        /// <summary>
        /// Bindable Property AppId
        /// </summary>
        public string AppId
        {
            get
            {
                return (Entity != null ? Entity.AppId : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // AppId follows the plain pass-through pattern and feeds no derived state
                    // here.
                    OnAppIdChanging(ref value);
                    if (!object.Equals(Entity.AppId, value))
                    {
                        Entity.AppId = value;
                        AddConditionalIsDirty();
                        OnAppIdChanged();
                    }
                    RaisePropertyChanged(() => AppId);
                }
            }
        }

        #endregion

        #region ApplicationName

        /// <summary>
        /// Bindable Property ApplicationName
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return (Entity != null ? Entity.ApplicationName : default(string));
            }

            set
            {
                if (Entity != null)
                {
                    // ApplicationName is stored independently of AppId, so changing one does not
                    // update the other.
                    OnApplicationNameChanging(ref value);
                    if (!object.Equals(Entity.ApplicationName, value))
                    {
                        Entity.ApplicationName = value;
                        AddConditionalIsDirty();
                        OnApplicationNameChanged();
                    }
                    RaisePropertyChanged(() => ApplicationName);
                }
            }
        }

        #endregion

        #region IncidentCommon

        /// <summary>
        /// _incidentCommon is null until OnInitialised assigns it, so anything reading
        /// IncidentCommon earlier, such as OnCreated, sees null.
        /// </summary>
        private OfficeHazOccIncidentCommon _incidentCommon;

        /// <summary>
        /// Bindable Property Model <see cref="OfficeHazOccIncidentCommon"/> 
        /// </summary>
        public OfficeHazOccIncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            // Stored through Set rather than on the entity. Unlike the entity-backed setters, it
            // does not call AddConditionalIsDirty.
            set { Set(() => IncidentCommon, ref _incidentCommon, value); }
        }

        #endregion

        #region IsChildParentAvailable

        /// <summary>
        /// _isChildParentAvailable is written only in OnInitialised, where the change is announced
        /// by hand.
        /// </summary>
        private bool _isChildParentAvailable;

        /// <summary>
        /// Bindable Property Model <see cref="bool"/> 
        /// </summary>
        public bool IsChildParentAvailable
        {
            // There is no setter, so bindings cannot change it and it stays at its initialisation
            // value.
            get { return _isChildParentAvailable; }
        }

        #endregion

        #region IsFromPendingActions

        /// <summary>
        /// _isFromPendingActions is not derived during initialisation and holds whatever is
        /// assigned through IsFromPendingActions.
        /// </summary>
        private bool _isFromPendingActions;

        /// <summary>
        /// Bindable Property Model <see cref="bool"/> 
        /// </summary>
        public bool IsFromPendingActions
        {
            get { return _isFromPendingActions; }
            // It goes through Set like the other view-model-only properties and is not stored on
            // the entity.
            set { Set(() => IsFromPendingActions, ref _isFromPendingActions, value); }
        }

        #endregion

        #region ReportStatusKPI

        /// <summary>
        /// _reportStatusKPI holds the enum default until GetReportStatus assigns it, which always
        /// happens during construction.
        /// </summary>
        private KPI _reportStatusKPI;

        /// <summary>
        /// Bindable Property Model <see cref="KPI"/> 
        /// </summary>
        public KPI ReportStatusKPI
        {
            get { return _reportStatusKPI; }
            // GetReportStatus assigns through this setter, so the KPI notifies on its own,
            // separately from the hand-raised ReportStatus.
            set { Set(() => ReportStatusKPI, ref _reportStatusKPI, value); }
        }

        #endregion

        #region IsPotentialSeverity

        private bool _isPotentialSeverity;

        /// <summary>
        /// Bindable Property Model <see cref="bool"/> 
        /// </summary>
        public bool IsPotentialSeverity
        {
            get { return _isPotentialSeverity; }
        }

        #endregion

        #region SeverityKpi

        /// <summary>
        /// Unlike ReportStatusKPI, _severityKpi is not assigned anywhere in the initialisation
        /// steps shown here.
        /// </summary>
        private KPI _severityKpi;

        /// <summary>
        /// Bindable Property Model <see cref="KPI"/> 
        /// </summary>
        public KPI SeverityKpi
        {
            get { return _severityKpi; }
            set { Set(() => SeverityKpi, ref _severityKpi, value); }
        }

        #endregion

        #region ReportStatusShortCode

        /// <summary>
        /// _reportStatusShortCode is set only by the deleted, reopen, ready-to-review and open
        /// branches, and stays null otherwise.
        /// </summary>
        private string _reportStatusShortCode;

        /// <summary>
        /// Bindable Property Model <see cref="string"/> 
        /// </summary>
        public string ReportStatusShortCode
        {
            get { return _reportStatusShortCode; }
            set { Set(() => ReportStatusShortCode, ref _reportStatusShortCode, value); }
        }

        #endregion

        #region ReportStatus

        /// <summary>
        /// _reportStatus is written directly in GetReportStatus, which raises the change itself.
        /// </summary>
        private string _reportStatus;

        /// <summary>
        /// Bindable Property Model <see cref="string"/> 
        /// </summary>
        public string ReportStatus
        {
            // Get-only, so the status text can change only by re-deriving it inside the class.
            get { return _reportStatus; }
        }

        #endregion

        #region ShowActualSeverity

        /// <summary>
        /// _showActualSeverity is written only inside the IncidentCommon block of OnInitialised and
        /// stays false otherwise.
        /// </summary>
        private bool _showActualSeverity;

        /// <summary>
        /// Bindable Property Model <see cref="bool"/> 
        /// </summary>
        public bool ShowActualSeverity
        {
            get { return _showActualSeverity; }
        }

        #endregion

        #region ShowPotentialSeverity

        /// <summary>
        /// _showPotentialSeverity follows the same rule as _showActualSeverity, keyed to
        /// IsObservationOrNearMs.
        /// </summary>
        private bool _showPotentialSeverity;

        /// <summary>
        /// Bindable Property Model <see cref="bool"/> 
        /// </summary>
        public bool ShowPotentialSeverity
        {
            get { return _showPotentialSeverity; }
        }

        #endregion

        #region WorkRelated

        /// <summary>
        /// _workRelated is always "Yes" or "No" after construction, because OnInitialised assigns
        /// it unconditionally.
        /// </summary>
        private string _workRelated;

        /// <summary>
        /// Bindable Property Model <see cref="string"/> 
        /// </summary>
        public string WorkRelated
        {
            get { return _workRelated; }
        }

        #endregion

        #region ParentRecordDetail

        /// <summary>
        /// _parentRecordDetail stays null unless the parent guard in OnInitialised passes or a
        /// caller sets it.
        /// </summary>
        private string _parentRecordDetail;

        /// <summary>
        /// Bindable Property Model <see cref="string"/> 
        /// </summary>
        public string ParentRecordDetail
        {
            get { return _parentRecordDetail; }
            set { Set(() => ParentRecordDetail, ref _parentRecordDetail, value); }
        }

        #endregion

        #endregion
        /// <summary>
        /// Each Changing hook takes the incoming value by ref and runs before the equality check.
        /// Each Changed hook runs only after the entity was written and the view model marked
        /// dirty, and before PropertyChanged.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnIdentifierChanging(ref string value);
        partial void OnIdentifierChanged();
        partial void OnShipReferenceNumberChanging(ref string value);
        partial void OnShipReferenceNumberChanged();
        partial void OnTypeIdChanging(ref string value);
        partial void OnTypeIdChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnClassIdChanging(ref string value);
        partial void OnClassIdChanged();
        partial void OnClassChanging(ref string value);
        partial void OnClassChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a Changing implementation can replace the value
        /// with null or another date before it is compared.
        /// </summary>
        partial void OnIncidentDateChanging(ref DateTime? value);
        partial void OnIncidentDateChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnActualSeverityChanging(ref string value);
        partial void OnActualSeverityChanged();
        partial void OnPotentialSeverityChanging(ref string value);
        partial void OnPotentialSeverityChanged();
        /// <summary>
        /// The bool hooks receive the value by ref too, so a Changing implementation can flip it
        /// before the entity comparison.
        /// </summary>
        partial void OnHasParentChanging(ref bool value);
        partial void OnHasParentChanged();
        partial void OnHasChildReportsChanging(ref bool value);
        partial void OnHasChildReportsChanged();
        partial void OnVesselTypeChanging(ref string value);
        partial void OnVesselTypeChanged();
        partial void OnMsqCommentDateChanging(ref DateTime? value);
        partial void OnMsqCommentDateChanged();
        partial void OnFleetManagerCommentDateChanging(ref DateTime? value);
        partial void OnFleetManagerCommentDateChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnActualSeverityIdChanging(ref string value);
        partial void OnActualSeverityIdChanged();
        partial void OnPotentialSeverityIdChanging(ref string value);
        partial void OnPotentialSeverityIdChanged();
        /// <summary>
        /// MappedDefectCount's hook works on int?, so null is a distinct input from 0.
        /// </summary>
        partial void OnMappedDefectCountChanging(ref int? value);
        partial void OnMappedDefectCountChanged();
        partial void OnReopenAuthorisedByChanging(ref string value);
        partial void OnReopenAuthorisedByChanged();
        partial void OnReopenCommentsChanging(ref string value);
        partial void OnReopenCommentsChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        partial void OnIsWorkRelatedChanging(ref bool value);
        partial void OnIsWorkRelatedChanged();
        partial void OnParentReportIdChanging(ref string value);
        partial void OnParentReportIdChanged();
        partial void OnParentShipReferenceNumberChanging(ref string value);
        partial void OnParentShipReferenceNumberChanged();
        partial void OnParentCategoryChanging(ref string value);
        partial void OnParentCategoryChanged();
        /// <summary>
        /// ChildCount's hook works on a plain int, so it never receives null.
        /// </summary>
        partial void OnChildCountChanging(ref int value);
        partial void OnChildCountChanged();
        partial void OnParentIncidentDateChanging(ref DateTime? value);
        partial void OnParentIncidentDateChanged();
        partial void OnAppIdChanging(ref string value);
        partial void OnAppIdChanged();
        /// <summary>
        /// ApplicationName's pair completes the set, with one Changing and one Changed declaration
        /// for every entity-backed property above.
        /// </summary>
        partial void OnApplicationNameChanging(ref string value);
        partial void OnApplicationNameChanged();
    }
}

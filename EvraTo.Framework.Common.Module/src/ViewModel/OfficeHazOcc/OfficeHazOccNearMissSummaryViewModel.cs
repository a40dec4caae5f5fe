/*
 * Wraps a near-miss summary entity for editing and saving. The constructor creates an empty entity
 * and hands it to the base wrapper, and each public property reads from and writes to that entity.
 * Every setter runs the same steps: the partial Changing hook may adjust the value, the value is
 * compared with the stored one, and only on a real change is it written, the wrapper marked dirty
 * and the Changed hook run, before the property notification is raised. CreateValidation registers
 * two rules, ExecuteSave hands the entity to VesselHazoccService, and SetClosureComments derives
 * the two read-only closure properties from the comment fields.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;

using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccNearMissSummaryViewModel : BaseEntityWrapper<OfficeHazOccNearMissSummary>
    {
        #region Properties

        /// <summary>
        /// Same setter pattern as every entity-backed property in this class. A null Entity makes
        /// the setter a no-op. The Changing hook may rewrite the value first. Only a real change
        /// marks the wrapper dirty and fires the Changed hook. The notification is raised whenever
        /// Entity is set, changed or not.
        /// </summary>
        public string ImrId
        {
            // Reading never throws when no entity is attached: the getter returns null instead of
            // touching Entity.
            get
            {
                return this.Entity != null ? Entity.ImrId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The value is passed by ref, so an implemented hook can replace what gets
                    // compared and stored. Without an implementation of this partial method, C#
                    // drops the call and the value passes through unchanged.
                    this.OnImrIdChanging(ref value);

                    // object.Equals on strings is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and marks the wrapper dirty, while null to null
                    // does not.
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        // Dirty marking comes before the Changed hook, so a hook that reads the
                        // wrapper's dirty state already sees this edit.
                        base.AddConditionalIsDirty();
                        // Runs only after the entity holds the new value, so the hook reads the
                        // updated property and not the old one.
                        this.OnImrIdChanged();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity. No validation rule and no derived value depend on it
        /// in this class.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselIdChanging(ref value);

                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Nullable, so the editor can show an empty date. CreateValidation rejects the empty
        /// state, which makes this field required.
        /// </summary>
        public DateTime? ReportDate
        {
            get
            {
                // The cast gives the conditional a Nullable<DateTime> type, so a missing Entity
                // reads as null.
                return Entity != null ? Entity.ReportDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook can also turn a date into null, and the required-date rule then
                    // reports the property as blank.
                    this.OnReportDateChanging(ref value);

                    // Nullable dates are compared by value. Null against null counts as equal and
                    // does not mark the wrapper dirty.
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        base.AddConditionalIsDirty();
                        this.OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        /// <summary>
        /// Uses the same pattern as ReportDate, but no validation rule covers it, so null is
        /// accepted here.
        /// </summary>
        public DateTime? UpdatedDate
        {
            get
            {
                return Entity != null ? Entity.UpdatedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUpdatedDateChanging(ref value);

                    if (!object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        base.AddConditionalIsDirty();
                        this.OnUpdatedDateChanged();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        /// <summary>
        /// A string property with no validation. Any value, empty or whitespace included, is stored
        /// as given.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return Entity != null ? Entity.CreatedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCreatedByChanging(ref value);

                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        base.AddConditionalIsDirty();
                        this.OnCreatedByChanged();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Kept apart from ReportDate. No rule checks it, and no rule compares it with the report
        /// date, so one date may come before or after the other.
        /// </summary>
        public DateTime? NearMissDateTime
        {
            get
            {
                return Entity != null ? Entity.NearMissDateTime : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNearMissDateTimeChanging(ref value);

                    // DateTime equality compares ticks only, not Kind, so a UTC and a local value
                    // with the same ticks count as equal and leave the dirty state and the stored
                    // Kind unchanged.
                    if (!object.Equals(Entity.NearMissDateTime, value))
                    {
                        Entity.NearMissDateTime = value;
                        base.AddConditionalIsDirty();
                        this.OnNearMissDateTimeChanged();
                    }
                    RaisePropertyChanged(() => NearMissDateTime);
                }
            }
        }

        /// <summary>
        /// A plain string reference, stored without any check on its format or on whether it
        /// exists.
        /// </summary>
        public string ParentReportId
        {
            get
            {
                return Entity != null ? Entity.ParentReportId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnParentReportIdChanging(ref value);

                    if (!object.Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        base.AddConditionalIsDirty();
                        this.OnParentReportIdChanged();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        /// <summary>
        /// Stored independently of Classification. Setting the id does not update the text, so the
        /// two can drift apart unless a hook or the caller keeps them in step.
        /// </summary>
        public string ClassificationId
        {
            get
            {
                return Entity != null ? Entity.ClassificationId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnClassificationIdChanging(ref value);

                    if (!object.Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        base.AddConditionalIsDirty();
                        this.OnClassificationIdChanged();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        /// <summary>
        /// Text stored next to ClassificationId. Nothing here derives it from the id or checks it
        /// against the id.
        /// </summary>
        public string Classification
        {
            get
            {
                return Entity != null ? Entity.Classification : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnClassificationChanging(ref value);

                    if (!object.Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        base.AddConditionalIsDirty();
                        this.OnClassificationChanged();
                    }
                    RaisePropertyChanged(() => Classification);
                }
            }
        }

        public string ShipRefNo
        {
            get
            {
                return Entity != null ? Entity.ShipRefNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnShipRefNoChanging(ref value);

                    if (!object.Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        base.AddConditionalIsDirty();
                        this.OnShipRefNoChanged();
                    }
                    RaisePropertyChanged(() => ShipRefNo);
                }
            }
        }

        /// <summary>
        /// Optional string. No rule in CreateValidation requires a severity.
        /// </summary>
        public string PotentialSeverityId
        {
            get
            {
                return Entity != null ? Entity.PotentialSeverityId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPotentialSeverityIdChanging(ref value);

                    if (!object.Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        base.AddConditionalIsDirty();
                        this.OnPotentialSeverityIdChanged();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }

        /// <summary>
        /// RoleId and RoleName are separate entity fields, and setting one leaves the other as it
        /// was.
        /// </summary>
        public string RoleId
        {
            get
            {
                return Entity != null ? Entity.RoleId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRoleIdChanging(ref value);

                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        base.AddConditionalIsDirty();
                        this.OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return Entity != null ? Entity.RoleName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRoleNameChanging(ref value);

                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        base.AddConditionalIsDirty();
                        this.OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// The user id and the user name below are stored separately, and no code here keeps them
        /// consistent.
        /// </summary>
        public string ObservationRaisedByUserID
        {
            get
            {
                return Entity != null ? Entity.ObservationRaisedByUserID : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnObservationRaisedByUserIDChanging(ref value);

                    if (!object.Equals(Entity.ObservationRaisedByUserID, value))
                    {
                        Entity.ObservationRaisedByUserID = value;
                        base.AddConditionalIsDirty();
                        this.OnObservationRaisedByUserIDChanged();
                    }
                    RaisePropertyChanged(() => ObservationRaisedByUserID);
                }
            }
        }

        public string ObservationRaisedByUserName
        {
            get
            {
                return Entity != null ? Entity.ObservationRaisedByUserName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnObservationRaisedByUserNameChanging(ref value);

                    if (!object.Equals(Entity.ObservationRaisedByUserName, value))
                    {
                        Entity.ObservationRaisedByUserName = value;
                        base.AddConditionalIsDirty();
                        this.OnObservationRaisedByUserNameChanged();
                    }
                    RaisePropertyChanged(() => ObservationRaisedByUserName);
                }
            }
        }

        /// <summary>
        /// One of the two validated fields: null, empty or whitespace-only text makes the property
        /// invalid.
        /// </summary>
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDescriptionChanging(ref value);

                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        base.AddConditionalIsDirty();
                        this.OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Stored on its own. Setting a closed date does not change ClosureComments or
        /// IsClosureCommentVisible.
        /// </summary>
        public DateTime? ClosedDate
        {
            get
            {
                return Entity != null ? Entity.ClosedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnClosedDateChanging(ref value);

                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        base.AddConditionalIsDirty();
                        this.OnClosedDateChanged();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        /// <summary>
        /// Feeds the derived closure comment, and takes precedence over FleetManagerComments.
        /// Setting it does not refresh ClosureComments by itself; that happens only in
        /// SetClosureComments.
        /// </summary>
        public string MsqComments
        {
            // Returns the raw stored text with no trimming. SetClosureComments tests it for
            // whitespace itself.
            get
            {
                return Entity != null ? Entity.MsqComments : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMsqCommentsChanging(ref value);

                    if (!object.Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        base.AddConditionalIsDirty();
                        this.OnMsqCommentsChanged();
                    }
                    RaisePropertyChanged(() => MsqComments);
                }
            }
        }

        /// <summary>
        /// Used for the closure comment only when MsqComments is null, empty or whitespace.
        /// </summary>
        public string FleetManagerComments
        {
            get
            {
                return Entity != null ? Entity.FleetManagerComments : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFleetManagerCommentsChanging(ref value);

                    if (!object.Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        base.AddConditionalIsDirty();
                        this.OnFleetManagerCommentsChanged();
                    }
                    RaisePropertyChanged(() => FleetManagerComments);
                }
            }
        }

        /// <summary>
        /// Pass-through string with no validation and no effect on the derived closure properties.
        /// </summary>
        public string ReportTypeId
        {
            get
            {
                return Entity != null ? Entity.ReportTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnReportTypeIdChanging(ref value);

                    if (!object.Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        base.AddConditionalIsDirty();
                        this.OnReportTypeIdChanged();
                    }
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        /// <summary>
        /// Optional string, stored as given and not validated.
        /// </summary>
        public string InvestigateName
        {
            get
            {
                return Entity != null ? Entity.InvestigateName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnInvestigateNameChanging(ref value);

                    if (!object.Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        base.AddConditionalIsDirty();
                        this.OnInvestigateNameChanged();
                    }
                    RaisePropertyChanged(() => InvestigateName);
                }
            }
        }

        /// <summary>
        /// Derived value with no setter. SetClosureComments is the only place that assigns it, and
        /// it is not stored on the entity.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// Read-only to bindings. It is built from MsqComments or FleetManagerComments and is not
        /// written back to the entity.
        /// </summary>
        public string ClosureComments
        {
            get { return _closureComments; }
        }

        /// <summary>
        /// True when either comment source has non-whitespace text. Assigned only in
        /// SetClosureComments.
        /// </summary>
        private bool _isClosureCommentVisible;
        /// <summary>
        /// Read-only to bindings. Views can bind to it to hide the closure comment when neither
        /// source has text.
        /// </summary>
        public bool IsClosureCommentVisible
        {
            get { return _isClosureCommentVisible; }
        }

        #endregion

        /// <summary>
        /// OnCreated runs before OnInitialised, so partial hooks see a created entity before
        /// initialisation.
        /// </summary>
        public OfficeHazOccNearMissSummaryViewModel(INavigationContext context,
                                                      bool isStartMarkingDirty)
            : base(new OfficeHazOccNearMissSummary(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the new entity, so the hook can already
            // read and set the properties.
            this.OnCreated();

            // Called last, once the entity and the creation hook are in place.
            this.OnInitialised();
        }

        /// <summary>
        /// The token is passed straight to the service, and the service response is returned
        /// unchanged with no post-processing.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeHazOccNearMissSummary>> ExecuteSave(OfficeHazOccNearMissSummary entity,
                                                          CancellationToken token)
        {
            // A failing or cancelled service call is not caught here, so its exception reaches
            // whoever awaits ExecuteSave.
            UpdateResponse<OfficeHazOccNearMissSummary> response = await VMService.DataService.VesselHazoccService.SaveOfficeHazOccNearMissSummary(entity, token);

            return response;
        }

        /// <summary>
        /// ReportDate must hold a value, and Description must contain non-whitespace text. An empty
        /// string means the property is valid.
        /// </summary>
        private void CreateValidation()
        {
            // HasValue is the only test, so any date, DateTime.MinValue included, passes the rule.
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);
            // Whitespace-only text such as "   " fails, because IsNullOrWhiteSpace is used rather
            // than a plain null check.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Derives the closure comment, preferring MsqComments over FleetManagerComments. Example:
        /// MsqComments "  " with FleetManagerComments "Done" gives visible = true and
        /// ClosureComments = "Done". MsqComments "Checked" with FleetManagerComments "Done" gives
        /// "Checked".
        /// </summary>
        private void SetClosureComments()
        {
            // Example: both sources null, or one empty and the other whitespace, gives false, so
            // the closure comment is hidden.
            _isClosureCommentVisible = !string.IsNullOrWhiteSpace(MsqComments) || !string.IsNullOrWhiteSpace(FleetManagerComments);
            // When both sources are blank, _closureComments keeps its previous value and is only
            // hidden through the visibility flag.
            if (_isClosureCommentVisible)
            {
                // The chosen text is stored untrimmed, so MsqComments "  Checked " is shown with
                // its spaces. Whitespace-only MsqComments is skipped in favour of
                // FleetManagerComments.
                _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;
            }
            // Both fields have no setters, so the changes must be announced here explicitly for
            // bindings to update.
            RaisePropertyChanged(() => ClosureComments);
            // Raised after ClosureComments, so by the time either notification fires both derived
            // fields hold their final values.
            RaisePropertyChanged(() => IsClosureCommentVisible);
        }
        /// <summary>
        /// Each property has a Changing and a Changed partial hook declared without a body.
        /// Changing runs on every set while an entity is attached, and Changed runs only after a
        /// real change has been written and marked dirty.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        /// <summary>
        /// The date hooks take DateTime? by ref, so a hook may clear a date to null as well as move
        /// it.
        /// </summary>
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnNearMissDateTimeChanging(ref DateTime? value);
        partial void OnNearMissDateTimeChanged();
        partial void OnParentReportIdChanging(ref string value);
        partial void OnParentReportIdChanged();
        partial void OnClassificationIdChanging(ref string value);
        partial void OnClassificationIdChanged();
        partial void OnClassificationChanging(ref string value);
        partial void OnClassificationChanged();
        partial void OnShipRefNoChanging(ref string value);
        partial void OnShipRefNoChanged();
        partial void OnPotentialSeverityIdChanging(ref string value);
        partial void OnPotentialSeverityIdChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnObservationRaisedByUserIDChanging(ref string value);
        partial void OnObservationRaisedByUserIDChanged();
        partial void OnObservationRaisedByUserNameChanging(ref string value);
        partial void OnObservationRaisedByUserNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        partial void OnMsqCommentsChanging(ref string value);
        partial void OnMsqCommentsChanged();
        partial void OnFleetManagerCommentsChanging(ref string value);
        partial void OnFleetManagerCommentsChanged();
        partial void OnReportTypeIdChanging(ref string value);
        partial void OnReportTypeIdChanged();
        partial void OnInvestigateNameChanging(ref string value);
        partial void OnInvestigateNameChanged();
    }
}

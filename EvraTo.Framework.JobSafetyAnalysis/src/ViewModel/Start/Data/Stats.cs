/*
 * Bindable record of one status step in a job tracker: status text and date, description,
 * responsible person and role, tracker and current status, visibility, an optional JSA status, and
 * details of a reopen. Every property writes through the base class's Set with an expression
 * naming the property and ignores Set's result, so each setter only stores the value under that
 * property's name. There is no logic beyond storage: TrackerStatus and CurrentStatus start as
 * NotStarted and IsVisible starts true, while every other field starts at its type default (null,
 * 0 or false).
 */
using static EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    using System;

    /// <summary>
    /// Takes an INavigationContext only to pass it straight to BaseViewModel.
    /// </summary>
    public class Stats : BaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// The field is spelled _alternationCount but the property is AlterationCount, and the Set
        /// expression uses the property, so bindings must name AlterationCount.
        /// </summary>
        private int _alternationCount;
        private string _status;
        private DateTime? _statusDate;
        /// <summary>
        /// Both statuses start as NotStarted, so a new instance reads as not started before any
        /// data is assigned.
        /// </summary>
        private TrackerStatus _trackerStatus = TrackerStatus.NotStarted;
        private TrackerStatus _currentStatus = TrackerStatus.NotStarted;
        private string _description;
        private string _responsiblePerson;
        private string _responsibleRole;
        /// <summary>
        /// A new step is visible by default and is hidden only when something sets this to false.
        /// </summary>
        private bool _isVisible = true;
        /// <summary>
        /// Null means no JSA status has been assigned to this step.
        /// </summary>
        private Nullable<EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus> _jsaStatus;

        #endregion

        #region Ctor

        public Stats(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region Public properties

        public int AlterationCount
        {
            get => this._alternationCount;
            set => Set(() => this.AlterationCount, ref this._alternationCount, value);
        }

        public string Status
        {
            get => this._status;
            set => Set(() => this.Status, ref this._status, value);
        }

        public DateTime? StatusDate
        {
            get => this._statusDate;
            set => Set(() => this.StatusDate, ref this._statusDate, value);
        }

        public string Description
        {
            get => this._description;
            set => Set(() => this.Description, ref this._description, value);
        }

        public string ResponsiblePerson
        {
            get => this._responsiblePerson;
            set => Set(() => this.ResponsiblePerson, ref this._responsiblePerson, value);
        }

        public string ResponsibleRole
        {
            get => this._responsibleRole;
            set => Set(() => this.ResponsibleRole, ref this._responsibleRole, value);
        }

        /// <summary>
        /// The property has the same name as its enum type; C#'s rule for that case lets
        /// TrackerStatus.NotStarted in the field initializers still resolve to the enum member.
        /// </summary>
        public TrackerStatus TrackerStatus
        {
            get => this._trackerStatus;
            set => Set(() => this.TrackerStatus, ref this._trackerStatus, value);
        }

        public TrackerStatus CurrentStatus
        {
            get => this._currentStatus;
            set => Set(() => this.CurrentStatus, ref this._currentStatus, value);
        }

        public bool IsVisible
        {
            get => this._isVisible;
            set => Set(() => this.IsVisible, ref this._isVisible, value);
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus? JsaStatus
        {
            get => this._jsaStatus;
            set => Set(() => this.JsaStatus, ref this._jsaStatus, value);
        }

        #region ReOpen

        /// <summary>
        /// The reopen fields start at null or false, so IsReopened reads false and ReopenedDate has
        /// no value until they are filled in.
        /// </summary>
        private string _reopenRoleId;
        private string _reopenRoleName;
        private string _reopenupdateById;
        private string _reopenUpdateBy;
        private DateTime? _reopenedDate;
        private bool _isReopened;

        public string ReopenRoleId
        {
            get => this._reopenRoleId;
            set => Set(() => this.ReopenRoleId, ref this._reopenRoleId, value);
        }

        public string ReopenRoleName
        {
            get => this._reopenRoleName;
            set => Set(() => this.ReopenRoleName, ref this._reopenRoleName, value);
        }

        public string ReopenUpdateById
        {
            get => this._reopenupdateById;
            // The backing field is spelled _reopenupdateById, but the change is reported under
            // ReopenUpdateById.
            set => Set(() => this.ReopenUpdateById, ref this._reopenupdateById, value);
        }

        public string ReopenUpdateBy
        {
            get => this._reopenUpdateBy;
            set => Set(() => this.ReopenUpdateBy, ref this._reopenUpdateBy, value);
        }

        public DateTime? ReopenedDate
        {
            get => this._reopenedDate;
            set => Set(() => this.ReopenedDate, ref this._reopenedDate, value);
        }

        public bool IsReopened
        {
            get => this._isReopened;
            set => Set(() => this.IsReopened, ref this._isReopened, value);
        }

        /// <summary>
        /// AuditLogComment sits in the ReOpen region but has no link to IsReopened; it is stored
        /// independently.
        /// </summary>
        private string _auditLogComment;
        public string AuditLogComment
        {
            get => this._auditLogComment;
            set => Set(() => this.AuditLogComment, ref this._auditLogComment, value);
        }
        #endregion

        #endregion
    }
}

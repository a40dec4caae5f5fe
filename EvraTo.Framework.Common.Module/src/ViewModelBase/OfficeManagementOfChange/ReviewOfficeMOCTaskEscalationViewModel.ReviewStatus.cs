/*
 * Holds the reviewer's approve toggle, comment and chosen status for an escalation in fields
 * rather than in the wrapped entity. Each setter runs its handler only when Set reports a new
 * value. The comment and status handlers mark the view model dirty and notify ExternalChanges, and
 * GetSaveObject reads these values.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange
{
    public partial class ReviewOfficeMOCTaskEscalationViewModel : OfficeMOCTaskEscalationViewModel
    {

        #region Fields

        #endregion

        #region Public Properties

        public bool ApproveStatus
        {
            get { return _approveStatus; }
            set
            {
                // The toggle handler assigns ReviewStatusId through its setter. When that status
                // really changes, both handlers run, so AddIsDirty and RaiseExternalChanges are
                // called twice.
                if (Set(() => ApproveStatus, ref _approveStatus, value))
                    OnApproveStatusChanged();
            }
        }

        public string ReviewComment
        {
            get { return _reviewComment; }
            set
            {
                if (Set(() => ReviewComment, ref _reviewComment, value))
                    OnReviewCommentChanged();
            }
        }

        public string ReviewStatusId
        {
            get { return _reviewStatusId; }
            set
            {
                if (Set(() => ReviewStatusId, ref _reviewStatusId, value))
                    OnReviewStatusIdChanged();
            }
        }

        #endregion

        #region Public Methods
        public ReviewOfficeMOCTaskEscalationViewModel(OfficeMOCTaskEscalation entity, INavigationContext context) : base(entity, context)
        {
            // Order matters: the default is applied first for a blank or pending status, then an
            // already decided status overrides it. Both write the fields directly, so loading
            // marks nothing dirty and raises no external change.
            SetDefaultReviewStatusId();
            SetApproverComments();
        }

        #endregion Public Methods
        #region Methods

        private void OnReviewCommentChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnReviewStatusIdChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }
        /// <summary>
        /// Returns the IsDirty flag that AddIsDirty sets in the change handlers.
        /// </summary>
        public bool CheckIsDirty()
        {
            return IsDirty;
        }
        #endregion
    }
}

/*
 * Wraps one crew appraisal comment with its sequence number. The description is required only when
 * the comment is both mandatory and editable.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class CrewAppraisalCommentViewModel : BaseEntityWrapper<CrewAppraisalComment>
    {
        #region fields

        private bool _isMandatory;
        private bool _canEditComment;

        #endregion

        #region Properties only
        /// <summary>
        /// Returns null with no entity; the dirty mark is set only on a real change, and the notice
        /// is always raised.
        /// </summary>
        public int? SequenceNumber
        {
            get { return Entity?.SequenceNumber; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SequenceNumber, value))
                {
                    Entity.SequenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SequenceNumber);
            }
        }
        #endregion

        #region Methods

        private void CreateValidations()
        {
            // A non-mandatory or read-only comment may stay blank. Valid returns string.Empty.
            AddPropertyValidation(() => Description,
                () => IsMandatory && CanEditComment && string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank" : string.Empty);
        }
        #endregion
    }
}

/*
 * Wraps one closure reason entry. MlaIdReason and ReasonText pass through to the wrapped entity
 * using the same Changing, compare, dirty-mark, Changed and notify sequence as the answer wrapper,
 * while IsChecked is view-model-only. COWClosureQuestionDetailViewModel builds these through the
 * entity-taking constructor for its ReasonDetails.
 */
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWClosureQuestionReasonDetailViewModel : BaseEntityWrapper<COWClosureQuestionReasonDetail>
    {
        public string MlaIdReason
        {
            get { return Entity != null ? Entity.MlaIdReason : null; }
            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite value before it is compared and stored; PropertyChanged
                    // below is raised even when nothing changed, and with no Entity the assignment
                    // is ignored.
                    OnMlaIdReasonChanging(ref value);
                    if (!Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                        OnMlaIdReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }
        public string ReasonText
        {
            get { return Entity != null ? Entity.ReasonText : null; }
            set
            {
                if (Entity != null)
                {
                    // Same sequence as MlaIdReason: the possibly rewritten text is stored and
                    // marked dirty only if it differs from Entity.ReasonText.
                    OnReasonTextChanging(ref value);
                    if (!Equals(Entity.ReasonText, value))
                    {
                        Entity.ReasonText = value;
                        AddConditionalIsDirty();
                        OnReasonTextChanged();
                    }
                    RaisePropertyChanged(() => ReasonText);
                }
            }
        }

        /// <summary>
        /// Checked state is held only here, not copied into Entity, and setting it does not call
        /// AddConditionalIsDirty.
        /// </summary>
        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                Set(() => IsChecked, ref _isChecked, value);
            }
        }

        /// <summary>
        /// Builds a fresh entity and runs OnCreated then OnInitialised, both of which the
        /// entity-taking constructor below skips.
        /// </summary>
        public COWClosureQuestionReasonDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new COWClosureQuestionReasonDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }


        #region Restore & Delete
        #endregion

        #region Custom Methods
        #endregion

        #region Validation
        #endregion

        /// <summary>
        /// Optional hooks; if no other part of the partial class implements them, the setter calls
        /// are dropped.
        /// </summary>
        partial void OnMlaIdReasonChanging(ref string value);
        partial void OnMlaIdReasonChanged();
        partial void OnReasonTextChanging(ref string value);
        partial void OnReasonTextChanged();

        /// <summary>
        /// Uses the base defaults for an existing entity; IsChecked starts false.
        /// </summary>
        public COWClosureQuestionReasonDetailViewModel(COWClosureQuestionReasonDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }
    }
}

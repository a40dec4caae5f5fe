/*
 * Wraps an ApproveChangeRequest entity so its fields can be bound and edited while a change
 * request is approved. Each setter does nothing while Entity is null. Otherwise it lets a partial
 * Changing hook adjust the incoming value and compares the result with the stored one. Only on a
 * real change does it store the value, flag the wrapper dirty and call the partial Changed hook.
 * CreatePropertyValidations registers the rules that require a status and a comment. The
 * constructor always starts from a newly created entity rather than one passed in.
 */
#region Namespaces

using System;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

#endregion Namespaces

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class ApproveChangeRequestViewModel : BaseEntityWrapper<ApproveChangeRequest>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApproveChangeRequestViewModel"/> class.
        /// </summary>
        public ApproveChangeRequestViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new ApproveChangeRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has
            // stored the new entity, so any property a hook sets goes through the setters below
            // with Entity present.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors

        #region Properties

        public string MsaId
        {
            get
            {
                return Entity != null ? Entity.MsaId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                // The hook gets value by ref, so it can replace the incoming text before the
                // comparison; if no part of the class implements it, the call does nothing and
                // value is left as passed.
                OnMsaIdChanging(ref value);
                // object.Equals treats two nulls as equal and compares strings by content, so
                // setting "A" over "A", or null over null, stores nothing, marks nothing dirty and
                // skips OnMsaIdChanged.
                if (!object.Equals(Entity.MsaId, value))
                {
                    Entity.MsaId = value;
                    // Most fields use the conditional dirty flag, but Comment and SsmId always
                    // mark dirty, so editing them flags the request as changed even while marking
                    // is otherwise off.
                    AddConditionalIsDirty();
                    OnMsaIdChanged();
                }
                // The change notice is raised even when the value is unchanged or was altered by
                // OnMsaIdChanging, so bound controls pick up the final value.
                RaisePropertyChanged(() => MsaId);
            }
        }
        public string ModId
        {
            get
            {
                return Entity != null ? Entity.ModId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnModIdChanging(ref value);
                if (!object.Equals(Entity.ModId, value))
                {
                    Entity.ModId = value;
                    AddConditionalIsDirty();
                    OnModIdChanged();
                }
                RaisePropertyChanged(() => ModId);
            }
        }
        public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnCommentChanging(ref value);
                if (!object.Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    // Always marks dirty, unlike the other fields, so typing a comment flags the
                    // request as changed.
                    AddIsDirty();
                    // Runs only after the entity holds the new comment, so the Changed hook reads
                    // the updated value through the getter.
                    OnCommentChanged();
                }
                RaisePropertyChanged(() => Comment);
            }
        }
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : null;
            }
            set
            {
                if (Entity == null)
                    return;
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
        public string SsmId
        {
            get
            {
                return Entity != null ? Entity.SsmId : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnSsmIdChanging(ref value);
                if (!object.Equals(Entity.SsmId, value))
                {
                    Entity.SsmId = value;
                    AddIsDirty();
                    OnSsmIdChanged();
                }
                RaisePropertyChanged(() => SsmId);
            }
        }
        public Nullable<bool> BudgetInPlace
        {
            get
            {
                return Entity == null ? default(Nullable<bool>) : Entity.BudgetInPlace;
            }
            set
            {
                // While Entity is null the setter ignores the value, and the getter returns null.
                if (Entity == null)
                    return;
                OnBudgetInPlaceChanging(ref value);
                // Nullable<bool> has three states and each is boxed for the comparison, so moving
                // from false to null counts as a change and marks dirty, while null over null does
                // not.
                if (!object.Equals(Entity.BudgetInPlace, value))
                {
                    Entity.BudgetInPlace = value;
                    AddConditionalIsDirty();
                    OnBudgetInPlaceChanged();
                }
                RaisePropertyChanged(() => BudgetInPlace);
            }
        }
        public string EstCost
        {
            get
            {
                return Entity != null ? Entity.EstCost : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnEstCostChanging(ref value);
                // EstCost is held as text, so "10" and "10.0" compare as different values; setting
                // the second over the first stores it and marks the request dirty.
                if (!object.Equals(Entity.EstCost, value))
                {
                    Entity.EstCost = value;
                    AddConditionalIsDirty();
                    OnEstCostChanged();
                }
                RaisePropertyChanged(() => EstCost);
            }
        }
        public string EstCostCurr
        {
            get
            {
                return Entity != null ? Entity.EstCostCurr : null;
            }
            set
            {
                if (Entity == null)
                    return;
                OnEstCostCurrChanging(ref value);
                if (!object.Equals(Entity.EstCostCurr, value))
                {
                    Entity.EstCostCurr = value;
                    AddConditionalIsDirty();
                    OnEstCostCurrChanged();
                }
                RaisePropertyChanged(() => EstCostCurr);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each rule pairs a property with a function that reads the property when it is invoked,
        /// so validation sees the current StatusId or Comment, not the value at registration time.
        /// </summary>
        private void CreatePropertyValidations()
        {
            // An empty string means valid; null, empty or whitespace-only status and comment both
            // fail, so both are required before approval.
            AddPropertyValidation(() => StatusId, () => string.IsNullOrWhiteSpace(this.StatusId) ? "Please select any status type" : string.Empty);
            AddPropertyValidation(() => Comment, () => string.IsNullOrWhiteSpace(this.Comment) ? "Please Add Comments" : string.Empty);
        }

        #endregion Methods
        /// <summary>
        /// Changing hooks take the value by ref and run before the comparison; Changed hooks run
        /// only after a real change is stored. If no other part of the class implements one of
        /// them, calls to it do nothing.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnBudgetInPlaceChanging(ref Nullable<bool> value);
        partial void OnBudgetInPlaceChanged();
        partial void OnEstCostChanging(ref string value);
        partial void OnEstCostChanged();
        partial void OnEstCostCurrChanging(ref string value);
        partial void OnEstCostCurrChanged();
    }
}

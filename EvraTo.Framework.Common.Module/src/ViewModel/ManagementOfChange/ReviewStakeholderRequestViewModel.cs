/*
 * Wraps a ReviewStakeholderRequest entity so a view can edit four string fields, each forwarded to
 * the entity only while one is present. Every setter follows the same steps: a Changing hook that
 * may rewrite the incoming value, a store and Changed hook on a real change, then a
 * PropertyChanged notification. MsaId and ModId mark the record through AddConditionalIsDirty.
 * Comment and MoaIdStatus call AddIsDirty instead.
 */
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange
{
    public partial class ReviewStakeholderRequestViewModel : BaseEntityWrapper<ReviewStakeholderRequest>
    {
        #region Properties

        public string MsaId
        {
            // Returns null rather than throwing when no entity is wrapped.
            get => Entity?.MsaId;
            set
            {
                // Without an entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so the comparison and the stored value
                    // both use whatever it leaves there.
                    OnMsaIdChanging(ref value);

                    // Dirty marking and the changed hook run only on a real change; the
                    // PropertyChanged notification below runs always.
                    if (!Equals(Entity.MsaId, value))
                    {
                        Entity.MsaId = value;
                        AddConditionalIsDirty();
                        OnMsaIdChanged();
                    }

                    RaisePropertyChanged(() => MsaId);
                }
            }
        }

        public string ModId
        {
            get => Entity?.ModId;
            set
            {
                if (Entity != null)
                {
                    // Same sequence as MsaId: hook, compare, store with conditional dirty marking,
                    // then notify.
                    OnModIdChanging(ref value);

                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before both equality checks, so both checks see the adjusted
                    // value.
                    OnCommentChanging(ref value);

                    // The record is marked dirty whenever the comment actually changes,
                    // including the first comment typed into an empty field.
                    if (!Equals(Entity.Comment, value))
                    {
                        AddIsDirty();
                    }

                    // No AddConditionalIsDirty call here, so dirty marking for Comment depends
                    // only on the check above.
                    if (!Equals(Entity.Comment, value))
                    {
                        // Entity.Comment is unchanged between the two checks, so both give the
                        // same result for one assignment.
                        Entity.Comment = value;
                        OnCommentChanged();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public string MoaIdStatus
        {
            get => Entity?.MoaIdStatus;
            set
            {
                if (Entity != null)
                {
                    OnMoaIdStatusChanging(ref value);

                    // Same rule as Comment: the record is marked dirty whenever the status
                    // actually changes.
                    if (!Equals(Entity.MoaIdStatus, value))
                    {
                        AddIsDirty();
                    }

                    if (!Equals(Entity.MoaIdStatus, value))
                    {
                        Entity.MoaIdStatus = value;
                        OnMoaIdStatusChanged();
                    }

                    RaisePropertyChanged(() => MoaIdStatus);
                }
            }
        }

        #endregion Properties
        #region Constructors

        /// <summary>
        /// The base starts from a new empty ReviewStakeholderRequest, so Entity is non-null and
        /// setters take effect right away. isStartMarkingDirty is passed through to the base.
        /// </summary>
        public ReviewStakeholderRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReviewStakeholderRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors
        /// <summary>
        /// These partial methods have no body here, and a call to an unimplemented partial method
        /// does nothing, so each value passes through unchanged.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnMoaIdStatusChanging(ref string value);
        partial void OnMoaIdStatusChanged();
    }
}

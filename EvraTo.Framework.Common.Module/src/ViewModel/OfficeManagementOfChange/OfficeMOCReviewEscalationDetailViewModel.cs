/*
 * Wraps an office MOC review escalation detail entity, which the constructor creates fresh, and
 * exposes six of its string fields for binding. Every setter does nothing without an entity and
 * first lets a partial Changing hook rewrite the incoming value. Only on a real change does it
 * write the entity, mark the wrapper dirty through the conditional path and call the partial
 * Changed hook. PropertyChanged is raised after every set on an existing entity, whether or not
 * the value changed, and partial hooks left without a body are no-ops.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using EvraTo.Contracts.Custom.OfficeManagementOfChange;
    using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Marine.OfficeManagementOfChange;

    /* Wrapper for the Model, entity : OfficeMOCReviewEscalationDetail */

        /// <summary>
        /// OfficeMOCReviewEscalationDetailViewModel is a wrapper for the Model, entity : OfficeMOCReviewEscalationDetail

        /// </summary>
        public partial class OfficeMOCReviewEscalationDetailViewModel : BaseEntityWrapper<OfficeMOCReviewEscalationDetail>
        {
            #region Entity Properties

            /// <summary>
            /// 
            /// </summary>
            public string ModId
            {
                // Returns null instead of throwing when no entity is wrapped, and the other five
                // getters do the same.
                get { return Entity != null ? Entity.ModId : default(string); }
                set
                {
                    // Without an entity the value is discarded and no change notification is
                    // raised.
                    if (Entity != null)
                    {
                        // The hook runs first and can replace the value by ref, so the comparison
                        // and the stored value both use its result. If it turned " A " into "A"
                        // while the entity holds "A", nothing would be written.
                        OnModIdChanging(ref value);
                        // Static object equality compares strings by content, so null equals null.
                        // Null and an empty string differ, so setting a null field to "" counts as
                        // a change.
                        if (!Equals(Entity.ModId, value))
                        {
                            Entity.ModId = value;
                            // Dirty marking happens only inside this branch, after the entity
                            // already holds the new value.
                            AddConditionalIsDirty();
                            OnModIdChanged();
                        }
                        // Raised even when the value did not change, so a binding can pick up a
                        // value rewritten by the Changing hook.
                        RaisePropertyChanged(() => ModId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string MedId
            {
                get { return Entity != null ? Entity.MedId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnMedIdChanging(ref value);
                        if (!Equals(Entity.MedId, value))
                        {
                            Entity.MedId = value;
                            AddConditionalIsDirty();
                            OnMedIdChanged();
                        }
                        RaisePropertyChanged(() => MedId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string VesselId
            {
                get { return Entity != null ? Entity.VesselId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnVesselIdChanging(ref value);
                        // Same steps as ModId, so an unchanged vessel id neither marks dirty nor
                        // calls OnVesselIdChanged.
                        if (!Equals(Entity.VesselId, value))
                        {
                            Entity.VesselId = value;
                            AddConditionalIsDirty();
                            OnVesselIdChanged();
                        }
                        RaisePropertyChanged(() => VesselId);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string MoaIdStatus
            {
                get { return Entity != null ? Entity.MoaIdStatus : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnMoaIdStatusChanging(ref value);
                        if (!Equals(Entity.MoaIdStatus, value))
                        {
                            Entity.MoaIdStatus = value;
                            AddConditionalIsDirty();
                            OnMoaIdStatusChanged();
                        }
                        RaisePropertyChanged(() => MoaIdStatus);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string Comment
            {
                get { return Entity != null ? Entity.Comment : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnCommentChanging(ref value);
                        // Comment text is compared exactly, so a change in case or trailing spaces
                        // marks the wrapper dirty unless OnCommentChanging normalises it.
                        if (!Equals(Entity.Comment, value))
                        {
                            Entity.Comment = value;
                            AddConditionalIsDirty();
                            OnCommentChanged();
                        }
                        RaisePropertyChanged(() => Comment);
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public string MoaIdEscalationType
            {
                get { return Entity != null ? Entity.MoaIdEscalationType : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnMoaIdEscalationTypeChanging(ref value);
                        if (!Equals(Entity.MoaIdEscalationType, value))
                        {
                            Entity.MoaIdEscalationType = value;
                            AddConditionalIsDirty();
                            OnMoaIdEscalationTypeChanged();
                        }
                        RaisePropertyChanged(() => MoaIdEscalationType);
                    }
                }
            }

            #endregion

            /// <summary>
            /// Initializes a new instance of the OfficeMOCReviewEscalationDetailViewModel class.
            /// </summary>
            public OfficeMOCReviewEscalationDetailViewModel (INavigationContext context, bool isStartMarkingDirty)
                : base(new OfficeMOCReviewEscalationDetail(), context, true, isStartMarkingDirty, true)
            {
                // Runs after the base constructor has received the new entity, with OnCreated
                // before OnInitialised.
                OnCreated();
                OnInitialised();
            }
        /// <summary>
        /// These are declarations only and another part of the class may supply bodies. The
        /// Changing hooks receive the value by ref, so they can alter what is stored.
        /// </summary>
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnMedIdChanging(ref string value);
        partial void OnMedIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMoaIdStatusChanging(ref string value);
        partial void OnMoaIdStatusChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnMoaIdEscalationTypeChanging(ref string value);
        partial void OnMoaIdEscalationTypeChanged();
    }
}

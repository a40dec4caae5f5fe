/*
 * Wraps an office MOC review stakeholder request entity, created fresh in the constructor, and
 * exposes three string fields. MsaId and ModId skip the set without an entity and let the partial
 * Changing hook adjust the value. On a real change they store it, mark dirty conditionally and
 * call the Changed hook, and they raise PropertyChanged in every case. Comment differs in that it
 * marks dirty through AddIsDirty, before the entity is written.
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

    /* Wrapper for the Model, entity : OfficeMocReviewStakeholderRequest */

        /// <summary>
        /// OfficeMocReviewStakeholderRequestViewModel is a wrapper for the Model, entity : OfficeMocReviewStakeholderRequest

        /// </summary>
        public partial class OfficeMocReviewStakeholderRequestViewModel : BaseEntityWrapper<OfficeMocReviewStakeholderRequest>
        {
            #region Entity Properties

            /// <summary>
            /// 
            /// </summary>
            public string MsaId
            {
                // Returns null when no entity is wrapped.
                get { return Entity != null ? Entity.MsaId : default(string); }
                set
                {
                    if (Entity != null)
                    {
                        OnMsaIdChanging(ref value);
                        // Compared after OnMsaIdChanging, so a value the hook maps to the stored
                        // one changes nothing.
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

            /// <summary>
            /// 
            /// </summary>
            public string ModId
            {
                get { return Entity != null ? Entity.ModId : default(string); }
                set
                {
                    if (Entity != null)
                    {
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
                        // As in the other setters, the dirty mark is taken only when the text
                        // really differs from the stored comment, including a first entry.
                        if (!Equals(Entity.Comment, value))
                        {
                            // MsaId and ModId call AddConditionalIsDirty, but Comment uses
                            // AddIsDirty. It is called before Entity.Comment is updated and before
                            // OnCommentChanged runs.
                            AddIsDirty();
                        }
                        // Nothing between the two checks alters Entity.Comment or value, so this
                        // branch runs exactly when the dirty branch above did.
                        if (!Equals(Entity.Comment, value))
                        {
                            Entity.Comment = value;
                            OnCommentChanged();
                        }
                        // Raised after every set on an existing entity, even when the comment was
                        // unchanged.
                        RaisePropertyChanged(() => Comment);
                    }
                }
            }

            #endregion

            /// <summary>
            /// Initializes a new instance of the OfficeMocReviewStakeholderRequestViewModel class.
            /// </summary>
            public OfficeMocReviewStakeholderRequestViewModel (INavigationContext context, bool isStartMarkingDirty)
                : base(new OfficeMocReviewStakeholderRequest(), context, true, isStartMarkingDirty, true)
            {
                // OnCreated runs before OnInitialised, once the base constructor holds the new
                // entity.
                OnCreated();
                OnInitialised();
            }
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        /// <summary>
        /// These are declarations only, and an unimplemented hook is a no-op. OnCommentChanging can
        /// rewrite the comment by ref before either comparison.
        /// </summary>
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
    }
}

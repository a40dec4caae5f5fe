/*
 * Wraps a QuestionListAnswerResponse entity for binding and exposes each entity field as a
 * property that writes through to it. Every setter does nothing when there is no entity. Otherwise
 * it lets a partial Changing hook adjust the incoming value, marks the wrapper dirty and calls the
 * Changed hook only when the value really differs, and then raises PropertyChanged. After
 * construction, OnInitialised reads Param1 as JSON to set two flags, IsAttachmentRequired and
 * IsCommentRequired. These flags live only on the wrapper, not on the entity.
 */
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer
{
    public partial class QuestionListAnswerResponseViewModel : BaseEntityWrapper<QuestionListAnswerResponse>
    {
        #region Constructor
        private bool _isAttachmentRequired;
        private bool _isCommentRequired;

        /// <summary>
        /// Always starts from a new entity. OnInitialised runs after OnCreated, so it parses Param1
        /// as OnCreated left it.
        /// </summary>
        public QuestionListAnswerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new QuestionListAnswerResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region Public Properties

        public string MqlId
        {
            get { return Entity != null ? Entity.MqlId : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                // The hook gets the value by ref and may replace it; the comparison and the write
                // below use the replaced value. If no other part of this partial class implements
                // the hook, the call has no effect.
                OnMqlIdChanging(ref value);
                // An equal value leaves the dirty state and the Changed hook alone, but
                // PropertyChanged below is still raised.
                if (!Equals(Entity.MqlId, value))
                {
                    Entity.MqlId = value;
                    AddConditionalIsDirty();
                    OnMqlIdChanged();
                }
                RaisePropertyChanged(() => MqlId);
            }
        }

        public string MqaId
        {
            get { return Entity != null ? Entity.MqaId : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMqaIdChanging(ref value);
                if (!Equals(Entity.MqaId, value))
                {
                    Entity.MqaId = value;
                    AddConditionalIsDirty();
                    OnMqaIdChanged();
                }
                RaisePropertyChanged(() => MqaId);
            }
        }

        public string QalId
        {
            get { return Entity != null ? Entity.QalId : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnQalIdChanging(ref value);
                if (!Equals(Entity.QalId, value))
                {
                    Entity.QalId = value;
                    AddConditionalIsDirty();
                    OnQalIdChanged();
                }
                RaisePropertyChanged(() => QalId);
            }
        }

        public string QalIdParent
        {
            get { return Entity != null ? Entity.QalIdParent : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnQalIdParentChanging(ref value);
                if (!Equals(Entity.QalIdParent, value))
                {
                    Entity.QalIdParent = value;
                    AddConditionalIsDirty();
                    OnQalIdParentChanged();
                }
                RaisePropertyChanged(() => QalIdParent);
            }
        }

        public string ListName
        {
            get { return Entity != null ? Entity.ListName : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnListNameChanging(ref value);
                if (!Equals(Entity.ListName, value))
                {
                    Entity.ListName = value;
                    AddConditionalIsDirty();
                    OnListNameChanged();
                }
                RaisePropertyChanged(() => ListName);
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnDescriptionChanging(ref value);
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                    OnDescriptionChanged();
                }
                RaisePropertyChanged(() => Description);
            }
        }
        /// <summary>
        /// Equals on int? compares values. Setting 3 over 3, or null over null, does not mark the
        /// wrapper dirty; null over 0 does.
        /// </summary>
        public int? Sequence
        {
            get { return Entity != null ? Entity.Sequence : default(int?); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnSequenceChanging(ref value);
                if (!Equals(Entity.Sequence, value))
                {
                    Entity.Sequence = value;
                    AddConditionalIsDirty();
                    OnSequenceChanged();
                }
                RaisePropertyChanged(() => Sequence);
            }
        }
        /// <summary>
        /// When Entity is null the getter returns false and the setter returns before raising
        /// PropertyChanged.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnIsDeletedChanging(ref value);
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        /// <summary>
        /// Holds the JSON that OnInitialised parses. Changing it later does not re-derive the two
        /// flags here; only an OnParam1Changed implementation could.
        /// </summary>
        public string Param1
        {
            get { return Entity != null ? Entity.Param1 : default(string); }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnParam1Changing(ref value);
                if (!Equals(Entity.Param1, value))
                {
                    Entity.Param1 = value;
                    AddConditionalIsDirty();
                    OnParam1Changed();
                }
                RaisePropertyChanged(() => Param1);
            }
        }
        
        #endregion

        #region Private/Internal Methods
        /// <summary>
        /// Example: a Param1 of {"IsAttachmentRequired":true,"IsCommentRequired":false} sets the
        /// first flag to true and the second to false. A null, empty or whitespace Param1 leaves
        /// both flags as they are. The JSON text null deserializes to null and is skipped by the
        /// check below. Malformed JSON makes JsonConvert throw, and the exception escapes the
        /// constructor.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(Param1))
            {
                var parsedDetails = JsonConvert.DeserializeObject<QuestionAnswerAdditionalDetail>(Param1);
                if (parsedDetails != null)
                {
                    IsAttachmentRequired = parsedDetails.IsAttachmentRequired;
                    IsCommentRequired = parsedDetails.IsCommentRequired;
                }
            }
        }
        #endregion
        /// <summary>
        /// Partial hooks that the setters above call. Another part of this class may implement
        /// them; without an implementation, a call does nothing.
        /// </summary>
        partial void OnMqlIdChanging(ref string value);
        partial void OnMqlIdChanged();
        partial void OnMqaIdChanging(ref string value);
        partial void OnMqaIdChanged();
        partial void OnQalIdChanging(ref string value);
        partial void OnQalIdChanged();
        partial void OnQalIdParentChanging(ref string value);
        partial void OnQalIdParentChanged();
        partial void OnListNameChanging(ref string value);
        partial void OnListNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnSequenceChanging(ref int? value);
        partial void OnSequenceChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnParam1Changing(ref string value);
        partial void OnParam1Changed();

        /// <summary>
        /// Not stored in the entity and never marks the wrapper dirty. Set from Param1 at
        /// construction, or directly by callers.
        /// </summary>
        public bool IsAttachmentRequired
        {
            get { return _isAttachmentRequired; }
            set
            {
                _isAttachmentRequired = value;
                RaisePropertyChanged(() => IsAttachmentRequired);
            }
        }

        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set
            {
                _isCommentRequired = value;
                RaisePropertyChanged(() => IsCommentRequired);
            }
        }
    }
}

/*
 * Exposes a crew policy header detail entity as bindable properties and adds two selection flags
 * that live only in the view model. Each entity-backed property reads through to Entity, falling
 * back to null or false when no entity is wrapped. Its setter writes back only when the value
 * differs, marks the change with AddConditionalIsDirty, and then raises change notification. The
 * selection flags sit in private fields and can be set through their properties or through the
 * UpdateIs...Internally methods. Two public callback fields take SfcId as their key, and Cleanup
 * detaches every handler from them before handing off to the base cleanup.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPolicyHeaderDetailViewModel: BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewPolicyHeaderDetail>, IDragData
    {
        #region Properties
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity, the getter
        /// yields null (false for the bool) and the setter does nothing at all, not even a change
        /// notification.
        /// </summary>
        public string SfpId
        {
            get { return Entity != null ? Entity.SfpId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value, so assigning the same text again
                    // skips the dirty mark. Null and an empty string count as different, so
                    // setting "" over null marks the entity dirty.
                    if (!object.Equals(Entity.SfpId, value))
                    {
                        Entity.SfpId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, as long as an
                    // entity is wrapped.
                    RaisePropertyChanged(() => SfpId);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string Version
        {
            get { return Entity != null ? Entity.Version : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Version);
                }
            }
        }

        /// <summary>
        /// SfcId is also the key handed to both selection callbacks.
        /// </summary>
        public string SfcId
        {
            get { return Entity != null ? Entity.SfcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SfcId, value))
                    {
                        Entity.SfcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcId);
                }
            }
        }

        public string Category
        {
            get { return Entity != null ? Entity.Category : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }
        
        public string SfgId
        {
            get { return Entity != null ? Entity.SfgId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SfgId, value))
                    {
                        Entity.SfgId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfgId);
                }
            }
        }

        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string SfcTypes
        {
            get { return Entity != null ? Entity.SfcTypes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SfcTypes, value))
                    {
                        Entity.SfcTypes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcTypes);
                }
            }
        }
        /// <summary>
        /// Stored independently of SfcTypes; setting one never updates the other.
        /// </summary>
        public string SfcTypeShortCode
        {
            get { return Entity != null ? Entity.SfcTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SfcTypeShortCode, value))
                    {
                        Entity.SfcTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Boolean variant of the same pattern: object.Equals boxes both sides and compares their
        /// values, so assigning true over true skips AddConditionalIsDirty.
        /// </summary>
        public bool IsPolicyActive
        {
            get { return Entity != null ? Entity.IsPolicyActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPolicyActive, value))
                    {
                        Entity.IsPolicyActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPolicyActive);
                }
            }
        }

        /// <summary>
        /// Selection state is held here rather than on the entity, so changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        bool _isHeaderSelected;

        bool _isGroupSelected;

        /// <summary>
        /// The setter raises change notification every time, even for the same value, and does not
        /// invoke OnGroupSelectionChanged.
        /// </summary>
        public bool IsGroupSelected
        {
            get
            {
                return _isGroupSelected;
            }
            set
            {
                _isGroupSelected = value;
                RaisePropertyChanged(() => IsGroupSelected);
            }
        }

        public bool IsHeaderSelected
        {
            get
            {
                return _isHeaderSelected;
            }
            set
            {
                _isHeaderSelected = value;
                RaisePropertyChanged(() => IsHeaderSelected);
            }
        }

        #endregion

        /// <summary>
        /// These are public fields rather than events, so any holder can assign or replace the
        /// whole delegate; Cleanup clears both.
        /// </summary>
        public Action<string, bool> OnGroupSelectionChanged;
        public Action<string> OnSelectionChanged;


        /// <summary>
        /// Invokes OnSelectionChanged with this row's SfcId when a handler is attached; with no
        /// handler it does nothing.
        /// </summary>
        void RaiseIsHeaderSelectedChanged()
        {
            if(OnSelectionChanged != null)
            {
                OnSelectionChanged(SfcId);
            }
        }

        /// <summary>
        /// Passes SfcId together with the current IsGroupSelected value, so the handler learns both
        /// which row changed and its new state.
        /// </summary>
        void RaiseOnGroupSelectionChanged()
        {
            if (OnGroupSelectionChanged != null)
            {
                OnGroupSelectionChanged(SfcId,IsGroupSelected);
            }
        }

        /// <summary>
        /// Writes the backing field directly and raises notification. This has the same effect as
        /// the IsGroupSelected setter, with no callback and no dirty mark.
        /// </summary>
        public void UpdateIsGroupSelectedInternally(bool value)
        {
            _isGroupSelected = value;
            RaisePropertyChanged(() => IsGroupSelected);
        }

        /// <summary>
        /// Mirrors UpdateIsGroupSelectedInternally for the header flag: no callback is invoked and
        /// nothing is marked dirty.
        /// </summary>
        public void UpdateIsHeaderSelectedInternally(bool value)
        {
            _isHeaderSelected = value;
            RaisePropertyChanged(() => IsHeaderSelected);
        }

        /// <summary>
        /// Handlers are detached first, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (OnGroupSelectionChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers from the field
                // inside the loop does not disturb the iteration. Each element has the field's own
                // delegate type, so the as-cast yields a non-null delegate.
                foreach (var d in OnGroupSelectionChanged.GetInvocationList())
                {
                    OnGroupSelectionChanged -= (d as Action<string, bool>);
                }
                // Once every handler is removed, the combined delegate is already null; the
                // assignment keeps that state explicit.
                OnGroupSelectionChanged = null;
            }

            if (OnSelectionChanged != null)
            {
                foreach (var d in OnSelectionChanged.GetInvocationList())
                {
                    OnSelectionChanged -= (d as Action<string>);
                }
                OnSelectionChanged = null;
            }

            base.Cleanup();
        }
    }
}

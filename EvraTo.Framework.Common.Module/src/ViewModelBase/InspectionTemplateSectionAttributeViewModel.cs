/*
 * Wraps one InspectionTemplateSectionAttribute for binding and pairs its entity-backed properties
 * with a separate enabled flag that views can read. Each setter first passes the incoming value
 * through a partial Changing hook that may rewrite it by ref, then compares the result with the
 * stored value. Only on a real change does it write, call AddConditionalIsDirty and fire the
 * matching Changed hook. PropertyChanged is raised on every set while an Entity exists. The
 * enabled flag starts as the inverse of the view-mode argument and can later be changed through
 * SetIsEnabled or IsAttributeEnabled.
 */
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTemplateSectionAttributeViewModel : BaseEntityWrapper<InspectionTemplateSectionAttribute>
    {
        /// <summary>
        /// Kept apart from the entity, so toggling it never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isAttributeEnabled;

        /// <summary>
        /// An attribute can be ticked only outside view mode.
        /// </summary>
        public InspectionTemplateSectionAttributeViewModel(InspectionTemplateSectionAttribute entity, INavigationContext context, bool isStartMarkingDirty, bool isViewMode = false)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // For example, isViewMode true starts the attribute disabled, and the default false
            // starts it enabled.
            _isAttributeEnabled = !isViewMode;
        }

        public string SecId
        {
            get
            {
                return Entity != null ? Entity.SecId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison, so a hook that rewrites value
                    // decides both what is stored and whether the row counts as changed. If no
                    // implementing declaration exists, C# drops the call and value passes through
                    // unchanged.
                    OnSecIdChanging(ref value);
                    if (!Equals(Entity.SecId, value))
                    {
                        Entity.SecId = value;
                        AddConditionalIsDirty();
                        // Changed fires only after the entity already holds the new value, so the
                        // hook can read it back through the property.
                        OnSecIdChanged();
                    }
                    RaisePropertyChanged(() => SecId);
                }
            }
        }

        public string SdlId
        {
            get
            {
                return Entity != null ? Entity.SdlId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSdlIdChanging(ref value);
                    if (!Equals(Entity.SdlId, value))
                    {
                        Entity.SdlId = value;
                        AddConditionalIsDirty();
                        OnSdlIdChanged();
                    }
                    RaisePropertyChanged(() => SdlId);
                }
            }
        }

        public string IalIdType
        {
            get
            {
                return Entity != null ? Entity.IalIdType : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIalIdTypeChanging(ref value);
                    if (!Equals(Entity.IalIdType, value))
                    {
                        Entity.IalIdType = value;
                        AddConditionalIsDirty();
                        OnIalIdTypeChanged();
                    }
                    RaisePropertyChanged(() => IalIdType);
                }
            }
        }

        public string SectionAttribute
        {
            get
            {
                return Entity != null ? Entity.SectionAttribute : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSectionAttributeChanging(ref value);
                    if (!Equals(Entity.SectionAttribute, value))
                    {
                        Entity.SectionAttribute = value;
                        AddConditionalIsDirty();
                        OnSectionAttributeChanged();
                    }
                    RaisePropertyChanged(() => SectionAttribute);
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return Entity != null ? Entity.IsChecked : false;
            }
            set
            {
                if (Entity != null)
                {
                    // This setter does not consult IsAttributeEnabled; it accepts a change
                    // whatever the enabled flag says.
                    OnIsCheckedChanging(ref value);
                    if (!Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                        OnIsCheckedChanged();
                    }
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Same compare-then-write order as the other setters, so setting IsDeleted to
                    // its current value fires no Changed hook.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Has the same effect as assigning IsAttributeEnabled. Both raise the notification even
        /// when the value is unchanged.
        /// </summary>
        public void SetIsEnabled(bool isEnabled)
        {
            _isAttributeEnabled = isEnabled;
            RaisePropertyChanged(() => IsAttributeEnabled);
        }
        /// <summary>
        /// Optional hooks: each Changing hook can alter the incoming value by ref, and each Changed
        /// hook runs only after a real change. A call to any hook with no implementing declaration
        /// is removed.
        /// </summary>
        partial void OnSecIdChanging(ref string value);
        partial void OnSecIdChanged();
        partial void OnSdlIdChanging(ref string value);
        partial void OnSdlIdChanged();
        partial void OnIalIdTypeChanging(ref string value);
        partial void OnIalIdTypeChanged();
        partial void OnSectionAttributeChanging(ref string value);
        partial void OnSectionAttributeChanged();
        partial void OnIsCheckedChanging(ref bool value);
        partial void OnIsCheckedChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();

        public bool IsAttributeEnabled
        {
            get { return _isAttributeEnabled; }
            set
            {
                _isAttributeEnabled = value;
                RaisePropertyChanged(() => IsAttributeEnabled);
            }
        }
    }
}

/*
 * Wraps an OfficeMOCBookmarkDetail entity for binding, and each property reads from and writes
 * through to the wrapped Entity. Every setter follows the same sequence. First a ref Changing hook
 * may rewrite the incoming value, then it is compared with the stored one, and only a real change
 * is written, followed by AddConditionalIsDirty and the Changed hook. A property-changed
 * notification is raised after every set made while Entity exists, whether the value changed or
 * not. The partial hook declarations at the end let another part of the class add validation or
 * side effects without editing these accessors.
 */
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange 
{
    public partial class OfficeMOCBookmarkDetailViewModel : BaseEntityWrapper<OfficeMOCBookmarkDetail>
    {
    

        /// <summary>
        /// Without an Entity the getter returns null and the setter ignores the value, so no hook
        /// runs and no notification is raised.
        /// </summary>
        public string MobId
        {
            get { return Entity?.MobId; }
            
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so an implementation can normalise or replace
                    // it, and the comparison and the write below use whatever the hook leaves.
                    OnMobIdChanging(ref value);
                    // object.Equals compares strings by content and treats two nulls as equal. So
                    // assigning "A1" over "A1", or null over null, skips the write, the dirty
                    // marking and the Changed hook.
                    if (!object.Equals(Entity.MobId, value))
                    {
                        Entity.MobId = value;
                        // Reached only after the entity holds a different value, so a no-op
                        // assignment never reaches dirty tracking.
                        AddConditionalIsDirty();
                        // Runs after the write, so an implementation reading Entity.MobId or MobId
                        // sees the new value.
                        OnMobIdChanged();

                    }
                    // Sits outside the equality check, so bound controls are refreshed even when
                    // nothing changed, for example when the Changing hook coerced an edit back to
                    // the stored value. The lambda names the property without a string literal.
                    RaisePropertyChanged(() => this.MobId);
                }
            }
        }
        
        /// <summary>
        /// Same sequence as MobId. MrkId, MohId, RavId and RahId differ only in the entity field
        /// they forward to.
        /// </summary>
        public string MrkId
        {
            get { return Entity?.MrkId; }
            
            set
            {
                if (Entity != null)
                {
                    OnMrkIdChanging(ref value);
                    if (!object.Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                        OnMrkIdChanged();

                    }
                    RaisePropertyChanged(() => this.MrkId);
                }
            }
        }
        
        public string MohId
        {
            get { return Entity?.MohId; }
            
            set
            {
                if (Entity != null)
                {
                    OnMohIdChanging(ref value);
                    if (!object.Equals(Entity.MohId, value))
                    {
                        Entity.MohId = value;
                        AddConditionalIsDirty();
                        OnMohIdChanged();

                    }
                    RaisePropertyChanged(() => this.MohId);
                }
            }
        }
        
        public string RavId
        {
            get { return Entity?.RavId; }
            
            set
            {
                if (Entity != null)
                {
                    OnRavIdChanging(ref value);
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                        OnRavIdChanged();

                    }
                    RaisePropertyChanged(() => this.RavId);
                }
            }
        }
        
        public string RahId
        {
            get { return Entity?.RahId; }
            
            set
            {
                if (Entity != null)
                {
                    OnRahIdChanging(ref value);
                    if (!object.Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                        OnRahIdChanged();

                    }
                    RaisePropertyChanged(() => this.RahId);
                }
            }
        }
        
        /// <summary>
        /// Handled exactly like the identifier fields, because no setter here treats bookkeeping
        /// fields differently.
        /// </summary>
        public string UpdatedSite
        {
            get { return Entity?.UpdatedSite; }
            
            set
            {
                if (Entity != null)
                {
                    OnUpdatedSiteChanging(ref value);
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                        OnUpdatedSiteChanged();

                    }
                    RaisePropertyChanged(() => this.UpdatedSite);
                }
            }
        }
        
        public string BklId
        {
            get { return Entity?.BklId; }
            
            set
            {
                if (Entity != null)
                {
                    OnBklIdChanging(ref value);
                    if (!object.Equals(Entity.BklId, value))
                    {
                        Entity.BklId = value;
                        AddConditionalIsDirty();
                        OnBklIdChanged();

                    }
                    RaisePropertyChanged(() => this.BklId);
                }
            }
        }
        
        public string BklType
        {
            get { return Entity?.BklType; }
            
            set
            {
                if (Entity != null)
                {
                    OnBklTypeChanging(ref value);
                    if (!object.Equals(Entity.BklType, value))
                    {
                        Entity.BklType = value;
                        AddConditionalIsDirty();
                        OnBklTypeChanged();

                    }
                    RaisePropertyChanged(() => this.BklType);
                }
            }
        }
        
        /// <summary>
        /// Stored as plain text, and no parsing or validation happens here unless a Changing hook
        /// supplies it.
        /// </summary>
        public string BklDocumentUrl
        {
            get { return Entity?.BklDocumentUrl; }
            
            set
            {
                if (Entity != null)
                {
                    OnBklDocumentUrlChanging(ref value);
                    if (!object.Equals(Entity.BklDocumentUrl, value))
                    {
                        Entity.BklDocumentUrl = value;
                        AddConditionalIsDirty();
                        OnBklDocumentUrlChanged();

                    }
                    RaisePropertyChanged(() => this.BklDocumentUrl);
                }
            }
        }
        
        public string BklNumber
        {
            get { return Entity?.BklNumber; }
            
            set
            {
                if (Entity != null)
                {
                    OnBklNumberChanging(ref value);
                    if (!object.Equals(Entity.BklNumber, value))
                    {
                        Entity.BklNumber = value;
                        AddConditionalIsDirty();
                        OnBklNumberChanged();

                    }
                    RaisePropertyChanged(() => this.BklNumber);
                }
            }
        }
        
        public string BklTitle
        {
            get { return Entity?.BklTitle; }
            
            set
            {
                if (Entity != null)
                {
                    OnBklTitleChanging(ref value);
                    if (!object.Equals(Entity.BklTitle, value))
                    {
                        Entity.BklTitle = value;
                        AddConditionalIsDirty();
                        OnBklTitleChanged();

                    }
                    RaisePropertyChanged(() => this.BklTitle);
                }
            }
        }
        
        /// <summary>
        /// Entity?.MobDeleted lifts to bool?, and the ?? turns a missing Entity into false rather
        /// than null.
        /// </summary>
        public bool MobDeleted
        {
            get { return Entity?.MobDeleted ?? false; }
            
            set
            {
                if (Entity != null)
                {
                    OnMobDeletedChanging(ref value);
                    // object.Equals boxes both bools and compares their values, so setting true
                    // over true only raises the notification.
                    if (!object.Equals(Entity.MobDeleted, value))
                    {
                        Entity.MobDeleted = value;
                        AddConditionalIsDirty();
                        OnMobDeletedChanged();

                    }
                    RaisePropertyChanged(() => this.MobDeleted);
                }
            }
        }
        
        /// <summary>
        /// Always wraps a new OfficeMOCBookmarkDetail, so this constructor cannot adopt an existing
        /// entity. isStartMarkingDirty goes straight to the base, while the other three base flags
        /// are fixed at true.
        /// </summary>
        public OfficeMOCBookmarkDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeMOCBookmarkDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has
            // received the new entity.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Hooks with no body here. Where no other part of the class implements one, the language
        /// removes the declaration and every call to it, so the setters pay nothing for unused
        /// hooks.
        /// </summary>
        partial void OnMobIdChanging(ref string value);
        partial void OnMobIdChanged();
        partial void OnMrkIdChanging(ref string value);
        partial void OnMrkIdChanged();
        partial void OnMohIdChanging(ref string value);
        partial void OnMohIdChanged();
        partial void OnRavIdChanging(ref string value);
        partial void OnRavIdChanged();
        partial void OnRahIdChanging(ref string value);
        partial void OnRahIdChanged();
        partial void OnUpdatedSiteChanging(ref string value);
        partial void OnUpdatedSiteChanged();
        partial void OnBklIdChanging(ref string value);
        partial void OnBklIdChanged();
        partial void OnBklTypeChanging(ref string value);
        partial void OnBklTypeChanged();
        partial void OnBklDocumentUrlChanging(ref string value);
        partial void OnBklDocumentUrlChanged();
        partial void OnBklNumberChanging(ref string value);
        partial void OnBklNumberChanged();
        partial void OnBklTitleChanging(ref string value);
        partial void OnBklTitleChanged();
        partial void OnMobDeletedChanging(ref bool value);
        partial void OnMobDeletedChanged();
    }
}

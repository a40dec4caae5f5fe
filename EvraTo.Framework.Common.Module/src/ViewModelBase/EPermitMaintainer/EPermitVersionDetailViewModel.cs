using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
    /// <summary>
    /// Forms the view model wrapper of the EPermitVersionDetail.
    /// EPermitVersionDetail: This class will store records of all versions for an E-Permit.
    /// </summary>
    public class EPermitVersionDetailViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.EPermitMaintainer.EPermitVersionDetail>
    {

        /// <summary>
        /// This flag is used to decide whether the caller is able to modify the properties of the related view or not.
        /// </summary>
        private bool _isInViewMode;
        /// <summary>
        /// Held on the view model only, so switching modes never marks the record dirty or reaches
        /// the entity.
        /// </summary>
        public bool IsInViewMode 
        {
            get => _isInViewMode;
            set
            {
                // Notifies only when the mode actually flips.
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
    
    
    /// <summary>
    /// Property to refer EpmId in EPermitVersionDetail class. It is a unique value that forms the primary key of the table.
    /// </summary>
    public String EpmId
    {
        // With no entity this returns null, and assignments are dropped without notification.
        get { return Entity == null ? default(String) : Entity.EpmId; }
        set
        {
            if(Entity != null)
            {
                // The hook runs first and may rewrite value by reference, so the comparison and
                // the write use the rewritten value.
                this.OnEpmIdChanging(ref value);
                // Reassigning the same id leaves the record clean and skips the Changed hook.
                if(!object.Equals(Entity.EpmId, value))
                {
                    Entity.EpmId = value;
                    this.AddConditionalIsDirty();
                    this.OnEpmIdChanged();
                }
                // Raised even when unchanged, so bound controls re-read the stored value.
                this.RaisePropertyChanged(() => EpmId);
            }
        }
    }
    
        
    /// <summary>
    /// Property to refer ParentEpmId in EPermitVersionDetail class. This field will hold EpmId of the previous version of the same E-Permit form.
    /// </summary>
    public String ParentEpmId
    {
        // Null without an entity, the same as an entity whose ParentEpmId is unset.
        get { return Entity == null ? default(String) : Entity.ParentEpmId; }
        set
        {
            if(Entity != null)
            {
                this.OnParentEpmIdChanging(ref value);
                if(!object.Equals(Entity.ParentEpmId, value))
                {
                    Entity.ParentEpmId = value;
                    this.AddConditionalIsDirty();
                    this.OnParentEpmIdChanged();
                }
                this.RaisePropertyChanged(() => ParentEpmId);
            }
        }
    }
    
        
    /// <summary>
    /// Property to refer EpmName in EPermitVersionDetail class. It represents the name of the E-Permit form.
    /// </summary>
    public String EpmName
    {
        get { return Entity == null ? default(String) : Entity.EpmName; }
        set
        {
            if(Entity != null)
            {
                this.OnEpmNameChanging(ref value);
                if(!object.Equals(Entity.EpmName, value))
                {
                    Entity.EpmName = value;
                    this.AddConditionalIsDirty();
                    this.OnEpmNameChanged();
                }
                this.RaisePropertyChanged(() => EpmName);
            }
        }
    }
    
        
    /// <summary>
    /// Property to refer Version in EPermitVersionDetail class. This version is a user defined string and it is unique for a selected E-Permit form.
    /// </summary>
    public String Version
    {
        // Ordinal, case-sensitive comparison: "1.0" to "1.00", or "v1" to "V1", counts as a change
        // and marks the record dirty.
        get { return Entity == null ? default(String) : Entity.Version; }
        set
        {
            if(Entity != null)
            {
                this.OnVersionChanging(ref value);
                if(!object.Equals(Entity.Version, value))
                {
                    Entity.Version = value;
                    this.AddConditionalIsDirty();
                    this.OnVersionChanged();
                }
                this.RaisePropertyChanged(() => Version);
            }
        }
    }
    
        /// <summary>
        /// Initializes a new instance of the <see cref="EPermitVersionDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public EPermitVersionDetailViewModel(EvraTo.Framework.Common.Model.Marine.EPermitMaintainer.EPermitVersionDetail entity, INavigationContext context): this(entity, context, true){}

		/// <summary>
        /// Initializes a new instance of the <see cref="EPermitVersionDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EPermitVersionDetailViewModel(EvraTo.Framework.Common.Model.Marine.EPermitMaintainer.EPermitVersionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // An existing record is wrapped, so only OnInitialised runs and OnCreated is skipped.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EPermitVersionDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public EPermitVersionDetailViewModel(INavigationContext context): this(context, true){}

        /// <summary>
        /// Initializes a new instance of the <see cref="EPermitVersionDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EPermitVersionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.EPermitMaintainer.EPermitVersionDetail(), context, true, isStartMarkingDirty, true)
        {
            // A fresh entity is built here. OnCreated runs before OnInitialised.
            this.OnCreated();
            this.OnInitialised();
        }

        #region Constructor

		/// <summary>
		/// Runs neither hook and hands the base wrapper no entity.
		/// </summary>
		public EPermitVersionDetailViewModel() {}

		#endregion

        
        /// <summary>
        /// OnCreated this instance.
        /// </summary>
        private void OnCreated()
        {
        }
        
        /// <summary>
        /// OnInitialised this instance.
        /// </summary>
        private void OnInitialised()
        {
        }
        
        

        #region On EpmIdChanging

        /// <summary>
        /// OnEpmIdChanging this instance.
        /// </summary>
        private void OnEpmIdChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On EpmIdChanged

        /// <summary>
        /// OnEpmIdChanged this instance.
        /// </summary>
        private void OnEpmIdChanged()
        {
        }
        #endregion
        
        
        #region On ParentEpmIdChanging

        /// <summary>
        /// OnParentEpmIdChanging this instance.
        /// </summary>
        private void OnParentEpmIdChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On ParentEpmIdChanged

        /// <summary>
        /// OnParentEpmIdChanged this instance.
        /// </summary>
        private void OnParentEpmIdChanged()
        {
        }
        #endregion
        
        
        #region On EpmNameChanging

        /// <summary>
        /// OnEpmNameChanging this instance.
        /// </summary>
        private void OnEpmNameChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On EpmNameChanged

        /// <summary>
        /// OnEpmNameChanged this instance.
        /// </summary>
        private void OnEpmNameChanged()
        {
        }
        #endregion
        
        
        #region On VersionChanging

        /// <summary>
        /// OnVersionChanging this instance.
        /// </summary>
        private void OnVersionChanging(ref String value)
        {
        }
        #endregion
        
        
        #region On VersionChanged

        /// <summary>
        /// OnVersionChanged this instance.
        /// </summary>
        private void OnVersionChanged()
        {
        }
        #endregion
        
        
    }
    }

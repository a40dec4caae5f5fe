namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using System.ComponentModel;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

    using EvraTo.Framework.Common.Module.ViewModel.Attachments;

using EvraTo.Framework.Common.ModuleNavigation.Common;

using EvraTo.DataServices.Shared.Enumerations.Common;

using EvraTo.DataServices.Shared.Enumerations.Document;
    /// <summary>
    /// Contains an specialisation of the <see cref="BaseEntityWrapper{TEntity}"/> functionality that is
    /// specific to the wrapping of <see cref="PosPortSTSVesselDetail"/>.
    /// </summary>
    public partial class PosPortSTSVesselDetailViewModel : BaseEntityWrapper<PosPortSTSVesselDetail>
    {
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Attachment_Count' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public Int32 AttachmentCount
		{
            get
            {
                // With no entity, the getters return the type's default: 0 here, false for flags,
                // null for strings and nullable values, and Guid.Empty for UniqueIdentifier.
                return (this.Entity != null) ? this.Entity.AttachmentCount : default(Int32);
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares boxed value types and strings by value, so 5 against
                    // 5, or null against null for the nullable fields, counts as no change and
                    // leaves the dirty state alone.
                    if (!object.Equals(this.Entity.AttachmentCount, value))
					{
						this.Entity.AttachmentCount = value;
						AddConditionalIsDirty();
					}
                    
                    // This notification is raised on every assignment while an entity is present,
                    // even when the value is unchanged and nothing is marked dirty. With no entity
                    // the setter does nothing at all. The other wrapped properties below follow
                    // the same pattern.
                    this.RaisePropertyChanged(() => this.AttachmentCount);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Has_Attachment' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public Boolean HasAttachment
		{
            get
            {
                return (this.Entity != null) ? this.Entity.HasAttachment : default(Boolean);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasAttachment, value))
					{
						this.Entity.HasAttachment = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.HasAttachment);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Activity_Type_ID' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String PlkIdActivityType
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PlkIdActivityType : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlkIdActivityType, value))
					{
						this.Entity.PlkIdActivityType = value;
						AddConditionalIsDirty();
						// Runs only when the stored value actually changed, and only after the
						// entity holds the new value and the dirty mark is set, so a handler
						// reading PlkIdActivityType sees the new value. Assigning the same value,
						// or assigning with no entity, never raises OnActivityTypeChanged.
						OnPlkIdActivityTypeChanged();
					}
                    
                    this.RaisePropertyChanged(() => this.PlkIdActivityType);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_ID' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String PsdId
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdId, value))
					{
						this.Entity.PsdId = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdId);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Vessel_Name' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String PsdVesselName
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdVesselName : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdVesselName, value))
					{
						this.Entity.PsdVesselName = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdVesselName);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Vessel_IMO' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String PsdVesselIMO
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdVesselIMO : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdVesselIMO, value))
					{
						this.Entity.PsdVesselIMO = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdVesselIMO);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSF_ID' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String PsfId
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsfId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsfId, value))
					{
						this.Entity.PsfId = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsfId);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'VES_ID' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.String VesId
		{
            get
            {
                return (this.Entity != null) ? this.Entity.VesId : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.VesId);					
				}
            }
        }		
        /// <summary>
        /// Follows the same null-entity, dirty-marking and notification rules as the documented
        /// properties above.
        /// </summary>
        public System.String ActivityName
		{
            get
            {
                return (this.Entity != null) ? this.Entity.ActivityName : default(System.String);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityName, value))
					{
						this.Entity.ActivityName = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.ActivityName);					
				}
            }
        }	
		public DocumentDetailCollectionViewModel Attachments
		{
            get
            {
                return _attachments;
            }

            set
            {
                // MVVM Light's Set stores the value and raises PropertyChanged only when the new
                // reference differs from the current one.
                Set(() => this.Attachments, ref _attachments, value);
            }
        }
		
		#region Constructors
		
		/// <summary>
        /// Initialise a new instance of <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel" />.
        /// </summary>
        public PosPortSTSVesselDetailViewModel(EvraTo.Contracts.Custom.VoyageReporting.PosPortSTSVesselDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialise a new instance of <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel" />.
        /// </summary>
        public PosPortSTSVesselDetailViewModel(EvraTo.Contracts.Custom.VoyageReporting.PosPortSTSVesselDetail entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        {
            // Unlike the new-entity constructor, this one passes false as the third base argument,
            // because the entity is supplied by the caller instead of created here.
            OnInitialised();
			
        }
        
        /// <summary>
        /// Initialise a new instance of <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel" />.
        /// </summary>
        public PosPortSTSVesselDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
		
		/// <summary>
        /// Initialise a new instance of <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel" />.
        /// </summary>
        public PosPortSTSVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty): base(new EvraTo.Contracts.Custom.VoyageReporting.PosPortSTSVesselDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and only on this path, where a new entity is
            // created here. The existing-entity constructors call only OnInitialised.
            OnCreated();
            OnInitialised();
			
        }
        
        /// <summary>
        /// Initialise a new instance of <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel" />.
        /// </summary>
        public PosPortSTSVesselDetailViewModel()
        {
		
        }
		    
        #endregion
		
		/// <summary>
        /// Performs initialisation tasks that are to be performed for all view models, regardless of whether 
        /// a new entity is created or if an existing entity is retrieved.
        /// </summary>
        private void OnInitialised()
        {
		
        }

        private void AttachmentList_CollectionChanged()
        {
            // Passes document additions and removals in the attachment list on to whoever handles
            // IsCollectionChanged on this vessel.
            RaiseIsCollectionChanged();
        }

		/// <summary>
        /// Performs initialisation tasks that are to be performed only when a new entity is created through this wrapper.
        /// </summary>
        private void OnCreated()
        {
           
        }
    }
}

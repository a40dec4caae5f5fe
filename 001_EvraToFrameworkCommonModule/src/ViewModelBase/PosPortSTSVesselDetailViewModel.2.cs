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
    using EvraTo.Framework.Common.Enumerations;
    using EvraTo.Framework.Common.ModuleNavigation.Plan;
    using EvraTo.Framework.Common.Properties;
    using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Constants.VProSys;
        using EvraTo.Framework.Common.FormInterface.Validation;

    using EvraTo.Framework.Common.Module.ViewModel.Attachments;

using EvraTo.Framework.Common.ModuleNavigation.Common;

using EvraTo.DataServices.Shared.Enumerations.Common;

using EvraTo.DataServices.Shared.Enumerations.Document;
    /// <summary>
    /// Contains an specialisation of the <see cref="BaseEntityWrapper{TEntity}"/> functionality that is
    /// specific to the wrapping of <see cref="PosPortSTSVesselDetail"/>.
    /// </summary>
    public class PosPortSTSVesselDetailViewModel : BaseEntityWrapper<PosPortSTSVesselDetail>
    {
        /// <summary>
		/// /// Event raised when the document collection changes (an item is added or removed).
		/// </summary>
		public System.Action IsCollectionChanged;

        /// <summary>
        /// /// Event raised when activity type has changed.
        /// </summary>
        public System.Action OnActivityTypeChanged;

        private DocumentDetailCollectionViewModel _attachments = null;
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
		/// Gets or sets the value for the property representing 'PSD_Activity_Date' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.Nullable<System.DateTime> PsdActivityDate
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdActivityDate : default(System.Nullable<System.DateTime>);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdActivityDate, value))
					{
						this.Entity.PsdActivityDate = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdActivityDate);					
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
		/// Gets or sets the value for the property representing 'PSD_Quantity' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.Nullable<System.Decimal> PsdQuantity
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdQuantity : default(System.Nullable<System.Decimal>);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdQuantity, value))
					{
						this.Entity.PsdQuantity = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdQuantity);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_Is_Deleted' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.Nullable<System.Boolean> PsdIsDeleted
		{
            get
            {
                return (this.Entity != null) ? this.Entity.PsdIsDeleted : default(System.Nullable<System.Boolean>);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsdIsDeleted, value))
					{
						this.Entity.PsdIsDeleted = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.PsdIsDeleted);					
				}
            }
        }		
		/// <summary>
		/// Gets or sets the value for the property representing 'PSD_UniqueID' in the underlying LLBLGen Pro Entity.
		/// </summary>
		public System.Guid UniqueIdentifier
		{
            get
            {
                return (this.Entity != null) ? this.Entity.UniqueIdentifier : default(System.Guid);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UniqueIdentifier, value))
					{
						// Changing the identifier marks the wrapper dirty just like any data field
						// does.
						this.Entity.UniqueIdentifier = value;
						AddConditionalIsDirty();
					}
                    
                    this.RaisePropertyChanged(() => this.UniqueIdentifier);					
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
		
		/// <summary>
        /// Set validations for entity properties
        /// </summary>
		public void CreateValidations()
        {
			// Null, empty and whitespace-only values all fail. For example, "  " gives "Vessel
			// Name cannot be blank". An empty message means the value is valid. These rules apply
			// only after CreateValidations has been called; no constructor calls it.
			this.AddPropertyValidation(() => this.PsdVesselName, () => string.IsNullOrWhiteSpace(this.PsdVesselName) ? string.Format("{0} cannot be blank", "Vessel Name") : string.Empty);
            // The IMO number is checked only for being present, not for its format or length.
            this.AddPropertyValidation(() => this.PsdVesselIMO, () => string.IsNullOrWhiteSpace(this.PsdVesselIMO) ? string.Format("{0} cannot be blank", "IMO Number") : string.Empty);
        }

        /// <summary>
        /// Setup Attachments.
        /// </summary>        
        public void InitialiseAttachments()
        {
            if (Attachments == null)
            {
                // PsdId and VesId are read once, when the collection is built. Changing either
                // property afterwards does not reach this collection unless it is built again
                // after Cleanup has set it to null.
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                                                        new AttachmentParameters
                                                        {
                                                            SourceId = PsdId, 
                                                            VesselId = VesId,
                                                            DocumentSubModule = SubModule.VoyageReporting,
                                                            Category = DocumentCategory.PosToOwnerAttachment,
                                                            EtxId = "GLAS00000204"
                                                        });

                // The subscription sits inside the null check so that repeated calls do not attach
                // the handler more than once to the same collection.
                Attachments.OnDocumentCollectionChanged += AttachmentList_CollectionChanged;
            }

            // Runs on every call, so calling InitialiseAttachments again reloads the documents of
            // the existing collection instead of building a new one.
            Attachments.Refresh();
        }

        private void AttachmentList_CollectionChanged()
        {
            // Passes document additions and removals in the attachment list on to whoever handles
            // IsCollectionChanged on this vessel.
            RaiseIsCollectionChanged();
        }

        /// <summary>
		/// /// Raise IsCollectionChanged event.
		/// </summary>
        public void RaiseIsCollectionChanged()
        {
            // With no subscriber, nothing happens. Because IsCollectionChanged is a public
            // delegate field and not an event, assigning it with = replaces any handler assigned
            // earlier.
            if(IsCollectionChanged != null)
			{
				IsCollectionChanged();				
			}
        }

		/// <summary>
        /// Performs initialisation tasks that are to be performed only when a new entity is created through this wrapper.
        /// </summary>
        private void OnCreated()
        {
           
        }
		
	    /// <summary>
        /// /// Raise OnActivityTypeChanged event.
        /// </summary>
        private void OnPlkIdActivityTypeChanged()
        {
            // OnActivityTypeChanged is a plain delegate field as well, so only the last handler
            // assigned with = is called.
            if (OnActivityTypeChanged != null)
            {
                OnActivityTypeChanged();
            }
        }

        /// <summary>
        /// Method to clean up any resources used by a <see cref="EvraTo.Framework.Common.Module.ViewModelBase.PosPortSTSVesselDetailViewModel"/>.
        /// </summary>
        public override void Cleanup()
        {
            // The attachment collection is cleaned up before the base class. Setting it to null
            // lets a later InitialiseAttachments build a fresh collection.
            if(Attachments != null)
			{
				Attachments.Cleanup();
				Attachments = null;
			}
            base.Cleanup();
        }
    }
}

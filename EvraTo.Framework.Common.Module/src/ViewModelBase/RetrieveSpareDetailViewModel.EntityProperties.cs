/*
 * Binds a view to the fields of a RetrieveSpareDetail: VivId, inventory name, maker reference,
 * plate sheet number, drawing position, deleted-by, and the component name and id. Every property
 * reads from the wrapped Entity, or yields null without one. Writes go into the Entity, with
 * AddConditionalIsDirty called only when the new value differs from the stored one, followed by a
 * change notification. ComponentId and ComponentName are stored separately, so keeping them
 * matched is left to the caller. Constructors wrap a supplied spare detail or a newly created one
 * through the base wrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.AppUtils;
    using EvraTo.Framework.Common.MvvmHelper;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ValidationAttributes;
    using EvraTo.Framework.Common.ViewModel;

    using EvraTo.Framework.Resource;

    using System.Linq.Expressions;
    // Use only if defined in class 
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.Custom.PlannedMaintenance.RetrieveSpareDetail))]
        
    /// <summary>
    /// This is a ViewModel class for RetrieveSpareDetail entity.
    /// </summary>
    public partial class RetrieveSpareDetailViewModel : BaseEntityWrapper<RetrieveSpareDetail>
    {            
        #region Basic Property

         
        [Validation(CustomValidationLevel.CustomUserLevel, "VivId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string VivId
        {
            // When Entity is null the getter returns null instead of dereferencing it.
            get { return Entity == null ? default(String) : Entity.VivId; }
            set 
            {
                if (Entity != null)
                {
                    // Trace: stored VivId "V1", write "V1" means Equals is true and only the
                    // notification runs; write "V2" means Equals is false, so the entity takes
                    // "V2" and AddConditionalIsDirty runs before the notification.
                    if(!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;                        
                        AddConditionalIsDirty();
                    }
                    // Notification runs after the store, so a handler reading VivId sees the new
                    // value.
                    RaisePropertyChanged(() => VivId);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "VesselInventoryName", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string VesselInventoryName
        {
            get { return Entity == null ? default(String) : Entity.VesselInventoryName; }
            set 
            {
                // Writes are accepted only while an Entity is wrapped; otherwise they vanish
                // without storing, marking or notifying.
                if (Entity != null)
                {
                    if(!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselInventoryName);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "MakerReferenceNumber", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string MakerReferenceNumber
        {
            get { return Entity == null ? default(String) : Entity.MakerReferenceNumber; }
            set 
            {
                if (Entity != null)
                {
                    // Compared with ordinal string equality, so a reference differing only in case
                    // or spacing is treated as a new value.
                    if(!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "PlateSheetNumber", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string PlateSheetNumber
        {
            get { return Entity == null ? default(String) : Entity.PlateSheetNumber; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "DrawingPosition", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string DrawingPosition
        {
            get { return Entity == null ? default(String) : Entity.DrawingPosition; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "DeletedBy", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string DeletedBy
        {
            get { return Entity == null ? default(String) : Entity.DeletedBy; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.DeletedBy, value))
                    {
                        Entity.DeletedBy = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeletedBy);
                }
            }
        }
        /// <summary>
        /// Setting ComponentName never touches ComponentId, and the reverse holds as well, so the
        /// two can refer to different components if set carelessly.
        /// </summary>
        [Validation(CustomValidationLevel.CustomUserLevel, "ComponentName", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string ComponentName
        {
            get { return Entity == null ? default(String) : Entity.ComponentName; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "ComponentId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string ComponentId
        {
            get { return Entity == null ? default(String) : Entity.ComponentId; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Forwards to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public RetrieveSpareDetailViewModel(RetrieveSpareDetail entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// The supplied spare detail is passed to the base with false as the third argument, where
        /// the creating constructor passes true.
        /// </summary>
        public RetrieveSpareDetailViewModel(RetrieveSpareDetail entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RetrieveSpareDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new RetrieveSpareDetail for the base to wrap, with isStartMarkingDirty
        /// supplied by the caller.
        /// </summary>
        public RetrieveSpareDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RetrieveSpareDetail(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Leaves the base to its parameterless constructor; no Entity is set here, and the
        /// accessors tolerate that.
        /// </summary>
        public RetrieveSpareDetailViewModel()
        {
        }

        #endregion
    }
}

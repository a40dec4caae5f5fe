/*
 * Exposes a RetrieveJobDetail's job id and name, job type code and description, system area and
 * its id, interval type and deleted-by text as bindable string properties. Each getter reads
 * straight from the wrapped Entity and falls back to null without one. Each setter writes into the
 * Entity, triggers AddConditionalIsDirty only when the stored value differs, and then raises a
 * change notification. Paired values such as SystemArea and SystemAreaId are held independently,
 * so callers must set both to keep them consistent. Constructors forward either an existing job
 * detail or a new one to the base wrapper.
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
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.Custom.PlannedMaintenance.RetrieveJobDetail))]
        
    /// <summary>
    /// This is a ViewModel class for RetrieveJobDetail entity.
    /// </summary>
    public partial class RetrieveJobDetailViewModel : BaseEntityWrapper<RetrieveJobDetail>
    {            
        #region Basic Property

         
        [Validation(CustomValidationLevel.CustomUserLevel, "JobId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string JobId
        {
            // Null is returned when no Entity is wrapped, the same value an entity with an unset
            // JobId would give.
            get { return Entity == null ? default(String) : Entity.JobId; }
            set 
            {
                if (Entity != null)
                {
                    // A write equal to the current JobId leaves dirty tracking untouched, so
                    // rebinding the same id does not flag the record as edited.
                    if(!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;                        
                        AddConditionalIsDirty();
                    }
                    // Fires whenever an Entity exists, changed or not, so a view resynchronises
                    // after any assignment.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "JobName", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string JobName
        {
            get { return Entity == null ? default(String) : Entity.JobName; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// The short code is stored on its own; setting it does not update JobTypeDescription, and
        /// the two can drift apart if only one is written.
        /// </summary>
        [Validation(CustomValidationLevel.CustomUserLevel, "JobTypeShortCode", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string JobTypeShortCode
        {
            get { return Entity == null ? default(String) : Entity.JobTypeShortCode; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "JobTypeDescription", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string JobTypeDescription
        {
            get { return Entity == null ? default(String) : Entity.JobTypeDescription; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }
        /// <summary>
        /// SystemArea and SystemAreaId are separate entity fields, and no setter here copies one
        /// into the other.
        /// </summary>
        [Validation(CustomValidationLevel.CustomUserLevel, "SystemArea", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string SystemArea
        {
            get { return Entity == null ? default(String) : Entity.SystemArea; }
            set 
            {
                if (Entity != null)
                {
                    // With SystemArea "Engine" and a write of "Engine " with a trailing space, the
                    // strings differ, so the value is stored and marked dirty, because nothing
                    // here trims input.
                    if(!object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "IntervalType", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string IntervalType
        {
            get { return Entity == null ? default(String) : Entity.IntervalType; }
            set 
            {
                // Without an Entity the assignment is silently ignored, so callers get no error
                // when writing too early.
                if (Entity != null)
                {
                    if(!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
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
        [Validation(CustomValidationLevel.CustomUserLevel, "SystemAreaId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string SystemAreaId
        {
            get { return Entity == null ? default(String) : Entity.SystemAreaId; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, the default for callers that do not
        /// choose.
        /// </summary>
        public RetrieveJobDetailViewModel(RetrieveJobDetail entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// An existing entity is wrapped with false as the base's third argument, while the
        /// creating overload passes true.
        /// </summary>
        public RetrieveJobDetailViewModel(RetrieveJobDetail entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RetrieveJobDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new RetrieveJobDetail is built here and handed to the base, so its initial field
        /// values are whatever that type's constructor gives.
        /// </summary>
        public RetrieveJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RetrieveJobDetail(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Provides no entity or context to the base; the null guards on Entity keep every property
        /// usable until one is present.
        /// </summary>
        public RetrieveJobDetailViewModel()
        {
        }

        #endregion
    }
}

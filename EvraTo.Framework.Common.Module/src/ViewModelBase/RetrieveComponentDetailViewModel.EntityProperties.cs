/*
 * Gives a view bindable access to the component id, name, position, maker, model and deleted-by
 * text of a wrapped RetrieveComponentDetail. Every property passes straight through: reads return
 * the entity's value, or null when there is no entity. Writes store into the entity, call
 * AddConditionalIsDirty only if the value differs, then raise a change notification. The partial
 * class's constructors all end in the base wrapper, either around a caller's entity or a newly
 * created one.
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
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.Custom.PlannedMaintenance.RetrieveComponentDetail))]
        
    /// <summary>
    /// This is a ViewModel class for RetrieveComponentDetail entity.
    /// </summary>
    public partial class RetrieveComponentDetailViewModel : BaseEntityWrapper<RetrieveComponentDetail>
    {            
        #region Basic Property

         
        [Validation(CustomValidationLevel.CustomUserLevel, "ComponentId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string ComponentId
        {
            // Reading with no Entity returns null, so a binding shows an empty field instead of
            // failing.
            get { return Entity == null ? default(String) : Entity.ComponentId; }
            set 
            {
                if (Entity != null)
                {
                    // For example, if ComponentId already holds "C1" and "C1" is written again,
                    // object.Equals returns true and the dirty step is skipped; writing "C2"
                    // stores it and calls AddConditionalIsDirty.
                    if(!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;                        
                        AddConditionalIsDirty();
                    }
                    // The notification follows the entity write, so listeners read the new value;
                    // it also fires for an unchanged value.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "ComponentName", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string ComponentName
        {
            get { return Entity == null ? default(String) : Entity.ComponentName; }
            set 
            {
                // A write with no Entity is dropped entirely: nothing is stored, marked dirty or
                // announced.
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
        [Validation(CustomValidationLevel.CustomUserLevel, "Position", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string Position
        {
            get { return Entity == null ? default(String) : Entity.Position; }
            set 
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing only
                    // letter case, such as "aft" to "AFT", still counts as a change.
                    if(!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "Maker", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string Maker
        {
            get { return Entity == null ? default(String) : Entity.Maker; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "Model", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string Model
        {
            get { return Entity == null ? default(String) : Entity.Model; }
            set 
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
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

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing component detail and defaults isStartMarkingDirty to true through the
        /// three-argument overload.
        /// </summary>
        public RetrieveComponentDetailViewModel(RetrieveComponentDetail entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// The base receives false as its third argument here and true in the constructor that
        /// creates a new entity.
        /// </summary>
        public RetrieveComponentDetailViewModel(RetrieveComponentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RetrieveComponentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new RetrieveComponentDetail for the base to wrap, so this view model holds an
        /// entity from the start rather than receiving one.
        /// </summary>
        public RetrieveComponentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RetrieveComponentDetail(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Runs the base's parameterless constructor; nothing here assigns an Entity, and the
        /// property null checks handle that case.
        /// </summary>
        public RetrieveComponentDetailViewModel()
        {
        }

        #endregion
    }
}

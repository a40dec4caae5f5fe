/*
 * Wraps a RiskAssessmentAreaLite DTO for binding and exposes its Name and NtyId as pass-through
 * properties. These mark the view model dirty on real changes and announce every accepted write.
 * Besides the usual constructors, it adds an Equals overload that treats two view models as the
 * same area when their NtyId values match, ignoring Name.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.AppUtils;
    using EvraTo.Framework.Common.MvvmHelper;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ValidationAttributes;
    using EvraTo.Framework.Common.ViewModel;

    using EvraTo.Framework.Resource;

    using System.Linq.Expressions;
    // Use only if defined in class 
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.DtoClasses.RiskAssessmentAreaLite))]
        
    /// <summary>
    /// This is a ViewModel class for RiskAssessmentAreaLite DtoClass.
    /// </summary>
    public class RiskAssessmentAreaLiteViewModel : BaseEntityWrapper<RiskAssessmentAreaLite>
    {            
        #region Basic Property

         
        [Validation(CustomValidationLevel.CustomUserLevel, "Name", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string Name
        {
            // Returns null when no Entity is wrapped.
            get { return Entity == null ? default(String) : Entity.Name; }
            set 
            {
                if (Entity != null)
                {
                    // Rewriting the same Name skips AddConditionalIsDirty, but the notification
                    // below still fires.
                    if(!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "NtyId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string NtyId
        {
            get { return Entity == null ? default(String) : Entity.NtyId; }
            set 
            {
                if (Entity != null)
                {
                    // NtyId drives the Equals overload, so changing it here also changes which
                    // other view models this one is considered equal to.
                    if(!object.Equals(Entity.NtyId, value))
                    {
                        Entity.NtyId = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NtyId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing area DTO and defaults isStartMarkingDirty to true.
        /// </summary>
        public RiskAssessmentAreaLiteViewModel(RiskAssessmentAreaLite entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the creating constructor passes true.
        /// </summary>
        public RiskAssessmentAreaLiteViewModel(RiskAssessmentAreaLite entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RiskAssessmentAreaLiteViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new RiskAssessmentAreaLite is created and wrapped, for callers building an area rather
        /// than editing one.
        /// </summary>
        public RiskAssessmentAreaLiteViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RiskAssessmentAreaLite(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Calls the base's parameterless constructor without assigning an Entity; the property
        /// null checks cover that.
        /// </summary>
        public RiskAssessmentAreaLiteViewModel()
        {
        }

        #endregion

         /// <summary>
         /// This is an overload, not an override of object.Equals, so calls through Equals(object)
         /// do not reach it.
         /// </summary>
         public bool Equals(RiskAssessmentAreaLiteViewModel vm)
       {
           // vm must not be null, because its NtyId is read directly; "A1" against "A1" gives
           // true, "A1" against null gives false, and two view models with null NtyId, including
           // ones without an Entity, compare equal.
           return object.Equals(vm.NtyId, NtyId);
       }
    }
}

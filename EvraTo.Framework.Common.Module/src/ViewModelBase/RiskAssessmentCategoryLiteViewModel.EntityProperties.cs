/*
 * Wraps a RiskAssessmentCategoryLite DTO so a view can bind to its Name and RmcId. Reads fall back
 * to null without an Entity. Writes store into the Entity, call AddConditionalIsDirty only on a
 * real change, and always raise a change notification when an Entity exists. An Equals overload
 * treats two view models as the same category when their RmcId values match.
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
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.DtoClasses.RiskAssessmentCategoryLite))]
        
    /// <summary>
    /// This is a ViewModel class for RiskAssessmentCategoryLite DtoClass.
    /// </summary>
    public partial class RiskAssessmentCategoryLiteViewModel : BaseEntityWrapper<RiskAssessmentCategoryLite>
    {            

        #region Basic Property
        [Validation(CustomValidationLevel.CustomUserLevel, "Name", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string Name
        {
            // Without an Entity this gives null rather than throwing.
            get { return Entity == null ? default(String) : Entity.Name; }
            set 
            {
                if (Entity != null)
                {
                    // Equal strings, compared ordinally, skip the dirty step; "Fire" over "fire"
                    // still counts as a change.
                    if(!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "RmcId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string RmcId
        {
            get { return Entity == null ? default(String) : Entity.RmcId; }
            set 
            {
                if (Entity != null)
                {
                    // RmcId is the key used by the Equals overload, so changing it changes which
                    // view models this one matches.
                    if(!object.Equals(Entity.RmcId, value))
                    {
                        Entity.RmcId = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RmcId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing category DTO and defaults isStartMarkingDirty to true.
        /// </summary>
        public RiskAssessmentCategoryLiteViewModel(RiskAssessmentCategoryLite entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// Hands the supplied entity to the base with false as the third argument, where the
        /// creating constructor passes true.
        /// </summary>
        public RiskAssessmentCategoryLiteViewModel(RiskAssessmentCategoryLite entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RiskAssessmentCategoryLiteViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new RiskAssessmentCategoryLite for the base to wrap.
        /// </summary>
        public RiskAssessmentCategoryLiteViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RiskAssessmentCategoryLite(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Assigns no Entity; the accessors' null checks keep reads and writes from failing.
        /// </summary>
        public RiskAssessmentCategoryLiteViewModel()
        {
        }

        #endregion

        /// <summary>
        /// An overload rather than an override, so Equals(object) and default equality comparers do
        /// not call it.
        /// </summary>
        public bool Equals(RiskAssessmentCategoryLiteViewModel vm)
        {
            // vm must be non-null because its RmcId is read directly; matching ids such as "R7"
            // and "R7" give true, and two null ids also compare equal.
            return object.Equals(vm.RmcId, RmcId);
        }
    }
}

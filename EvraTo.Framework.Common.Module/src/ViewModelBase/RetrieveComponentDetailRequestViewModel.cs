/*
 * Wraps a RetrieveComponentDetailRequest so a view can bind to its VesselId and
 * IsFromHotelMaintenance values. Each property reads through to the wrapped Entity and writes back
 * into it. A write calls AddConditionalIsDirty only when the value really changes, then raises a
 * change notification. Constructors either wrap an existing request or create a new one, and both
 * paths hand off to the base wrapper.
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
    [EvraTo.Framework.Common.MvvmHelper.ViewModelPropertyConfigurer(typeof(EvraTo.Contracts.Custom.PlannedMaintenance.RetrieveComponentDetailRequest))]
        
    /// <summary>
    /// This is a ViewModel class for RetrieveComponentDetailRequest entity.
    /// </summary>
    public class RetrieveComponentDetailRequestViewModel : BaseEntityWrapper<RetrieveComponentDetailRequest>
    {            
        #region Basic Property

         
        [Validation(CustomValidationLevel.CustomUserLevel, "VesselId", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public string VesselId
        {
            // With no Entity the getter yields null rather than throwing, and the setter then
            // drops any value written.
            get { return Entity == null ? default(String) : Entity.VesselId; }
            set 
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by ordinal value, so writing the same text
                    // again skips AddConditionalIsDirty, while null and an empty string count as
                    // different.
                    if(!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;                        
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every write
                    // while an Entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        [Validation(CustomValidationLevel.CustomUserLevel, "IsFromHotelMaintenance", AppMessages.VALIDATION_VIOLATION_MESSAGE)]
        				        
        public bool IsFromHotelMaintenance
        {
            // Without an Entity this reads false, which a view cannot tell apart from a stored
            // false.
            get { return Entity == null ? default(Boolean) : Entity.IsFromHotelMaintenance; }
            set 
            {
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which compares the values, so writing
                    // false over false marks nothing dirty.
                    if(!object.Equals(Entity.IsFromHotelMaintenance, value))
                    {
                        Entity.IsFromHotelMaintenance = value;                        
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromHotelMaintenance);
                }
            }
        }

        #endregion

        #region Constructors

        public RetrieveComponentDetailRequestViewModel(RetrieveComponentDetailRequest entity, INavigationContext context)
            : this(entity,context,true)
        {
        }

        /// <summary>
        /// Wrapping an existing request passes false as the base's third argument, where the
        /// creating constructors pass true; the last argument is true in both.
        /// </summary>
        public RetrieveComponentDetailRequestViewModel(RetrieveComponentDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            :base(entity, context,false, isStartMarkingDirty,true)
        {            
        }

        public RetrieveComponentDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public RetrieveComponentDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            :base(new RetrieveComponentDetailRequest(), context,true, isStartMarkingDirty,true)  
        { 
        }

        /// <summary>
        /// Supplies no entity or context; nothing here sets an Entity, and the accessors' null
        /// checks cover its absence.
        /// </summary>
        public RetrieveComponentDetailRequestViewModel()
        {
        }

        #endregion
    }
}

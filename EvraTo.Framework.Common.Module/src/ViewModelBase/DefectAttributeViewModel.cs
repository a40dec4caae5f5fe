/*
 * Wraps a defect attribute entity with the same constructor set as the other wrappers, but adds no
 * bindable properties of its own, so any access to the entity goes through the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DefectAttributeViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Enumerations.Vessel.DefectAttribute>
    {
        
        public DefectAttributeViewModel(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectAttribute entity, INavigationContext context) : this (entity, context, true) { }
        public DefectAttributeViewModel(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectAttribute entity, INavigationContext context, Boolean isStartMarkingDirty) : base (entity, context, false, isStartMarkingDirty, true) { }
        public DefectAttributeViewModel(INavigationContext context) : this (context, true) { }
        /// <summary>
        /// Creates a new, empty defect attribute for the wrapper and passes true as the third base
        /// argument, where the overload that takes an entity passes false.
        /// </summary>
        public DefectAttributeViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base (new EvraTo.DataServices.Shared.Enumerations.Vessel.DefectAttribute(), context, true, isStartMarkingDirty, true) { }
        public DefectAttributeViewModel() : base() { }
    }
}

/*
 * Builds the maintenance-job wrapper either around an existing entity or around a new
 * GenericMaintenanceJobDetail, and passes true as the last base argument in both cases. The
 * two-argument overloads default isStartMarkingDirty to true. No constructor does any further
 * setup after its base call.
 */
using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericMaintenanceJobDetailViewModel : BaseEntityWrapper<GenericMaintenanceJobDetail>
    {

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(GenericMaintenanceJobDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, so the wrapper treats the entity as an existing
        /// record, and runs no further setup afterwards.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(GenericMaintenanceJobDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true for the new-entity overload.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Starts from a new empty entity and passes true where the entity overload passes false.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new GenericMaintenanceJobDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base wrapper's parameterless constructor, passing neither an entity nor a
        /// navigation context.
        /// </summary>
        public GenericMaintenanceJobDetailViewModel()
        {
        }
    }
}

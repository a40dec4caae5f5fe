/*
 * Constructors build the prerequisites view model either around a given entity or around a freshly
 * created empty one, passing the entity and navigation context on to the base wrapper; shorter
 * overloads chain into longer ones.
 */
using System;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EngineLogBookPrerequisitesViewModel : BaseEntityWrapper<EngineLogBookPrerequisites>
    {

        /// <summary>
        /// Uses true as the default for isStartMarkingDirty.
        /// </summary>
        public EngineLogBookPrerequisitesViewModel(EngineLogBookPrerequisites entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Differs from the new-entity overload only in passing false, not true, as the third base
        /// argument.
        /// </summary>
        public EngineLogBookPrerequisitesViewModel(EngineLogBookPrerequisites entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Also uses true as the default for isStartMarkingDirty.
        /// </summary>
        public EngineLogBookPrerequisitesViewModel(INavigationContext context) : this(context, true) { }

        public EngineLogBookPrerequisitesViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EngineLogBookPrerequisites(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Runs the parameterless base constructor, so no entity or context is passed on.
        /// </summary>
        public EngineLogBookPrerequisitesViewModel()
        {
        }



    }
}

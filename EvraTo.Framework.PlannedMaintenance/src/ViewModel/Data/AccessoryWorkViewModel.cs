using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class AccessoryWorkViewModel : TableAttributeViewModel
    {
        private bool _isAccessoryWorkSelected;

        public bool IsAccessoryWorkSelected
        {
            get { return _isAccessoryWorkSelected; }
            set
            {
                // Only a real change marks the entity dirty, so re-selecting the same value leaves
                // the dirty state untouched. Whether it counts at all depends on the conditional
                // rule in the base class and the start-marking flag passed in.
                if (Set(() => IsAccessoryWorkSelected, ref _isAccessoryWorkSelected, value))
                    AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessoryWorkViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public AccessoryWorkViewModel(TableAttribute entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessoryWorkViewModel"/> class.
        /// Used for design mode
        /// </summary>
        public AccessoryWorkViewModel()
        {
            // The sample description is set only in the designer, so at runtime this constructor
            // leaves the entity fields unset.
            if (IsInDesignMode)
            {
                AttributeDescription = "Staging";
            }
        }
    }
}

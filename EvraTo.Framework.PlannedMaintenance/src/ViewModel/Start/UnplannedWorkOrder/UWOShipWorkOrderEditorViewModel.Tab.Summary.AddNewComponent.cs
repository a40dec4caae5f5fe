using System;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    /// <summary>
    /// Tab standing for adding a new component; selecting it reports true to the owner through
    /// Selected.
    /// </summary>
    public class AddNewComponentViewModel : TabItemViewModel
    {
        public Action<bool> Selected;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddNewComponentViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public AddNewComponentViewModel(INavigationContext context)
            : base(context, "ADD NEW COMPONENT", true, false)
        {

        }

        /// <summary>
        /// Saves the component.
        /// </summary>
        public void SaveComponent()
        {

        }

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // The owner is told before the base selection handling runs.
            if(Selected != null)
            {
                Selected(true);
            }

            base.OnSelected();
        }
    }
}

/*
 * Wraps a port landing form detail as a port planning task item. The constructor keeps the detail,
 * and Cleanup cleans it up and nulls the field before the base cleanup runs. Because the field is
 * then null, a second Cleanup call skips the detail and only runs the base cleanup.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class LandingFormPortPlanningTaskItem : CommonPortPlanningTaskItem
    {
        /// <summary>
        /// The task of the given landing form.
        /// </summary>
        public LandingFormPortPlanningTaskItem(EvraTo.Framework.Common.Services.INavigationContext context, PortLandingFormDetailsViewModel item) : base(context)
        {
            _landingForm = item;
        }

        #region Local Member
        private PortLandingFormDetailsViewModel _landingForm;
        #endregion

        #region Overrides

        public override void Cleanup()
        {
            if (_landingForm != null)
            {
                _landingForm.Cleanup();
                _landingForm = null;
            }

            base.Cleanup();
        }
        #endregion

        protected override void OpenLink()
        {
            if (_landingForm != null)
            {
            }
        }
    }
}

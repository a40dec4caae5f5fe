/*
 * Serves as the base for tab contents that show one landing form. It keeps that form's view model,
 * offers a Refresh that does nothing unless a subclass overrides it, and cleans up the form with
 * itself.
 */
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Data
{
    public class TabContentViewModel : BaseViewModel
    {
        protected LandingFormDetailResponseViewModel _parameter;
        public TabContentViewModel(INavigationContext context, LandingFormDetailResponseViewModel parameter) : base(context)
        {
            _parameter = parameter;
        }
        public virtual void Refresh()
        {

        }
        public override void Cleanup()
        {
            // Cleanup also calls Cleanup on the view model that was passed in and drops the
            // reference, so no other holder should go on using that view model afterwards.
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }
            base.Cleanup();
        }
    }
}

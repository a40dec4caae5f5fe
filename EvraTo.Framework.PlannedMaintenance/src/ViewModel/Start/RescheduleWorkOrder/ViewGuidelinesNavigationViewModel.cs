/*
 * Navigation view model for a guidelines page that holds an instructions string and replaces it
 * with the string parameter passed on each refresh.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class ViewGuidelinesNavigationViewModel : BaseNavigationViewModel
    {
        private string _instructions;

        public string Instructions
        {
            get => _instructions;
            set => Set(() => Instructions, ref _instructions, value);
        }

        public ViewGuidelinesNavigationViewModel() : 
            base("View Guidelines", "View Guidelines", (BaseIconViewModel)null)
        {
        }
        
        protected override void Refresh(object parameter)
        {
            // A parameter that is null or not a string sets Instructions to null rather than
            // throwing.
            Instructions = parameter as string;
        }
    }
}

/*
 * A navigation view model titled "Personal Details", with no icon; it adds nothing beyond its
 * base.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewPersonalDetailsNavigationViewModel : BaseNavigationViewModel
    {
        public CrewPersonalDetailsNavigationViewModel() : base("Personal Details", "Personal Details", null)
        {

        }
    }
}

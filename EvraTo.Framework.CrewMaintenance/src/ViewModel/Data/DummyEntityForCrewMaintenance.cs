/*
 * Declares an empty BaseViewModel subclass with only a parameterless constructor, adding no state
 * or behavior.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyEntityForCrewMaintenance : BaseViewModel
    {
        #region Constructor
        public DummyEntityForCrewMaintenance() : base()
        {
        }
        #endregion
    }
}

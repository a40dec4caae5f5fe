/*
 * Adds one public, parameterless method to the partial view model class.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
		/// <summary>
		/// The body is empty, so a call reads and changes no state.
		/// </summary>
		public void MapSetupEntityToLogBookParameters()
        {
        }
	}
}

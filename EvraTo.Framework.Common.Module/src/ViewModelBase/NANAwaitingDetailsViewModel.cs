/*
 * A class with only an empty constructor and no members or state.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class NANAwaitingDetailsViewModel
    {
        public NANAwaitingDetailsViewModel()
        {
        }
    }
}

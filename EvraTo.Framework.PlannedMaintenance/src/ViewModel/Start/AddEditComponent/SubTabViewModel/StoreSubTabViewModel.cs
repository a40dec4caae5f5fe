/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class StoreSubTabViewModel
    {
        public StoreSubTabViewModel()
        {
            
        }
    }
}

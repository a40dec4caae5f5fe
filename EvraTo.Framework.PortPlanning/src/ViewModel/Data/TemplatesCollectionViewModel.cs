/*
 * Declares a type with only a parameterless constructor and no fields or behaviour.
 */
namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class TemplatesCollectionViewModel
    {
        public TemplatesCollectionViewModel()
        {
        }
    }
}

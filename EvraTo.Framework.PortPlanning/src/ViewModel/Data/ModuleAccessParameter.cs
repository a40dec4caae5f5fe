/*
 * A plain holder for one boolean flag, with no logic.
 */
namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class ModuleAccessParameter
    {
        public bool HasPurchasingAccess { get; set; }
    }
}

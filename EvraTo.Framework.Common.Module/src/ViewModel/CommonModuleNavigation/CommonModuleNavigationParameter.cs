/*
 * Carries vessel and type ids as strings in one navigation parameter object.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CommonModuleNavigation
{
    public class CommonModuleNavigationParameter
    {
        #region Public Properties        
        public string VesselId { get; set; }        
        public string TypeId { get; set; }
        #endregion

    }
}

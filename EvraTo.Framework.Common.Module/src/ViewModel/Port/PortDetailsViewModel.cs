using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    /// <summary>
    /// The port a yard is being added to, handed between the yard screens; holds the port's
    /// services text.
    /// </summary>
    public class PortDetailsViewModel : BaseViewModel
    {
        private string _prtServices;

        public string PrtServices
        {
            get { return _prtServices; }
            set { Set(() => PrtServices, ref _prtServices, value); }
        }
    }
}

/*
 * Holds a load name and an integer percentage; both setters go through the inherited Set, passing
 * a property expression so changes are reported under that property's name.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LoadPercentageDetail : BaseViewModel
    {
        private int _loadPercentage;
        private string _loadName;

        public int LoadPercentage
        {
            get => _loadPercentage;
            set => Set(() => LoadPercentage, ref _loadPercentage, value);
        }

        public string LoadName
        {
            get => _loadName;
            set => Set(() => LoadName, ref _loadName, value);
        }
    }
}

/*
 * Holds an integer value and its description as bindable properties. Each setter raises
 * PropertyChanged through Set only when the new value differs.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class LandingPagePiechartDetailsViewMopdel : BaseViewModel
    {
        private int _valueData;
        private string _description;

        public int ValueData { get { return _valueData; } set { Set<int>(() => ValueData, ref _valueData, value); } }
        public string Description { get { return _description; } set { Set<string>(() => Description, ref _description, value); } }
    }
}

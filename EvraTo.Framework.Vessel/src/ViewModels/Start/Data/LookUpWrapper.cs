/*
 * Pairs a Lookup with an IsSelected flag, both stored through the base Set helper. Changing the
 * flag triggers no further work here and leaves the Lookup untouched.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class LookUpWrapper : BaseViewModel
    {
        private bool _isSelected;

        private Lookup _lookUp;

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        public Lookup LookUp
        {
            get => _lookUp;
            set => Set(() => LookUp, ref _lookUp, value);
        }
    }
}

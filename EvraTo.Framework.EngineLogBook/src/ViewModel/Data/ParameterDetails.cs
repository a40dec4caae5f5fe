/*
 * Holds the measuring parameter and component group picked together as one bindable pair. Each
 * setter goes through the MvvmLight Set helper, which stores the value and raises PropertyChanged
 * only when the new value differs from the stored one.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Data
{
    /// <summary>
    /// Plain observable holder with no logic of its own. Both selections start null and stay
    /// independent: setting one never clears or changes the other.
    /// </summary>
    public class ParameterDetails : ObservableObject
    {
        private Parameter _selectedMeasuringParameter;
        private ComponentGroup _selectedComponentGroup;


        public Parameter SelectedMeasuringParameter
        {
            get => _selectedMeasuringParameter;
            set => Set(() => SelectedMeasuringParameter, ref _selectedMeasuringParameter, value);
        }

        public ComponentGroup SelectedComponentGroup
        {
            get => _selectedComponentGroup;
            set => Set(() => SelectedComponentGroup, ref _selectedComponentGroup, value);
        }
    }
}

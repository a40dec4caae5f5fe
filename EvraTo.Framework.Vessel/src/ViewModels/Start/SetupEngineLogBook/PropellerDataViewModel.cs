/*
 * Holds the label, pitch value and linked component for one propeller's pitch entry in the engine
 * setup. The label is built from the propeller's number, and the parameterless constructor
 * supplies fixed sample values for design use.
 */
#region ::Using::

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion ::Using::

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class PropellerDataViewModel : BaseViewModel
    {
        private string _label;
        private decimal _pitch;
        private int _labelCount;
        private SearchComponentsResponse _component;

        public string Label
        {
            get => _label;
            set => Set(() => Label, ref _label, value);
        }

        public decimal Pitch
        {
            get => _pitch;
           
            set => Set(() => Pitch, ref _pitch, value);
        }

        public int LabelCount
        {
            get => _labelCount;
            set => Set(() => LabelCount, ref _labelCount, value);
        }

        public SearchComponentsResponse Component
        {
            get => _component;
            set => Set(() => Component, ref _component, value);
        }

        /// <summary>
        /// Sample values only; LabelCount stays 0 and Component stays unset.
        /// </summary>
        public PropellerDataViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Label = "Propeller No. 1 Pitch";
            Pitch = 3.24M;
        }

        public PropellerDataViewModel(INavigationContext context, int labelCount, SearchComponentsResponse component) : base(context)
        {
            LabelCount = labelCount;
            // The number is both stored and shown in the label, e.g. 2 gives "Propeller No. 2
            // pitch".
            Label = $"Propeller No. {labelCount} pitch";
            Component =  component;
        }
    }
    
}

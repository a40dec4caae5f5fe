/*
 * Holds one thruster entry: a numbered "Driven By" label, the selected thruster type and an
 * associated component from a component search. The constructor fixes the label and stores the
 * component exactly as passed, which may be null. The thruster type is set later through its
 * property. For example, `labelCounter` 2 gives the label "Thruster 2 Driven By".
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class ThrusterDataViewModel : Framework.Common.ViewModel.BaseViewModel
    {
        private string _thrusterLabel;

        private int _labelCount;

        private ThrusterType _selectedThrusterType;

        private SearchComponentsResponse _component;

        public string ThrusterLabel
        {
            get { return _thrusterLabel; }
            set { this.Set(() => ThrusterLabel, ref _thrusterLabel, value); }
        }

        public int LabelCount
        {
            get { return _labelCount; }
            set { this.Set(() => LabelCount, ref _labelCount, value); }
        }

        public ThrusterType SelectedThrusterType
        {
            get { return _selectedThrusterType; }
            set { this.Set(() => SelectedThrusterType, ref _selectedThrusterType, value); }
        }

        public SearchComponentsResponse Component
        {
            get { return _component; }
            set { this.Set(() => Component, ref _component, value); }
        }

        public ThrusterDataViewModel(INavigationContext context, int labelCounter, SearchComponentsResponse component) : base(context)
        {
            this.LabelCount = labelCounter;
            this.ThrusterLabel = "Thruster " + labelCounter + " Driven By";
            this.Component = component;
        }
    }
}

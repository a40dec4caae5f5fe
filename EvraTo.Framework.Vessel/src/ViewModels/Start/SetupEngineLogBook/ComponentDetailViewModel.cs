/*
 * Holds one component-detail entry for display: a component search result (`ComponentDetail`) and
 * a label made from a caller-supplied prefix and an ordinal. The constructor builds the label, and
 * the `ComponentDetail` component is assigned afterwards through its property.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class ComponentDetailViewModel : Framework.Common.ViewModel.BaseViewModel
    {
        private SearchComponentsResponse _componentDetail;

        private int _labelCount;

        private string _label;

        public SearchComponentsResponse ComponentDetail
        {
            get { return _componentDetail; }
            set { this.Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public int LabelCount
        {
            get { return _labelCount; }
            set { this.Set(() => LabelCount, ref _labelCount, value); }
        }

        public string Label
        {
            get { return _label; }
            set { this.Set(() => Label, ref _label, value); }
        }

        public ComponentDetailViewModel(INavigationContext context, int labelCount, string label) : base(context)
        {
            // `LabelCount` is set first because the next line reads it. For example, label
            // "Generator" with `labelCount` 2 gives "Generator - 2". A null label gives " - 2",
            // because C# string concatenation treats null as empty.
            this.LabelCount = labelCount;
            this.Label = label + " - " + this.LabelCount;
        }

        public override void Cleanup()
        {
            // The field is cleared directly instead of through the property, so `ComponentDetail`
            // raises no change notification during teardown.
            _componentDetail = null;
            base.Cleanup();
        }
    }
}

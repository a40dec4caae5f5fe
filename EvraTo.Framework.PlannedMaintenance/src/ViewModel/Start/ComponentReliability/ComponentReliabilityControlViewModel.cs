/*
 * Supplies four integer values for a component reliability control, each exposed as a bindable
 * property. The runtime constructor always sets fixed numbers. The parameterless constructor uses
 * a design navigation context and sets the same numbers only in design mode, so at runtime that
 * instance keeps zeros.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentReliability
{
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    public class ComponentReliabilityControlViewModel : BaseViewModel
    {
        private int _unitValue;
        private int _installedValue;
        private int _componentValue;
        private int _modelValue;
        /// <summary>
        /// Each setter goes through Set, so bound views update only when a value actually changes.
        /// </summary>
        public int UnitValue
        {
            get { return _unitValue; }
            set { Set(() => UnitValue, ref _unitValue, value); }
        }
        public int InstalledValue
        {
            get { return _installedValue; }
            set { Set(() => InstalledValue, ref _installedValue, value); }
        }
        public int ComponentValue
        {
            get { return _componentValue; }
            set { Set(() => ComponentValue, ref _componentValue, value); }
        }
        public int ModelValue
        {
            get { return _modelValue; }
            set { Set(() => ModelValue, ref _modelValue, value); }
        }
        public ComponentReliabilityControlViewModel(INavigationContext context)
            : base(context)
        {
            // These are fixed literal values, not loaded from any service or from the navigation
            // context.
            this.ModelValue = 78;
            this.InstalledValue = 58;
            this.UnitValue = 64;
            this.ComponentValue = 45;
        }
        /// <summary>
        /// Without a context argument, the base class receives the design context.
        /// </summary>
        public ComponentReliabilityControlViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this branch is skipped, so all four properties stay at 0.
            if (this.IsInDesignMode)
            {
                this.ModelValue = 78;
                this.InstalledValue = 58;
                this.UnitValue = 64;
                this.ComponentValue = 45;
            }
        }
    }
}

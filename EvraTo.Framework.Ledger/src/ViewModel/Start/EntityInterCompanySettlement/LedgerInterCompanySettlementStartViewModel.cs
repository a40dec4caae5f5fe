/*
 * Hosts an inter-company settlement control inside a navigation view. Each refresh builds a new
 * control on this view's navigation context and assigns it to the bound property before the base
 * refresh runs. Cleanup cleans the control up and drops it before the base cleanup.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.EntityInterCompanySettlement
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Input;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.ViewModel.InterCompanySettlement;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Ledger inter-co invoices start view model class implementation.
    /// </summary>
    public class LedgerInterCompanySettlementStartViewModel : BaseNavigationViewModel
    {

        #region Fields
        /// <summary>
        /// Null until the first refresh, and null again after Cleanup.
        /// </summary>
        private InterCompanySettlementControlViewModel _interCompanySettlementControl;
        #endregion

        #region Properties

        /// <summary>
        /// Propery for inter-company settlement.
        /// </summary>
        public InterCompanySettlementControlViewModel InterCompanySettlementControl{
            get
            {
                return _interCompanySettlementControl;
            }
            set
            {
                // Set raises the change notification only when the reference differs, so the view
                // rebinds to each newly built control.
                Set(() => InterCompanySettlementControl, ref _interCompanySettlementControl, value);
            }
        }
        #endregion

        /// <summary>
        /// Initializes <see cref="LedgerInterCompanySettlementStartViewModel"/> class.
        /// </summary>
        public LedgerInterCompanySettlementStartViewModel()
            : base("Entity Inter-Co Invoices", "Entity Inter-Co Invoices", new ResourceIcon("InterCompanySettlementGeometry"))
        {
        }

        /// <summary>
        /// Refreshes data in view model
        /// </summary>
        /// <param name="parameter">Parameter to refresh data with.</param>
        protected override void Refresh(object parameter)
        {
            // A new control is built on every refresh, sharing this view's NavigationContext, so
            // each refresh starts the control from scratch instead of reloading the existing
            // instance.
            InterCompanySettlementControl = new InterCompanySettlementControlViewModel(NavigationContext, true);

            // The control is assigned first, so it already exists when the base refresh runs.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleanup memory of objects.
        /// </summary>
        public override void Cleanup()
        {
            // The null check covers Cleanup before any refresh or a repeated Cleanup, and clearing
            // the field stops the control being cleaned up twice.
            if(_interCompanySettlementControl != null)
            {
                _interCompanySettlementControl.Cleanup();
                _interCompanySettlementControl = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Holds the detail pane for one accounting company on the billing-input screen. It builds two
 * tabs, generation and audit logs, with generation selected first. It also exposes two commands
 * that open batch-processing and missing-rates dialogs for that company. The selected company
 * arrives through Parameter, which both command handlers read when they run.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class BillingInputStartItemViewModel : DetailViewModel
    {
        #region Fields

        /// <summary>
        /// Tab instances are created in InitialiseItems and kept here so both go into the same tab
        /// collection.
        /// </summary>
        private GenerateBillingInputTabViewModel _generateBillingInputTab;
        private GenerateBillingInputAuditLogsTabViewModel _auditLogsTab;
        private RelayCommand _batchProcessingCommand;
        private RelayCommand _missingRatesCommand;

        #endregion Fields

        #region Command

        public RelayCommand BatchProcessingCommand
        {
            get
            {
                // Created lazily on first access and cached; once Cleanup clears the field, the
                // next read builds a fresh command.
                return _batchProcessingCommand ?? (_batchProcessingCommand = new RelayCommand(OnBatchProcessing));
            }
        }
        public RelayCommand MissingRatesCommand
        {
            get
            {
                return _missingRatesCommand ?? (_missingRatesCommand = new RelayCommand(GetMissingRates));
            }
        }

        #endregion Command

        #region Constructor

        public BillingInputStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }
        /// <summary>
        /// Parameterless constructor with a design-time navigation context.
        /// </summary>
        public BillingInputStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Does nothing until a company has been set as Parameter; then passes that company's name
        /// and id to the batch-processing dialog.
        /// </summary>
        private void OnBatchProcessing()
        {
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.GenerateBatchProcessingDialog(
                    NavigationContext,
                    (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyName,
                    (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId);
            }
        }
        /// <summary>
        /// Same guard as batch processing, but the missing-rates dialog needs only the company id.
        /// </summary>
        private void GetMissingRates()
        {
            if (Parameter != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.GetMissingRatesDialog(
                    NavigationContext,
                    (Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId);
            }
        }
        protected override INavigationChildCollection InitialiseItems()
        {
            // IsSelected is set here so the generation tab is the one shown when the pane opens.
            _generateBillingInputTab = new GenerateBillingInputTabViewModel(NavigationContext) { IsSelected = true };
            _auditLogsTab = new GenerateBillingInputAuditLogsTabViewModel(NavigationContext);

            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { _generateBillingInputTab, _auditLogsTab });
            }
            else
            {
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] { _generateBillingInputTab, _auditLogsTab });
            }
        }
        #endregion
        /// <summary>
        /// Drops both cached commands so they hold no handlers after the pane is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            _batchProcessingCommand = null;
            _missingRatesCommand = null;
        }
    }
}

/*
 * Builds the sales invoice dialog's tab collection from three flags. The constructors store the
 * vessel, master and consolidated flags before calling Initialise, and InitialiseItems reads them
 * to choose which tab view models to create. Outside design mode each set puts a detail tab first,
 * marked selected, and ends with the audit tab. The flags are set only in the constructors.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselSalesInvoiceDetail;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Picks the set of tabs for the dialog from the vessel, master and consolidated flags.
    /// </summary>
    public class SalesInvoiceMainDialogDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// When true, InitialiseItems builds the vessel detail tab instead of the ordinary one.
        /// </summary>
        private bool _isVessel;
        /// <summary>
        /// Read only inside the vessel branch, where true drops the memo tab.
        /// </summary>
        private bool _isMasterInvoice;
        /// <summary>
        /// Reaches the tabs only for vessel invoices that are not master invoices.
        /// </summary>
        private bool _isConsolidated;

        #region Constructors
        /// <summary>
        /// When this constructor is used, _isConsolidated stays false.
        /// </summary>
        public SalesInvoiceMainDialogDetailViewModel(INavigationContext context, bool isVessel, bool isMasterInvoice) : base(context)
        {
            _isVessel = isVessel;
            _isMasterInvoice = isMasterInvoice;
            Initialise();
        }
        /// <summary>
        /// Only this overload lets a vessel invoice's tabs be built as consolidated.
        /// </summary>
        public SalesInvoiceMainDialogDetailViewModel(INavigationContext context, bool isVessel, bool isMasterInvoice,bool isConsolidated) : base(context)
        {
            _isVessel = isVessel;
            _isMasterInvoice = isMasterInvoice;
            _isConsolidated = isConsolidated;
            Initialise();
        }

        /// <summary>
        /// All three flags stay false here, but InitialiseItems ignores them in design mode.
        /// </summary>
        public SalesInvoiceMainDialogDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            Initialise();
        }
        #endregion

        /// <summary>
        /// Each non-design branch marks the detail tab IsSelected, so the dialog opens on details.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            // The designer gets every tab type, built with their design-time constructors.
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                {
                    new SalesInvoiceDetailTabViewModel(),
                    new VesselSalesInvoiceDetailTabViewModel(),
                    new SalesInvoiceMemoTabViewModel(),
                    new SalesInvoiceAuditTabViewModel()
                });
            }

            if (_isVessel)
            {
                // Master vessel invoices have no memo tab, and their audit tab is always created
                // as not consolidated.
                if (_isMasterInvoice)
                {
                    return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                     {
                        new VesselSalesInvoiceDetailTabViewModel(NavigationContext){IsSelected = true},
                        new SalesInvoiceAuditTabViewModel(NavigationContext,false)
                    });
                }
                else
                {
                    // Example: vessel true, master false and consolidated true give the vessel
                    // detail, memo and audit tabs, with the detail and audit tabs both created
                    // with consolidated set to true.
                    return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                    {
                    new VesselSalesInvoiceDetailTabViewModel(NavigationContext,_isConsolidated){IsSelected = true},
                    new SalesInvoiceMemoTabViewModel(NavigationContext),
                    new SalesInvoiceAuditTabViewModel(NavigationContext,_isConsolidated)
                    });
                }
            }
            else
            {
                // Non-vessel invoices always pass false for consolidated, whatever _isConsolidated
                // is set to.
                return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
                {
                    new SalesInvoiceDetailTabViewModel(NavigationContext){IsSelected = true},
                    new SalesInvoiceMemoTabViewModel(NavigationContext),
                    new SalesInvoiceAuditTabViewModel(NavigationContext,false)
                });
            }
        }
    }
}

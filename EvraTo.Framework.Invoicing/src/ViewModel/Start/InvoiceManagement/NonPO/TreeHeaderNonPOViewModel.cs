/*
 * Holds the row collection for a non-PO tree header and which kind of parent was selected: entity,
 * fleet or vessel. Three read-only flags expose that kind. The runtime constructor takes both
 * values from the caller. The parameterless one fills in sample invoice summaries only in design
 * mode. Cleanup empties and releases the collection.
 */
using EvraTo.Framework.Invoicing.Model;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Framework.Common.Services.Default;
    using Framework.Common.ViewModel;
    using Framework.Common.Module.ViewModelBase;
    using static Framework.Invoicing.Model.Enumerations;
    using Contracts.Custom.Accounts;

    public class TreeHeaderNonPOViewModel : BaseViewModel
    {
        #region Private Variables

        private TreeHeaderNonPOCollectionViewModel _treeHeaderCollection;
        /// <summary>
        /// Only assigned in the constructors, so the IsCalledFor flags stay fixed for the
        /// instance's life and raise no change notification.
        /// </summary>
        private SelectedItemType _selectedparentType;

        #endregion

        #region Public Properties

        public TreeHeaderNonPOCollectionViewModel TreeHeaderCollection
        {
            get
            {
                return _treeHeaderCollection;
            }

            set
            {
                Set(() => TreeHeaderCollection, ref _treeHeaderCollection, value);
            }
        }

        public bool IsCalledForEntity
        {
            get
            {
                // At most one of the three flags is true; any other SelectedItemType value leaves
                // all three false.
                return _selectedparentType == SelectedItemType.Entity ? true : false;
            }
        }

        public bool IsCalledForFleet
        {
            get
            {
                return _selectedparentType == SelectedItemType.Fleet ? true : false;
            }
        }

        public bool IsCalledForSelectedVessel
        {
            get
            {
                return _selectedparentType == SelectedItemType.Vessel ? true : false;
            }
        }

        #endregion

        #region Constructors

        public TreeHeaderNonPOViewModel(TreeHeaderNonPOCollectionViewModel headerCollection, SelectedItemType selectedparentType)
        {
            _selectedparentType = selectedparentType;
            // Assigns the field directly rather than the property, so Set is not called during
            // construction; a null collection is stored as is.
            _treeHeaderCollection = headerCollection;
        }

        /// <summary>
        /// Outside design mode this constructor sets nothing here, leaving the collection null and
        /// the parent type at the enum's default value.
        /// </summary>
        public TreeHeaderNonPOViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                var summaries = new List<InvoiceSummaryForApprovalViewModel>();
                // Two sample accounting companies with different counts give the designer
                // distinguishable rows.
                summaries.Add(new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval { AccountingCompanyId = "1037", InvoiceCount = 10, DisputeInvoiceCount = 5, NonCodedAcountCount = 0, ThreeMonthsOlderInvoiceCount = 7 }, NavigationContext));
                summaries.Add(new InvoiceSummaryForApprovalViewModel(new InvoiceSummaryForApproval { AccountingCompanyId = "1234", InvoiceCount = 15, DisputeInvoiceCount = 10, NonCodedAcountCount = 2, ThreeMonthsOlderInvoiceCount = 10 }, NavigationContext));

                this.TreeHeaderCollection = new TreeHeaderNonPOCollectionViewModel(summaries);
                // Vessel makes IsCalledForSelectedVessel true in the designer preview.
                _selectedparentType = SelectedItemType.Vessel;
            }
        }

        #endregion

        public override void Cleanup()
        {
            // The null check makes repeated Cleanup calls harmless. Clearing before dropping the
            // reference also empties the same collection for any other holder.
            if (_treeHeaderCollection != null)
            {
                _treeHeaderCollection.Clear();
                _treeHeaderCollection = null;
            }
        }
    }
}

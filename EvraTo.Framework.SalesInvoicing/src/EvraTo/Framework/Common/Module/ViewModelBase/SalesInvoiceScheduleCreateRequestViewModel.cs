/*
 * View model for creating a schedule request from a sales invoice. It keeps the request entity's
 * ChildInvoices list in step with an observable collection of child-invoice view models.
 * Single-item and range change events from that collection both run AddSchedules, then
 * RemoveSchedules, then invoke the callback the owning dialog passed in, so the dialog can
 * re-evaluate its commands. Changes to the dirty state invoke the same callback. For a master
 * invoice the constructor also builds a company lookup and an empty selection collection, and
 * Cleanup detaches the handlers and releases each owned collection before the base cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public class SalesInvoiceScheduleCreateRequestViewModel : CreateScheduleRequestViewModel
    {
        #region Data members

        /// <summary>
        /// Company types used for the lookup; AfterCreated fills it with SupplierMO, Office and
        /// Customer.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Optional callback from the hosting dialog; it is cleared in Cleanup so later events no
        /// longer reach the dialog.
        /// </summary>
        private Action _dialogRaiseCommandChanges;
        private CustomerCollectionViewModel _companyList;
        private SpecialisedObservableCollection<CompanyLookupWrapper> _selectedCompanyList;

        #endregion

        #region Properties

        public List<CompanyTypeEnum> CompanyTypeList
        {
            get { return _companyTypeList; }
            set { Set(() => CompanyTypeList, ref _companyTypeList, value); }
        }

        /// <summary>
        /// Gets the child invoices.
        /// </summary>
        /// <value>
        /// The child invoices.
        /// </value>
        public ScheduleInvoiceCollectionViewModel ChildInvoices
        {
            get;
            private set;
        }

        public CustomerCollectionViewModel CompanyList
        {
            get { return _companyList; }
            set
            {
                Set(() => CompanyList, ref _companyList, value);
            }
        }

        public SpecialisedObservableCollection<CompanyLookupWrapper> SelectedCompanyList
        {
            get { return _selectedCompanyList; }
            set
            {
                Set(() => SelectedCompanyList, ref _selectedCompanyList, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceScheduleCreateRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public SalesInvoiceScheduleCreateRequestViewModel(INavigationContext context, string parentInvoiceId, Action dialogRaiseCommandChanges, bool isMasterInvoice)
            : base(context, false)
        {
            ChildInvoices = new ScheduleInvoiceCollectionViewModel(context);

            // Both events are subscribed because the collection can report changes one item at a
            // time or as a range, and each path must update Entity.ChildInvoices.
            ChildInvoices.CollectionChanged += ChildInvoices_CollectionChanged;
            ChildInvoices.CollectionRangeChanged += ChildInvoices_CollectionRangeChanged;

            ParentInvoiceId = parentInvoiceId;
            _dialogRaiseCommandChanges = dialogRaiseCommandChanges;

            // Only a master invoice gets the company lookup and selection; otherwise both stay
            // null, which Cleanup allows for.
            if (isMasterInvoice)
            {
                CompanyList = new CustomerCollectionViewModel(string.Empty, CompanyTypeList, CompanyTypeEnum.Customer, default(VesselManOffType?), null);
                CompanyList.Refresh();
                SelectedCompanyList = new SpecialisedObservableCollection<CompanyLookupWrapper>(NavigationContext);
            }
        }

        /// <summary>
        /// Leaves ChildInvoices, the callback and the company collections unset.
        /// </summary>
        public SalesInvoiceScheduleCreateRequestViewModel()
        {
            
        }

        #endregion Constructors & Destructors

        #region Methods

        /// <summary>
        /// Each item is cast to the detail view model and its Entity is appended to the request's
        /// list; a null list, as for events with no new items, is a no-op.
        /// </summary>
        private void AddSchedules(IList schedules)
        {
            if (schedules == null) return;

            foreach (var item in schedules)
            {
                Entity.ChildInvoices.Add((item as CreateScheduleChildInvoiceDetailViewModel).Entity);
            }
        }

        /// <summary>
        /// Removes by entity reference, so only the exact entity objects added earlier are taken
        /// out of the request's list.
        /// </summary>
        private void RemoveSchedules(IList schedules)
        {
            if (schedules == null) return;

            foreach (var item in schedules)
            {
                Entity.ChildInvoices.Remove((item as CreateScheduleChildInvoiceDetailViewModel).Entity);
            }
        }

        #endregion

        #region EventHandlers

        void ChildInvoices_CollectionRangeChanged(object sender, Services.NotifyCollectionRangeChangedEventArgs<CreateScheduleChildInvoiceDetailViewModel> e)
        {
            // Additions run before removals, so for a replacement the new entity is appended and
            // the old one removed. With entities [A, B] and B replaced by C, the list goes to [A,
            // B, C] and then [A, C].
            AddSchedules(e.NewItems);
            RemoveSchedules(e.OldItems);
            RaiseDialogCommands();
        }

        void ChildInvoices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            AddSchedules(e.NewItems);
            RemoveSchedules(e.OldItems);
            RaiseDialogCommands();
        }

        #endregion

        protected override void AfterCreated()
        {
            // Gives AddSchedules and RemoveSchedules a non-null list to work on, starting empty.
            Entity.ChildInvoices = new List<CreateScheduleChildInvoiceDetail>();
            CompanyTypeList = new List<CompanyTypeEnum>() { CompanyTypeEnum.SupplierMO, CompanyTypeEnum.Office, CompanyTypeEnum.Customer };
            IsGrouped = true;
        }

        protected override void OnIsDirtyChanged()
        {
            // The dialog callback runs before the base handling of the dirty change.
            RaiseDialogCommands();
            base.OnIsDirtyChanged();
        }

        private void RaiseDialogCommands()
        {

            // The callback may be null, either because none was passed in or because Cleanup has
            // cleared it.
            if (_dialogRaiseCommandChanges != null)
                _dialogRaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Handlers are detached before ChildInvoices is cleaned up, so changes made during its
            // cleanup do not reach the entity or the dialog.
            ChildInvoices.CollectionChanged -= ChildInvoices_CollectionChanged;
            ChildInvoices.CollectionRangeChanged -= ChildInvoices_CollectionRangeChanged;
            ChildInvoices.Cleanup();
            _dialogRaiseCommandChanges = null;

            // These checks are needed because the company objects exist only for master invoices
            // and may already have been released.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
                _companyTypeList = null;
            }

            if (_companyList != null)
            {
                _companyList.Cleanup();
                _companyList = null;
            }

            if (_selectedCompanyList != null)
            {
                _selectedCompanyList.Cleanup();
                _selectedCompanyList = null;
            }

            base.Cleanup();
            
        }
    }
}

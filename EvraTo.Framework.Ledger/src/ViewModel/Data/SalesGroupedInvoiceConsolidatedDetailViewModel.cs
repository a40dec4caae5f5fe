/*
 * Wraps a consolidated sales grouped invoice detail entity for data binding, exposing its totals,
 * customer fields, aged-days range and invoice count as properties that read from and write to the
 * entity. Each setter marks the wrapper dirty only when the stored value really changes, and
 * raises change notification whenever an entity is present. A command takes an id, cancels and
 * replaces the busy state and token of any earlier lookup, asks the data service for company
 * entity details, and exposes them as CustomerDetail unless every contact field is empty. Cleanup
 * releases the detail view model and the cached command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Every model property below follows one pattern, so a change to that pattern should be made
    /// to all of them together.
    /// </summary>
    public class SalesGroupedInvoiceConsolidatedDetailViewModel : BaseEntityWrapper<SalesGroupedInvoiceConsolidatedDetail>
    {
        #region Fields

        /// <summary>
        /// Backing field for CustomerDetail; the detail view model it holds is cleaned up by this
        /// instance when it is replaced or when this instance is cleaned up.
        /// </summary>
        CompanyEntityDetailsViewModel _customerDetail;

        #endregion

        #region Properties

        #region Model Properties

        public decimal? TotalCurr
        {
            // With no wrapped entity the getter returns null instead of throwing.
            get { return Entity != null ? Entity.TotalCurr : default(decimal?); }
            set
            {
                // Without an entity the value is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // Object.Equals copes with null on either side, so setting null over null is
                    // treated as no change; for example, writing 10.5 over 10.5 skips the dirty
                    // marking.
                    if (!Object.Equals(Entity.TotalCurr, value))
                    {
                        Entity.TotalCurr = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was unchanged, so bound controls
                    // re-read the property on every assignment.
                    RaisePropertyChanged(() => TotalCurr);
                }
            }
        }
        public decimal? TotalBase
        {
            get { return Entity != null ? Entity.TotalBase : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalBase, value))
                    {
                        Entity.TotalBase = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalBase);
                }
            }
        }
        /// <summary>
        /// Strings are compared with ordinal, case-sensitive equality, so changing "abc" to "ABC"
        /// counts as a change and marks the wrapper dirty.
        /// </summary>
        public string CustomerId
        {
            get { return Entity != null ? Entity.CustomerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }
        public string Customer
        {
            get { return Entity != null ? Entity.Customer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Customer, value))
                    {
                        Entity.Customer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Customer);
                }
            }
        }
        public string CustomerType
        {
            get { return Entity != null ? Entity.CustomerType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustomerType, value))
                    {
                        Entity.CustomerType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CustomerType);
                }
            }
        }
        public string CurrencyID
        {
            get { return Entity != null ? Entity.CurrencyID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }
        public string AgedDaysRange
        {
            get { return Entity != null ? Entity.AgedDaysRange : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AgedDaysRange, value))
                    {
                        Entity.AgedDaysRange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AgedDaysRange);
                }
            }
        }
        /// <summary>
        /// Same pattern with a nullable count; null and 0 are different values, so replacing null
        /// with 0 marks the wrapper dirty.
        /// </summary>
        public int? InvoiceCount
        {
            get { return Entity != null ? Entity.InvoiceCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceCount, value))
                    {
                        Entity.InvoiceCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InvoiceCount);
                }
            }
        }
        public decimal? TotalOutstandingAmount
        {
            get { return Entity != null ? Entity.TotalOutstandingAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalOutstandingAmount, value))
                    {
                        Entity.TotalOutstandingAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalOutstandingAmount);
                }
            }
        }
        public decimal? TotalFuctionalOutstandingAmount
        {
            get { return Entity != null ? Entity.TotalFuctionalOutstandingAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalFuctionalOutstandingAmount, value))
                    {
                        Entity.TotalFuctionalOutstandingAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFuctionalOutstandingAmount);
                }
            }
        }
        public decimal? TotalPaidAmount
        {
            get { return Entity != null ? Entity.TotalPaidAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalPaidAmount, value))
                    {
                        Entity.TotalPaidAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalPaidAmount);
                }
            }
        }
        public decimal? TotalFuctionalPaidAmount
        {
            get { return Entity != null ? Entity.TotalFuctionalPaidAmount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalFuctionalPaidAmount, value))
                    {
                        Entity.TotalFuctionalPaidAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFuctionalPaidAmount);
                }
            }
        }

        #endregion
      

        #region Reference data tables ViewModel Properties

        public CompanyEntityDetailsViewModel CustomerDetail
        {
            get { return _customerDetail; }
            // Set only assigns and notifies when the reference differs; it does not clean up the
            // previous detail view model, so callers must do that before replacing it, as
            // GetCustomerDetail does.
            set { Set(() => CustomerDetail, ref _customerDetail, value); }
        }

        #endregion


        #region ViewModel Properties

        public string CustomerTypeDescription
        {
            get
            {
                // Returns null when there is no entity or the stored customer type is null, empty
                // or whitespace.
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerType))
                {
                    // The stored key is turned into an enum member name by the helper and then
                    // parsed; Enum.Parse raises ArgumentException if that name is not a member,
                    // and nothing in this getter catches it.
                    CustomerTypes customerTypeEnum = (CustomerTypes)Enum.Parse(typeof(CustomerTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(CustomerTypes), Entity.CustomerType));
                    return EnumsHelper.GetDescription<CustomerTypes>(customerTypeEnum);
                }
                return default(string);
            }
        }

        #endregion

        #region Commands

        RelayCommand<string> _getCustomerDetailCommand;
        public RelayCommand<string> GetCustomerDetailCommand
        {
            get
            {
                // Created on first access and cached; Cleanup clears the cache, so a later access
                // builds a fresh command.
                return _getCustomerDetailCommand ?? (_getCustomerDetailCommand = new RelayCommand<string>(GetCustomerDetail));
            }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Starts dirty marking by default by passing true for isStartMarkingDirty.
        /// </summary>
        public SalesGroupedInvoiceConsolidatedDetailViewModel(SalesGroupedInvoiceConsolidatedDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// constructor that creates a new entity passes true.
        /// </summary>
        public SalesGroupedInvoiceConsolidatedDetailViewModel(SalesGroupedInvoiceConsolidatedDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    

        public SalesGroupedInvoiceConsolidatedDetailViewModel(INavigationContext context) :
        this(context, true)
        {
        }


        /// <summary>
        /// Creates a fresh empty entity to wrap, for a record not yet loaded from the data service.
        /// </summary>
        public SalesGroupedInvoiceConsolidatedDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new SalesGroupedInvoiceConsolidatedDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    

        /// <summary>
        /// Passes nothing to the base, so no entity or navigation context is set by this
        /// constructor.
        /// </summary>
        public SalesGroupedInvoiceConsolidatedDetailViewModel()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Being async void, it must not let exceptions escape, which is why the awaited call below
        /// catches all of them. A null id does nothing and leaves any current detail in place.
        /// </summary>
        async void GetCustomerDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // The previous detail view model is cleaned up before the new request starts. The
                // property is cleared at the same time.
                if (_customerDetail != null)
                {
                    _customerDetail.Cleanup();
                    CustomerDetail = null;
                }
                // The earlier token is released before a new one is created, so only the token for
                // this request stays current.
                ReleaseCurrentCancelationToken();
                // Busy is raised before the request and always lowered in the finally block, which
                // keeps each AddIsBusy matched by one RemoveIsBusy, even on cancellation or
                // failure.
                AddIsBusy();
                var token = CreateCurrentCancelationToken();
                Framework.Common.Model.Accounts.CompanyEntityDetails data = null;
                try
                {
                    // The id is passed through unchanged to the maintainer service together with
                    // the token for this request.
                    data = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { /* Expected */ }
                catch (Exception) { /* No details are shown when the lookup fails */ }
                finally
                {
                    // Runs on success, cancellation and failure alike.
                    RemoveIsBusy();
                }
                // When the lookup failed or was cancelled, data is null and CustomerDetail stays
                // null, having been cleared above if it was set.
                if (data != null)
                {
                    // A record with all nine contact fields null or empty has nothing to show; if,
                    // say, only CmpEmail is filled, a detail view model is still created.
                    if (string.IsNullOrEmpty(data.CmpAddr) &&
                        string.IsNullOrEmpty(data.CmpTown) &&
                        string.IsNullOrEmpty(data.CmpState) &&
                        string.IsNullOrEmpty(data.CmpPostCode) &&
                        string.IsNullOrEmpty(data.CmpTelephone) &&
                        string.IsNullOrEmpty(data.CmpMobile) &&
                        string.IsNullOrEmpty(data.CmpFax) &&
                        string.IsNullOrEmpty(data.CmpEmail) &&
                        string.IsNullOrEmpty(data.CmpWww))
                    {
                        CustomerDetail = null;
                    }
                    else
                    {
                        // The new detail view model shares this view model's navigation context.
                        CustomerDetail = new CompanyEntityDetailsViewModel(data, NavigationContext);
                    }
                }
            }
        }

        public override void Cleanup()
        {

            // The field is cleared directly rather than through the property, so no change
            // notification is raised during cleanup.
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }

            _getCustomerDetailCommand = null;
            // Base cleanup runs last, after this class has released the resources it owns.
            base.Cleanup();

        }
        #endregion
    }
}

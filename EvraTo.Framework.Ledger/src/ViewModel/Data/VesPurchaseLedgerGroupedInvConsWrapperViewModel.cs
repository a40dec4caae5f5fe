/*
 * Presents one supplier-and-currency invoice group as bindable properties over its response
 * entity, and loads that supplier's contact details on demand. Every entity-backed property
 * follows the same pattern: the getter returns null or 0 when there is no Entity, and the setter
 * writes through to Entity, marks it dirty only on a real change, and raises the change
 * notification even when the value is unchanged. GetSupplierCommand fetches company details for a
 * supplier id. It then replaces SupplierDetail with a new view model, or sets it to null when none
 * of the contact fields has content.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VesPurchaseLedgerGroupedInvConsWrapperViewModel : BaseEntityWrapper<VesPurchaseLedgerGroupedInvConsDetailResponse>
    {
        /// <summary>
        /// This stays null until a lookup succeeds, and it is set back to null when the lookup
        /// returns no contact data.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;

        public string Supplier
        {
            get { return Entity?.Supplier; }
            set
            {
                // With no Entity the setter does nothing, not even raise a notification. With an
                // Entity it always raises one, whether or not the value changed.
                if (Entity != null)
                {
                    // object.Equals copes with nulls, so null over null is not a change. Because
                    // decimal equality ignores scale, setting 5.00m over 5m is not a change
                    // either.
                    if (!object.Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supplier);
                }
            }
        }

        public decimal? TotalAmount
        {
            // This returns null when there is no Entity, so bound fields show as empty rather than
            // zero.
            get { return Entity == null ? default(decimal?) : Entity.TotalAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        public decimal? TotalBaseAmount
        {
            get { return Entity == null ? default(decimal?) : Entity.TotalBaseAmount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalBaseAmount, value))
                    {
                        Entity.TotalBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalBaseAmount);
                }
            }
        }

        public string CurrencyID
        {
            get { return Entity?.CurrencyID; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyID, value))
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyID);

                }
            }
        }

        /// <summary>
        /// The collection reads this as the supplier filter when it opens the group's invoice list.
        /// </summary>
        public string SupplierId
        {
            get { return Entity?.SupplierId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        public DateTime? LastPaymentDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastPaymentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPaymentDate, value))
                    {
                        Entity.LastPaymentDate = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => LastPaymentDate);
                }
            }
        }

        public int NoOfInvoices
        {
            // This returns 0 when there is no Entity, which looks the same as a group with no
            // invoices.
            get { return Entity == null ? 0 : Entity.NoOfInvoices; }
            set
            {
                if (Entity != null)
                {
                    // The int values are boxed and compared by value, so the same count marks
                    // nothing dirty.
                    if (!object.Equals(Entity.NoOfInvoices, value))
                    {
                        Entity.NoOfInvoices = value;
                        AddConditionalIsDirty();

                    }
                    RaisePropertyChanged(() => NoOfInvoices);
                }
            }
        }

        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get
            {
                return _supplierDetail;
            }

            set
            {
                // MvvmLight's Set raises the notification only when the new reference differs from
                // the old one.
                Set(() => SupplierDetail, ref _supplierDetail, value);
            }
        }

        private RelayCommand<string> _getSupplierDetailCommand;
        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                // The command is created lazily, once, and Cleanup clears it.
                return _getSupplierDetailCommand
                    ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        public VesPurchaseLedgerGroupedInvConsWrapperViewModel(VesPurchaseLedgerGroupedInvConsDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The two-argument entity constructor chains here with isStartMarkingDirty set to true.
        /// </summary>
        public VesPurchaseLedgerGroupedInvConsWrapperViewModel(VesPurchaseLedgerGroupedInvConsDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesPurchaseLedgerGroupedInvConsWrapperViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// This path supplies a new, empty response, so Entity is never null when the wrapper is
        /// built this way.
        /// </summary>
        public VesPurchaseLedgerGroupedInvConsWrapperViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesPurchaseLedgerGroupedInvConsDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        public VesPurchaseLedgerGroupedInvConsWrapperViewModel() { }

        /// <summary>
        /// async void because it is a command handler; a failed or cancelled lookup is caught here
        /// and leaves the result null.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id does nothing at all, whereas an empty string still goes to the service.
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    // Any earlier detail view model is cleaned up before the new lookup starts.
                    _supplierDetail.Cleanup();
                }

                // The current cancellation token is replaced, so each lookup runs under a fresh
                // token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                CompanyEntityDetails result = null;

                // Busy is raised only for the service call and is released in finally, whether the
                // call succeeds, is cancelled or fails.
                this.AddIsBusy();

                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // On cancellation or failure result stays null and the previous SupplierDetail is kept, even
                // though it was already cleaned up.
                if (result != null)
                {
                    // If all nine contact fields are null or empty, SupplierDetail becomes null so
                    // no empty detail is shown. If even one field has content, for example only an
                    // email, a new CompanyEntityDetailsViewModel is built.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) && string.IsNullOrEmpty(result.CmpPostCode) &&
                        string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile) && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }

        public override void Cleanup()
        {
            // Only the reference is dropped here. The detail view model's own Cleanup is called
            // only when GetSupplierDetail replaces it.
            if (_supplierDetail != null)
                _supplierDetail = null;

            // Clearing the field means GetSupplierCommand would build a new command if it were
            // read after cleanup.
            _getSupplierDetailCommand = null;

            base.Cleanup();
        }
    }
}

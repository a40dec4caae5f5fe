/*
 * Extends the inter-company totals row with a supplier contact detail fetched on demand through a
 * lazily built command, plus a status description set at construction. The command's handler
 * replaces any earlier detail with a freshly loaded one, tracking busy state and a per-request
 * cancellation token, and Cleanup disposes the detail and drops the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.InterCompanySettlement
{
    public class InterCompanyTotalsResponseWrapperViewModel : InterCompanyTotalsResponseViewModel
    {
        private CompanyEntityDetailsViewModel _supplierDetail;
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set
            {
                Set<CompanyEntityDetailsViewModel>(() => SupplierDetail, ref _supplierDetail, value);
            }
        }

        private string _invoiceStatusWithDescription;
        public string InvoiceStatusWithDescription
        {
            get { return _invoiceStatusWithDescription; }
            set
            {
                Set<string>(() => InvoiceStatusWithDescription, ref _invoiceStatusWithDescription, value);
            }
        }


        //Right-Click Get Contact Detail
        private RelayCommand<string> _getSupplierDetailCommand;
        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                // Built on first access; Cleanup clears the field, so a later read builds a new
                // command.
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        /// <summary>
        /// An empty row, as the design-time sample data builds.
        /// </summary>
        public InterCompanyTotalsResponseWrapperViewModel()
            : this(new InterCompanyTotalsResponse(), null)
        {
        }

        public InterCompanyTotalsResponseWrapperViewModel(InterCompanyTotalsResponse entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // An InvoiceStatus of 25 sets the description; 20 or below leaves it null.
            if (InvoiceStatus > 20)
            {
                InvoiceStatusWithDescription = "Invoice status > 20";
            }
        }

        /// <summary>
        /// Handler for GetSupplierCommand; a null id returns without touching the current detail,
        /// otherwise the earlier detail is cleaned up before the request is made.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }

                // The previous token is released and a new one created before each request, so
                // every fetch runs under its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                Framework.Common.Model.Accounts.CompanyEntityDetails result = null;

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // A failed call also leaves result null, so the current detail is kept.
                }
                finally
                {
                    // Runs after success, cancellation and failure, so the busy count stays balanced.
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    // A detail is shown only if at least one of the nine contact fields has text:
                    // a result with only CmpEmail set gets a view model, while one with every
                    // field null or empty clears SupplierDetail.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState) && string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile) && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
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

        /// <summary>
        /// Cleans up and drops the detail and clears the command field before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            _getSupplierDetailCommand = null;


            base.Cleanup();
        }
    }
}

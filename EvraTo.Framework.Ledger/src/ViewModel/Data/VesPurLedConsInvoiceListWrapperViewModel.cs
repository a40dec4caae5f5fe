/*
 * Wraps one VesPurLedConsInvoiceListResponse row for binding, exposing its fields as properties
 * that write through to the entity, mark the wrapper dirty only on a real change, and raise change
 * notifications. Two commands fetch extra detail on demand. The supplier command asks
 * ShipsureMaintainerService for company details, and the vessel command asks SSFinanceAPI for
 * vessel management details; each turns the response into a child view model stored in
 * SupplierDetail or VesselDetail. Both fetches wrap the service call in AddIsBusy and RemoveIsBusy
 * and take their token from the wrapper's CreateCurrentCancelationToken. Cleanup drops the child
 * view models and cached commands before handing over to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VesPurLedConsInvoiceListWrapperViewModel: BaseEntityWrapper<VesPurLedConsInvoiceListResponse>
    {
        #region Methods    
        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter yields null when
        /// there is no entity, and the setter does nothing at all without one. With an entity, the
        /// value is written and AddConditionalIsDirty is called only when object.Equals finds a
        /// difference, but PropertyChanged is raised either way, so setting CoyId from "A" to "A"
        /// notifies bindings without marking the wrapper dirty.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity?.CoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string CoyName
        {
            get { return this.Entity?.CoyName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }
        public string SupplierName
        {
            get { return this.Entity?.SupplierName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }
        public string VesselShortName
        {
            get { return this.Entity?.VesselShortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselShortName, value))
                    {
                        this.Entity.VesselShortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselShortName);
                }
            }
        }
        public string InvoiceNo
        {
            get { return this.Entity?.InvoiceNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNo, value))
                    {
                        this.Entity.InvoiceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceNo);
                }
            }
        }
        public string InvoiceText
        {
            get { return this.Entity?.InvoiceText; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceText, value))
                    {
                        this.Entity.InvoiceText = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvoiceText);
                }
            }
        }
        public string CurrencyID
        {
            get { return this.Entity?.CurrencyID; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyID, value))
                    {
                        this.Entity.CurrencyID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyID);
                }
            }
        }
        /// <summary>
        /// Nullable decimals compare by value through object.Equals, which ignores scale, so
        /// assigning 10.0 over 10 counts as no change and does not mark the wrapper dirty.
        /// </summary>
        public decimal? InhTotalCurr
        {
            get { return this.Entity?.InhTotalCurr; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalCurr, value))
                    {
                        this.Entity.InhTotalCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhTotalCurr);
                }
            }
        }
        public decimal? InhTotalBase
        {
            get { return this.Entity?.InhTotalBase; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhTotalBase, value))
                    {
                        this.Entity.InhTotalBase = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhTotalBase);
                }
            }
        }

        /// <summary>
        /// Dates compare through DateTime equality, which looks at ticks only, so the same instant
        /// assigned with a different Kind is treated as unchanged and is not written.
        /// </summary>
        public DateTime? InhDateSupInv
        {
            get { return this.Entity?.InhDateSupInv; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhDateSupInv, value))
                    {
                        this.Entity.InhDateSupInv = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhDateSupInv);
                }
            }
        }
        public DateTime? InhDatePost
        {
            get { return this.Entity?.InhDatePost; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhDatePost, value))
                    {
                        this.Entity.InhDatePost = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhDatePost);
                }
            }
        }
        public DateTime? InhDatePaid
        {
            get { return this.Entity?.InhDatePaid; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhDatePaid, value))
                    {
                        this.Entity.InhDatePaid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhDatePaid);
                }
            }
        }
        public string VoucherNumber
        {
            get { return this.Entity?.VoucherNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }
            /// <summary>
            /// Unlike the others, InhStatus is a non-nullable int, so with no entity the getter
            /// returns 0 instead of null, and a read of 0 cannot tell an empty wrapper from a zero
            /// status.
            /// </summary>
            public int InhStatus
        {
            get { return this.Entity == null ? default : this.Entity.InhStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhStatus, value))
                    {
                        this.Entity.InhStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhStatus);
                }
            }
        }
        public string InhPayRunNumber
        {
            get { return this.Entity?.InhPayRunNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InhPayRunNumber, value))
                    {
                        this.Entity.InhPayRunNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InhPayRunNumber);
                }
            }
        }

        /// <summary>
        /// Set raises PropertyChanged only when the new reference differs from the stored one;
        /// assigning the same instance again notifies nothing.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set { Set(() => this.SupplierDetail, ref _supplierDetail, value); }
        }

        private VesselManagementEntityViewModel _vesselDetail;
        public VesselManagementEntityViewModel VesselDetail
        {
            get { return _vesselDetail; }
            set { Set(() => this.VesselDetail, ref _vesselDetail, value); }
        }

        /// <summary>
        /// DocId and IsDocumentAvailable both derive from InvoiceDocumentId, giving "Yes"/"No" and
        /// "Y"/"N" respectively; a null or empty id, or a missing entity, yields the negative form.
        /// They are computed on every read, and nothing in this class raises a change notification
        /// for them.
        /// </summary>
        public string DocId => this.Entity != null && !string.IsNullOrEmpty(this.Entity.InvoiceDocumentId) ? "Yes" : "No";

        public string IsDocumentAvailable => this.Entity != null && !string.IsNullOrEmpty(this.Entity.InvoiceDocumentId) ? "Y" : "N";

        private RelayCommand<string> _getSupplierDetailCommand;
        public RelayCommand<string> GetSupplierDetailCommand
        {
            // Created on first access and cached, so bindings keep one instance; Cleanup clears
            // the field, after which the next read builds a new command.
            get { return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail)); }
        }

        /// <summary>
        /// Runs as an async void command handler, so every fault from the service call is caught
        /// here and leaves the result null.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id returns at once, leaving the current SupplierDetail and busy state
            // untouched.
            if (selectedSupplierId != null)
            {
                if(_supplierDetail != null)
                {
                    // The previous child is cleaned up before the new fetch, but it stays assigned
                    // to SupplierDetail until a non-null result replaces it or the empty-contact
                    // check clears it.
                    _supplierDetail.Cleanup();
                }

                // The current token is released before a new one is created, so this request runs
                // with its own token from CreateCurrentCancelationToken.
                this.ReleaseCurrentCancelationToken();
                this.AddIsBusy();               
                var token = this.CreateCurrentCancelationToken();
                CompanyEntityDetails result = null;

                try
                {
                    result = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    // RemoveIsBusy sits in finally so the AddIsBusy above is matched even when the
                    // call throws or is cancelled.
                    this.RemoveIsBusy();
                }

                if (result != null)
                {
                    // A company whose nine address and contact fields are all null or empty gets
                    // no view model at all; one with only CmpEmail filled in still gets a
                    // CompanyEntityDetailsViewModel.
                    if (string.IsNullOrEmpty(result.CmpAddr) && string.IsNullOrEmpty(result.CmpTown) && string.IsNullOrEmpty(result.CmpState)
                                        && string.IsNullOrEmpty(result.CmpPostCode) && string.IsNullOrEmpty(result.CmpTelephone) && string.IsNullOrEmpty(result.CmpMobile)
                                            && string.IsNullOrEmpty(result.CmpFax) && string.IsNullOrEmpty(result.CmpEmail) && string.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, this.NavigationContext);
                    }
                }
            }
        }

        private RelayCommand<string> _getVesselDetailCommand;
        public RelayCommand<string> GetVesselDetailCommand
        {
            get { return _getVesselDetailCommand ?? (_getVesselDetailCommand = new RelayCommand<string>(GetVesselDetail)); }
        }

        /// <summary>
        /// Follows the same shape as GetSupplierDetail against the vessel service, but creates its
        /// token inline through CreateCurrentCancelationToken, and only cancellation is caught
        /// here; other exceptions propagate out of this async void handler.
        /// </summary>
        private async void GetVesselDetail(string selectedAuxId)
        {
            if (selectedAuxId != null)
            {
                // Goes through the VesselDetail property rather than the field; the old child is
                // cleaned up before the fetch starts.
                if (VesselDetail != null)
                {
                    VesselDetail.Cleanup();
                }

                this.AddIsBusy();
                VesselManagementDetailsResponse result = null;

                try
                {
                    result = await this.VMService.DataService.SSFinanceAPI.GetVesselManagementDetails(selectedAuxId, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Paired with AddIsBusy above so the busy count is restored whether the call
                    // completes or is cancelled.
                    this.RemoveIsBusy();
                }

                // VesselDetail is cleared through Set after every completed or cancelled call, so
                // a null result leaves the property null, whereas SupplierDetail keeps its
                // previous value when its fetch yields nothing.
                VesselDetail = null;
                if (result != null)
                {
                    VesselDetail = new VesselManagementEntityViewModel(result, this.NavigationContext);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking by default; the third base argument
        /// is false here and true only in the constructor that creates its own empty response.
        /// </summary>
        public VesPurLedConsInvoiceListWrapperViewModel(VesPurLedConsInvoiceListResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public VesPurLedConsInvoiceListWrapperViewModel(VesPurLedConsInvoiceListResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Builds a fresh, empty VesPurLedConsInvoiceListResponse through the overload below, again
        /// with dirty tracking started by default.
        /// </summary>
        public VesPurLedConsInvoiceListWrapperViewModel(INavigationContext context) : this(context, true)
        { }

        public VesPurLedConsInvoiceListWrapperViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesPurLedConsInvoiceListResponse(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes nothing to the base class, so Entity and the navigation context are whatever its
        /// parameterless constructor leaves them, and the properties above depend on that.
        /// </summary>
        public VesPurLedConsInvoiceListWrapperViewModel()
        {

        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the child view models by writing the fields directly, so no PropertyChanged is
        /// raised and the children's own Cleanup is not called here; in this class their Cleanup
        /// runs only from the fetch methods before a new request.
        /// </summary>
        public override void Cleanup()
        {
            if (_supplierDetail != null)
            {
                _supplierDetail = null;
            }

            if(_vesselDetail != null)
            {
                _vesselDetail = null;
            }
            
            // Clearing the cached commands lets the getters build fresh ones if the wrapper is
            // used again; base.Cleanup runs last, after this class has released its own
            // references.
            _getSupplierDetailCommand = null;
            _getVesselDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

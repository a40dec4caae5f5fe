/*
 * Wraps an order-and-invoice entity for binding, with the same pass-through property pattern as
 * EntityInvoiceDetailsViewModel. Getters default to null or zero without an entity, while setters
 * write to the entity, mark it dirty only on a real change and always notify while an entity
 * exists. The class also loads a company on demand: GetCompanyDetailCommand takes a company id and
 * starts an asynchronous lookup through the data service. When that lookup ends, Company is
 * replaced with a new wrapper, either filled or empty. Cleanup releases that company wrapper and
 * the cached command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityInvoiceOrderDetailsViewModel : BaseEntityWrapper<EntityInvoiceOrderDetails>
	{
        /// <summary>
        /// There is no parameterless constructor, so every instance receives its entity and
        /// navigation context through the base constructor. The context is later passed on to each
        /// Company wrapper created below.
        /// </summary>
        public EntityInvoiceOrderDetailsViewModel(EntityInvoiceOrderDetails entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// An ordinary pass-through string. Nothing here feeds it to GetCompanyDetailCommand, so
        /// the command's id comes from whatever binds to it.
        /// </summary>
        public String AccountingCompanyId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.AccountingCompanyId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by value and are case-sensitive. Any change marks the
                    // wrapper dirty, and the notification below is raised whenever an entity
                    // exists.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }
        public String OrderNumber
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.OrderNumber
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }
        public String OrderTitle
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.OrderTitle
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderTitle);
                }
            }
        }
        public String SupplierName
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.SupplierName
                            : null;
            }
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
        public String OrderCurrency
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.OrderCurrency
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderCurrency, value))
                    {
                        this.Entity.OrderCurrency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderCurrency);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as zero. The setter compares by numeric value, so 5.0 and 5.00
        /// count as equal and leave the wrapper clean.
        /// </summary>
        public decimal POAmount
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.POAmount
                            : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.POAmount, value))
                    {
                        this.Entity.POAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.POAmount);
                }
            }
        }
        public decimal OrderFreightAmount
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.OrderFreightAmount
                            : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderFreightAmount, value))
                    {
                        this.Entity.OrderFreightAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderFreightAmount);
                }
            }
        }
        public String InvoiceNumber
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceNumber
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceNumber, value))
                    {
                        this.Entity.InvoiceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceNumber);
                }
            }
        }
        public String InvoiceSupplier
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceSupplier
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceSupplier, value))
                    {
                        this.Entity.InvoiceSupplier = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceSupplier);
                }
            }
        }
        /// <summary>
        /// Stored apart from OrderCurrency. The two are never compared here, so an invoice can hold
        /// a different currency than its order.
        /// </summary>
        public String InvoiceCurrency
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceCurrency
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceCurrency, value))
                    {
                        this.Entity.InvoiceCurrency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceCurrency);
                }
            }
        }
        /// <summary>
        /// Like POAmount and OrderFreightAmount, this reads zero when there is no entity. No total
        /// is computed from the other amounts.
        /// </summary>
        public decimal InvoiceTotalCost
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceTotalCost
                            : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceTotalCost, value))
                    {
                        this.Entity.InvoiceTotalCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceTotalCost);
                }
            }
        }
        public String InvoiceDocumentId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceDocumentId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceDocumentId, value))
                    {
                        this.Entity.InvoiceDocumentId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceDocumentId);
                }
            }
        }
        public String SupplierId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.SupplierId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SupplierId);
                }
            }
        }
        /// <summary>
        /// Independent of SupplierId. The wrapper never copies or compares the two, so they can
        /// differ.
        /// </summary>
        public String InvoiceSupplierId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.InvoiceSupplierId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceSupplierId, value))
                    {
                        this.Entity.InvoiceSupplierId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceSupplierId);
                }
            }
        }
        public String OrderTypeId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.OrderTypeId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTypeId, value))
                    {
                        this.Entity.OrderTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderTypeId);
                }
            }
        }
        /// <summary>
        /// Holds the company wrapper built by the last finished lookup. It is null until then and
        /// null again after Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _company;
        private RelayCommand<string> _getCompanyDetailCommand;
        /// <summary>
        /// Created on first read and cached. Cleanup clears the cache, so a read after Cleanup
        /// builds a new command.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));

        /// <summary>
        /// Null, empty or whitespace ids are ignored, leaving Company as it was. Otherwise the
        /// lookup task is started and not awaited, so the command returns at once and Company
        /// changes later, when the task finishes.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var task = GetCompanyDetailId(companyId);
            }
        }
        /// <summary>
        /// Runs one lookup: marks the wrapper busy, swaps in a fresh cancellation token, awaits the
        /// data service, and then replaces Company, even after an error.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            CompanyEntityDetails company = null;
            // The busy marker is added before anything can throw and removed in finally, so each
            // lookup adds and removes exactly one marker whatever the outcome.
            this.AddIsBusy();
            // The token of any earlier lookup is released and a new one created for this call, and
            // only this new token is passed to the service.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                // Any exception here, cancellation included, is caught and discarded below. The
                // company simply stays null, and no error reaches the command's caller.
                company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A cancelled or failed lookup, or one that returns null, lands in the else branch.
            // That branch sets Company to an empty wrapper built from the navigation context
            // alone, so bindings see a non-null Company after every completed lookup.
            if (company != null)
            {
                this.Company = new CompanyEntityDetailsViewModel(company, this.NavigationContext);
            }
            else
            {
                this.Company = new CompanyEntityDetailsViewModel(this.NavigationContext);
            }
        }
        /// <summary>
        /// Cleans up the company wrapper through the field, so no Company change notification is
        /// raised. It then drops the cached command and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_company != null)
            {
                _company.Cleanup();
                _company = null;
            }
            _getCompanyDetailCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The setter stores any value, null included, and notifies every time without comparing it
        /// with the old value.
        /// </summary>
        public CompanyEntityDetailsViewModel Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }
    }
}

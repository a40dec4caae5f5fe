/*
 * Exposes each field of a SupplierDetailsForQuoteAuthorization entity as a bindable property, and
 * adds a command that loads the supplier's company details. Every entity property reads through to
 * Entity and falls back to null, false or zero when no entity is attached; writes are kept only
 * when an entity is present. A write that changes the stored value calls AddConditionalIsDirty,
 * and every write to an attached entity raises PropertyChanged whether or not the value changed.
 * GetCompanyDetailCommand passes a company id to GetCompanyDetail, which starts GetCompanyDetailId
 * without awaiting it. That method holds the busy mark, swaps in a fresh cancellation token and
 * stores the service's answer in Company. Cleanup drops the cached command and the loaded company
 * before handing over to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupplierDetailsForQuoteAuthorizationViewModel : BaseEntityWrapper<SupplierDetailsForQuoteAuthorization>
    {
        /// <summary>
        /// Holds the last company returned by GetCompanyWithPaths. It is written only through the
        /// Company setter, so every change raises PropertyChanged, and Cleanup resets it to null.
        /// </summary>
        CompanyEntityDetails _company;
        /// <summary>
        /// Created on the first read of GetCompanyDetailCommand and reused after that. Cleanup sets
        /// it to null, so a later read builds a new command.
        /// </summary>
        RelayCommand<string> _getCompanyDetailCommand;
        /// <summary>
        /// SupplierOrderId shows the pattern that every entity property in this class follows: the
        /// getter reads the entity field through ?., and the setter ignores writes while Entity is
        /// null.
        /// </summary>
        public string SupplierOrderId
        {
            get
            {
                // With no entity attached this returns null instead of throwing, so bindings can
                // read it before an entity is set.
                return this.Entity?.SupplierOrderId;
            }

            set
            {
                // Without an entity the value is dropped: nothing is stored, no dirty mark is
                // added and no PropertyChanged is raised, so a later read still gives null.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value, so writing the string already
                    // stored leaves the dirty state alone. A different value, including null over
                    // a non-null value, is stored and marked dirty.
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This call sits outside the equality check, so even an unchanged write raises
                    // PropertyChanged for this property.
                    this.RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }

        public string SupplierName
        {
            get
            {
                return this.Entity?.SupplierName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierName);
                }
            }
        }

        public bool IsBELVITO
        {
            get
            {
                // A missing entity reads as false, so the view cannot tell an unattached entity
                // from one whose flag is false.
                return this.Entity?.IsBELVITO ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsBELVITO);
                }
            }
        }

        public bool IsPreferred
        {
            get
            {
                return this.Entity?.IsPreferred ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsPreferred, value))
                    {
                        Entity.IsPreferred = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsPreferred);
                }
            }
        }

        public decimal QuoteAmount
        {
            get
            {
                // A missing entity reads as 0.0m, the same as a stored zero amount.
                return this.Entity?.QuoteAmount ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both values are boxed decimals, and decimal equality ignores scale. With
                    // 1.0m stored, writing 1.00m counts as equal, so nothing is stored, no dirty
                    // mark is added and the entity keeps 1.0m, yet PropertyChanged is still
                    // raised.
                    if (!object.Equals(Entity.QuoteAmount, value))
                    {
                        Entity.QuoteAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => QuoteAmount);
                }
            }
        }

        public decimal FreightAmount
        {
            get
            {
                // Uses the same 0.0m fallback as QuoteAmount, so a missing entity and a stored
                // zero read alike.
                return this.Entity?.FreightAmount ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.FreightAmount, value))
                    {
                        Entity.FreightAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FreightAmount);
                }
            }
        }

        public decimal PackagingAmount
        {
            get
            {
                return this.Entity?.PackagingAmount ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PackagingAmount, value))
                    {
                        Entity.PackagingAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PackagingAmount);
                }
            }
        }

        public string SupplierOrderCurrrencyId
        {
            get
            {
                return this.Entity?.SupplierOrderCurrrencyId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderCurrrencyId, value))
                    {
                        Entity.SupplierOrderCurrrencyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierOrderCurrrencyId);
                }
            }
        }

        public decimal QuoteAmountInPoVesselCurrency
        {
            get
            {
                // Falls back to 0.0m without an entity. This value is stored as given and is not
                // worked out from QuoteAmount or any currency field here.
                return this.Entity?.QuoteAmountInPoVesselCurrency ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.QuoteAmountInPoVesselCurrency, value))
                    {
                        Entity.QuoteAmountInPoVesselCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => QuoteAmountInPoVesselCurrency);
                }
            }
        }

        public decimal FreightAccrualInPoVesselCurrency
        {
            get
            {
                return this.Entity?.FreightAccrualInPoVesselCurrency ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.FreightAccrualInPoVesselCurrency, value))
                    {
                        Entity.FreightAccrualInPoVesselCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FreightAccrualInPoVesselCurrency);
                }
            }
        }

        public string PoVesselCurrency
        {
            get
            {
                return this.Entity?.PoVesselCurrency;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PoVesselCurrency, value))
                    {
                        Entity.PoVesselCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PoVesselCurrency);
                }
            }
        }

        public int ExpectedWorkDays
        {
            get
            {
                // Reads 0 without an entity, the same value as a stored zero.
                return this.Entity?.ExpectedWorkDays ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value, so writing 5 over a stored 5 only raises
                    // PropertyChanged and adds no dirty mark.
                    if (!object.Equals(Entity.ExpectedWorkDays, value))
                    {
                        Entity.ExpectedWorkDays = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ExpectedWorkDays);
                }
            }
        }

        public bool IsFullResponse
        {
            get
            {
                return this.Entity?.IsFullResponse ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsFullResponse, value))
                    {
                        Entity.IsFullResponse = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFullResponse);
                }
            }
        }

        public string SupplierNotes
        {
            get
            {
                return this.Entity?.SupplierNotes;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierNotes, value))
                    {
                        Entity.SupplierNotes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierNotes);
                }
            }
        }

        /// <summary>
        /// Unlike the bool properties above, this one is bool? and passes the entity value through
        /// without a fallback, so null, true and false stay three separate states.
        /// </summary>
        public bool? IsHazardousGoods
        {
            get
            {
                return this.Entity?.IsHazardousGoods;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats null and false as different, so changing null to false
                    // stores the value and adds a dirty mark.
                    if (!object.Equals(Entity.IsHazardousGoods, value))
                    {
                        Entity.IsHazardousGoods = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsHazardousGoods);
                }
            }
        }

        public string SparePartTypeCode
        {
            get
            {
                return this.Entity?.SparePartTypeCode;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeCode, value))
                    {
                        Entity.SparePartTypeCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SparePartTypeCode);
                }
            }
        }

        public string SparePartTypeName
        {
            get
            {
                return this.Entity?.SparePartTypeName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeName, value))
                    {
                        Entity.SparePartTypeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SparePartTypeName);
                }
            }
        }

        public string ExpectedWorkCountry
        {
            get
            {
                return this.Entity?.ExpectedWorkCountry;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedWorkCountry, value))
                    {
                        Entity.ExpectedWorkCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ExpectedWorkCountry);
                }
            }
        }

        public bool IsFeedbackRequired
        {
            get
            {
                return this.Entity?.IsFeedbackRequired ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsFeedbackRequired, value))
                    {
                        Entity.IsFeedbackRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsFeedbackRequired);
                }
            }
        }

        public int ItemsNotQuotedCount
        {
            get
            {
                // Falls back to 0 without an entity. This count and TotalItemsCount are separate
                // entity fields, and neither setter changes the other.
                return this.Entity?.ItemsNotQuotedCount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.ItemsNotQuotedCount, value))
                    {
                        Entity.ItemsNotQuotedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ItemsNotQuotedCount);
                }
            }
        }

        public int TotalItemsCount
        {
            get
            {
                return this.Entity?.TotalItemsCount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.TotalItemsCount, value))
                    {
                        Entity.TotalItemsCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TotalItemsCount);
                }
            }
        }

        public string Port
        {
            get
            {
                return this.Entity?.Port;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Port);
                }
            }
        }

        public string SupplierCompanyId
        {
            get
            {
                return this.Entity?.SupplierCompanyId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierCompanyId);
                }
            }
        }

        public string FeedbackSupplierOrderId
        {
            get
            {
                return this.Entity?.FeedbackSupplierOrderId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.FeedbackSupplierOrderId, value))
                    {
                        Entity.FeedbackSupplierOrderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FeedbackSupplierOrderId);
                }
            }
        }

        /// <summary>
        /// A nullable enum read straight from the entity, so both a missing entity and an entity
        /// with no status give null.
        /// </summary>
        public PurchaseOrderStatus? SupplierOrderStatus
        {
            get
            {
                return this.Entity?.SupplierOrderStatus;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed enum values compare by their underlying value, and null equals null,
                    // so clearing an already empty status only raises PropertyChanged.
                    if (!object.Equals(Entity.SupplierOrderStatus, value))
                    {
                        Entity.SupplierOrderStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierOrderStatus);
                }
            }
        }

        public bool IsProformaRequested
        {
            get
            {
                return this.Entity?.IsProformaRequested ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsProformaRequested, value))
                    {
                        Entity.IsProformaRequested = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsProformaRequested);
                }
            }
        }

        public decimal PackagingAccrualInPoVesselCurrency
        {
            get
            {
                return this.Entity?.PackagingAccrualInPoVesselCurrency ?? 0.0m;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PackagingAccrualInPoVesselCurrency, value))
                    {
                        Entity.PackagingAccrualInPoVesselCurrency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PackagingAccrualInPoVesselCurrency);
                }
            }
        }

        public string ItsId
        {
            get
            {
                return this.Entity?.ItsId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.ItsId, value))
                    {
                        Entity.ItsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ItsId);
                }
            }
        }

        public string PatIdAuthReason
        {
            get
            {
                return this.Entity?.PatIdAuthReason;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.PatIdAuthReason, value))
                    {
                        Entity.PatIdAuthReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PatIdAuthReason);
                }
            }
        }

        /// <summary>
        /// This is the last entity-backed property; the members after it do not read or write
        /// Entity.
        /// </summary>
        public string RspAuthReasonDesc
        {
            get
            {
                return this.Entity?.RspAuthReasonDesc;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.RspAuthReasonDesc, value))
                    {
                        Entity.RspAuthReasonDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RspAuthReasonDesc);
                }
            }
        }

        /// <summary>
        /// The supplier company loaded by GetCompanyDetailCommand.
        /// </summary>
        public CompanyEntityDetails Company
        {
            get { return _company; }
            // Stores the value and raises PropertyChanged on every write, even with the same
            // instance. It never adds a dirty mark, because the company is not part of the wrapped
            // entity.
            set
            {
                _company = value;
                this.RaisePropertyChanged(() => Company);
            }
        }

        /// <summary>
        /// Gets the GetCompanyDetailCommand.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                // The ?? assignment builds the command only once. No canExecute delegate is given,
                // so the command can always execute, and its string parameter goes straight to
                // GetCompanyDetail.
                return _getCompanyDetailCommand
                    ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
            }
        }


        /// <summary>
        /// Starts loading the company's details; a blank id loads nothing.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        private void GetCompanyDetail(string companyId)
        {
            // Null, empty and whitespace-only ids such as " " stop here, so Company keeps its
            // current value and no busy mark is added.
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // The task is kept in a local and not awaited. Execute therefore returns at the
                // first await inside GetCompanyDetailId, and Company is set later when the lookup
                // completes.
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Performs the lookup for GetCompanyDetail. AddIsBusy runs before the try, so the finally
        /// block removes only a busy mark that was actually added.
        /// </summary>
        async Task GetCompanyDetailId(string companyId)
        {
            // Marks the view model busy for the length of the lookup. It is paired with
            // RemoveIsBusy in the finally block.
            this.AddIsBusy();
            try
            {
                // The current token is released before a new one is created, and only the new
                // token is passed to the service call below.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                // Company is assigned only when the call returns. If the call throws
                // OperationCanceledException, the assignment is skipped and the previous company
                // stays in place.
                this.Company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // This runs whether the lookup finishes, is cancelled or fails, so its busy mark
                // is always cleared.
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Clears this class's own state before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Only the cached reference is cleared. The next read of GetCompanyDetailCommand would
            // build a new command.
            if (_getCompanyDetailCommand != null)
            {
                _getCompanyDetailCommand = null;
            }
            // Setting Company through the property raises PropertyChanged. The null check stops
            // that event from firing when no company was loaded.
            if (Company != null)
            {
                Company = null;
            }
            // Called last, so the base class cleans up after this class's fields have been
            // cleared.
            base.Cleanup();
        }
    }
}

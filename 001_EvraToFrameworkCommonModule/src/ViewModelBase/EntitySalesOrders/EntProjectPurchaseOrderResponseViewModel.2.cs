using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Grid row for an EntProjectPurchaseOrderResponse. Properties read and write through Entity
    /// with the same null and dirty rules as the other row models. It can also load a company's
    /// details on demand into CompanySDocDetail.
    /// </summary>
    public class EntProjectPurchaseOrderResponseViewModel : BaseEntityWrapper<EntProjectPurchaseOrderResponse>
    {
        /// <summary>
        /// Filled only by GetCompanyDetailId. Released in Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _companySDocDetail;
        /// <summary>
        /// Created lazily on first read of GetCompanyDetailCommand and dropped in Cleanup.
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// Entry date without its time part, for day-level filtering. Null when there is no entity
        /// or no entry date.
        /// </summary>
        public DateTime? DateEnteredFilter
        {
            get
            {
                return this.Entity?.DateEntered is not null && this.Entity.DateEntered != null ? this.Entity.DateEntered.Value.Date : null;
            }
        }
        /// <summary>
        /// Order date without its time part, for day-level filtering. Null when there is no entity
        /// or no order date.
        /// </summary>
        public DateTime? OrderDateFilter
        {
            get
            {
                return this.Entity?.OrderDate is not null && this.Entity.OrderDate != null ? this.Entity.OrderDate.Value.Date : null;
            }
        }

        /// <summary>
        /// Key built from CoyId and OrderNo, not CompanyId. "A1" and "42" give "A1-42". Null unless
        /// both parts are non-blank.
        /// </summary>
        public string CoyAndOrder
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(OrderNo))
                {
                    return $"{CoyId}-{OrderNo}";
                }
                else
                {
                    return null;
                }
            }
        }

        #region persisted properties

        public string CoyId
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string SopCode
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopCode : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopCode, value))
                    {
                        this.Entity.SopCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopCode);
                }
            }
        }

        public string EpoId
        {
            get
            {
                return this.Entity is not null ? this.Entity.EpoId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.EpoId, value))
                    {
                        this.Entity.EpoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EpoId);
                }
            }
        }

        public string AccId
        {
            get
            {
                return this.Entity is not null ? this.Entity.AccId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AccId);
                }
            }
        }

        public string OrderNo
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderNo : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderNo, value))
                    {
                        this.Entity.OrderNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderNo);
                }
            }
        }

        public string OrderName
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderName, value))
                    {
                        this.Entity.OrderName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderName);
                }
            }
        }

        public DateTime? OrderDate
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderDate : default(DateTime?);
            }
            set
            {
                if (this.Entity is not null)
                {
                    // Equality compares ticks, so any time-of-day change marks the row dirty.
                    if (!Object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderDate);
                }
            }
        }

        public DateTime? DateEntered
        {
            get
            {
                return this.Entity is not null ? this.Entity.DateEntered : default(DateTime?);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.DateEntered, value))
                    {
                        this.Entity.DateEntered = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateEntered);
                }
            }
        }

        public string OrderPriority
        {
            get
            {
                return this.Entity is not null ? this.Entity.OrderPriority : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.OrderPriority, value))
                    {
                        this.Entity.OrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderPriority);
                }
            }
        }

        /// <summary>
        /// Nullable, so null and 0 stay distinct. Setting 0 over null is a change and marks the row
        /// dirty.
        /// </summary>
        public decimal? Amount
        {
            get
            {
                return this.Entity is not null ? this.Entity.Amount : default(decimal?);
            }
            set
            {
                if (this.Entity is not null)
                {
                    // Object.Equals on boxed decimals compares numerically, so 5.0 over 5.00 is no
                    // change.
                    if (!Object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }

        public string CoyName
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyName);
                }
            }
        }

        public string CoyCurr
        {
            get
            {
                return this.Entity is not null ? this.Entity.CoyCurr : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CoyCurr, value))
                    {
                        this.Entity.CoyCurr = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyCurr);
                }
            }
        }

        public string StageId
        {
            get
            {
                return this.Entity is not null ? this.Entity.StageId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StageId, value))
                    {
                        this.Entity.StageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StageId);
                }
            }
        }

        public string StageDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.StageDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StageDesc, value))
                    {
                        this.Entity.StageDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StageDesc);
                }
            }
        }

        public string StatusId
        {
            get
            {
                return this.Entity is not null ? this.Entity.StatusId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        public string StatusDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.StatusDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.StatusDesc, value))
                    {
                        this.Entity.StatusDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDesc);
                }
            }
        }

        public string PatId
        {
            get
            {
                return this.Entity is not null ? this.Entity.PatId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.PatId, value))
                    {
                        this.Entity.PatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PatId);
                }
            }
        }

        public string PatName
        {
            get
            {
                return this.Entity is not null ? this.Entity.PatName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.PatName, value))
                    {
                        this.Entity.PatName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PatName);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return this.Entity is not null ? this.Entity.CompanyId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CompanyId, value))
                    {
                        this.Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return this.Entity is not null ? this.Entity.CompanyName : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.CompanyName, value))
                    {
                        this.Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyName);
                }
            }
        }

        public string SopId
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopId : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopId, value))
                    {
                        this.Entity.SopId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopId);
                }
            }
        }

        public string SopDesc
        {
            get
            {
                return this.Entity is not null ? this.Entity.SopDesc : default(string);
            }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Object.Equals(this.Entity.SopDesc, value))
                    {
                        this.Entity.SopDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SopDesc);
                }
            }
        }
        /// <summary>
        /// Read-only. There is no setter, so it is never dirty-tracked and raises no change
        /// notification of its own.
        /// </summary>
        public string PoCurr
        {
            get
            {
                return this.Entity is not null ? this.Entity.PoCurr : default(string);
            }
        }
        /// <summary>
        /// MVVM Light Set raises PropertyChanged only when the new reference differs from the
        /// stored one.
        /// </summary>
        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get
            {
                return _companySDocDetail;
            }
            set
            {
                // Set assigns the field only when the value differs, so the stored object and the
                // notification stay in step.
                Set(() => CompanySDocDetail, ref _companySDocDetail, value);
            }
        }
        /// <summary>
        /// The same command instance is returned every time until Cleanup. No CanExecute is given,
        /// so it can always run.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                return _getCompanyDetailCommand
                    ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
            }
        }
        #endregion

        public EntProjectPurchaseOrderResponseViewModel(EntProjectPurchaseOrderResponse entity, INavigationContext context) : this(entity, context, true) { }
        public EntProjectPurchaseOrderResponseViewModel(EntProjectPurchaseOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, default(bool), isStartMarkingDirty, true) { }

        public EntProjectPurchaseOrderResponseViewModel(INavigationContext context) : this(
            context, true) { }
        public EntProjectPurchaseOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new EntProjectPurchaseOrderResponse
            {
            }
            , context
            , true
            , isStartMarkingDirty, true)
        { }
        public EntProjectPurchaseOrderResponseViewModel() { }

        /// <summary>
        /// Blank or whitespace ids are ignored and the current detail is kept. Otherwise the load
        /// starts and the command returns at once; the task is not awaited.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                // The discard keeps the task running without blocking the UI thread that invoked
                // the command.
                var _ = GetCompanyDetailId(companyId);
            }
        }
        /// <summary>
        /// Loads the company with its paths and replaces CompanySDocDetail with a new view model.
        /// When nothing comes back, the replacement is empty rather than null.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            CompanyEntityDetails Company = null;
            // The busy mark comes before any await, so the UI shows busy for the whole call. It is
            // paired with RemoveIsBusy in finally.
            this.AddIsBusy();
            // The previous current token is released before a new one is made, so this load runs
            // under its own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                Company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and failure alike, so the busy count always drops
                // back.
                this.RemoveIsBusy();
            }
            // Not found and cancelled both end here with Company null.
            if (Company is not null)
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, NavigationContext);
            }
            else
            {
                // An empty detail model instead of null keeps bindings to CompanySDocDetail
                // pointing at an object.
                CompanySDocDetail = new CompanyEntityDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Releases the loaded company detail and the command before the base cleans up the row
        /// itself.
        /// </summary>
        public override void Cleanup()
        {
            // The field is used directly so that clearing it raises no PropertyChanged during
            // teardown.
            if (_companySDocDetail is not null)
            {
                _companySDocDetail.Cleanup();
                _companySDocDetail = null;
            }
            // A later read of GetCompanyDetailCommand would create a fresh command.
            _getCompanyDetailCommand = null;
            base.Cleanup();
        }
    }

}

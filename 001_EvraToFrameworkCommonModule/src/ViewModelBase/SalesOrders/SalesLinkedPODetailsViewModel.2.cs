using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders
{
    /// <summary>
    /// Sales Linked PO Details View Model
    /// </summary>
    public class SalesLinkedPODetailsViewModel : BaseEntityWrapper<SalesLinkedPODetails>
    {
        #region Variable(s)

        #region Data

        #region Data Control
        
        /// <summary>
        /// Company details fetched through GetCompanyDetailCommand. Each fetch replaces this, and
        /// Cleanup disposes it together with this view model.
        /// </summary>
        private CompanyEntityDetailsViewModel _companySDocDetail;

        #endregion
        #endregion

        #region Command Binding

        /// <summary>
        /// Command for get company Command
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand;
        #endregion

        #endregion

        #region Propert(y/ies)

        #region Data

        #region Generic

        /// <summary>
        /// Get or Set Sales Linked PO Id
        /// </summary>
        public string SlpId
        {
            // Null when no entity is wrapped.
            get { return Entity?.SlpId; }
            set
            {
                // Without a wrapped entity the value is dropped and no change is raised, so the
                // getter keeps returning null.
                if (Entity != null)
                {
                    // Only a real change marks the model dirty, so assigning the same value leaves
                    // the dirty state as it was. Every editable property below follows this
                    // pattern.
                    if (!Equals(Entity.SlpId, value))
                    {
                        Entity.SlpId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change, so bound controls refresh on
                    // every assignment.
                    RaisePropertyChanged(() => SlpId);
                }
            }
        }

        /// <summary>
        /// Get or Set Company ID
        /// </summary>
        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// Get or Set Order Number
        /// </summary>
        public string OrderNo
        {
            get { return Entity?.OrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNo, value))
                    {
                        Entity.OrderNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNo);
                }
            }
        }

        /// <summary>
        /// Get or Set Order Name
        /// </summary>
        public string OrderName
        {
            get { return Entity?.OrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderName);
                }
            }
        }

        /// <summary>
        /// Get or Set Order Date
        /// </summary>
        public DateTime? OrderDate
        {
            get { return Entity?.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Get or Set Status Id
        /// </summary>
        public string StatusId
        {
            get { return Entity?.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        /// <summary>
        /// Get or Set Status name
        /// </summary>
        public string StatusName
        {
            get { return Entity?.StatusName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        /// <summary>
        /// Gets or sets PatIdOrderPriority
        /// </summary>
        public string PatIdOrderPriority
        {
            get { return Entity?.PatIdOrderPriority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIdOrderPriority, value))
                    {
                        Entity.PatIdOrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PatIdOrderPriority);
                }
            }
        }

        /// <summary>
        /// Urgent Order
        /// </summary>
        public bool IsUrgentOrder => Entity.PatIdOrderPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Urgent);

        /// <summary>
        /// Get Company Id + Order Number
        /// </summary>
        public string CoyIdAndOrderNumber => Entity.CoyId + " - " + Entity.OrderNo;

        /// <summary>
        /// Get or Set Cmp Id
        /// </summary>
        public string CmpId
        {
            get { return Entity?.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Get or Set Cmp Name
        /// </summary>
        public string CmpName
        {
            get { return Entity?.CmpName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        /// <summary>
        /// Company S-DOC Detail
        /// </summary>
        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return _companySDocDetail; }
            // MVVM Light Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { Set(() => CompanySDocDetail, ref _companySDocDetail, value); }
        }
        #endregion
        #endregion

        #region Command Binding

        /// <summary>
        /// Gets Get Company Command
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));

        #endregion

        #endregion

        #region New Instance(s)

        /// <summary>
        /// Constructor for Sales Linked PO Details View Model
        /// </summary>
        public SalesLinkedPODetailsViewModel(SalesLinkedPODetails entity, INavigationContext context)
            : this(entity, context, true) { } 

        /// <summary>
        /// Constructor for Sales Linked PO Details View Model
        /// </summary>
        public SalesLinkedPODetailsViewModel(SalesLinkedPODetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { } 

        /// <summary>
        /// Constructor for Sales Linked PO Details View Model
        /// </summary>
        public SalesLinkedPODetailsViewModel(INavigationContext context)
            : this(context, true) { } 

        /// <summary>
        /// Constructor for Sales Linked PO Details View Model
        /// </summary>
        public SalesLinkedPODetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesLinkedPODetails(), context, true, isStartMarkingDirty, true) { } 

        /// <summary>
        /// Constructor for Sales Linked PO Details View Model
        /// </summary>
        public SalesLinkedPODetailsViewModel() { }
        #endregion

        #region Command

        /// <summary>
        /// Get Company Detail
        /// </summary>
        /// <param name="companyId">Company Id</param>
        private void GetCompanyDetail(string companyId)
        {
            // Blank or whitespace ids are ignored and the current details stay in place. The fetch
            // is started without awaiting, so the command returns at once and the result arrives
            // later through CompanySDocDetail.
            if (!string.IsNullOrWhiteSpace(companyId)) { _ = GetCompanyDetailId(companyId); }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Get Company Detail ID
        /// </summary>
        /// <param name="companyId">Company ID</param>
        private async Task GetCompanyDetailId(string companyId)
        {
            // Stays null when the request is cancelled, which sends the flow to the empty-model
            // branch below.
            CompanyEntityDetails Company = null;

            // The busy count goes up here and is always lowered in finally, including on
            // cancellation.
            AddIsBusy();
            // Each fetch runs under a fresh token. The current one is released before the new one
            // is created.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Get Company Detail
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A company that is not found and a cancelled request both reach here with null. Both
            // replace CompanySDocDetail with an empty details model instead of keeping the
            // previous one.
            if (Company != null)
            {
                // Populate
                CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, NavigationContext);
            }
            else
            {
                // Create New
                CompanySDocDetail = new CompanyEntityDetailsViewModel(NavigationContext);
            }
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Cleans up the company details first, then drops the cached command, and hands over to
        /// the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_companySDocDetail != null) { _companySDocDetail.Cleanup(); _companySDocDetail = null; }

            // With the field nulled, the GetCompanyDetailCommand getter would build a new command
            // if it were read after cleanup.
            _getCompanyDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

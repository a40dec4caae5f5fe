/*
 * Wraps a SalesLinkedPODetails entity so a view can bind to its fields. Each string property reads
 * through to the entity and writes back to it, marks the wrapper dirty only when the value really
 * changes, and raises a change notice on every write while an entity is present. A derived flag
 * compares the order priority with the urgent priority key, and a child view model holds company
 * detail. A helper starts a company detail lookup by id, and the constructors either wrap a given
 * entity or build a new empty one for the base wrapper.
 */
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
    public partial class SalesLinkedPODetailsViewModel : BaseEntityWrapper<SalesLinkedPODetails>
    {

        #region Variable(s)
        #region Data
        #region Data Control
        #endregion
        #endregion
        #region Command Binding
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
            // The null-conditional read gives a binding null instead of an exception when no
            // entity is wrapped.
            get { return Entity?.SlpId; }
            set
            {
                // With no entity, a write is dropped silently and no notification is raised, so
                // nothing is kept for a later save.
                if (Entity != null)
                {
                    // Static object.Equals accepts null on either side and compares strings by
                    // value, so writing "SO-1" over an existing "SO-1" does not mark the wrapper
                    // dirty.
                    if (!Equals(Entity.SlpId, value))
                    {
                        Entity.SlpId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised after the entity is updated, even when the value was unchanged, so
                    // bound controls refresh on every write that reaches an entity.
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
                        // Dirty marking happens only inside the change check, so repeated
                        // identical writes add no further AddConditionalIsDirty calls.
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
                        // Every entity-backed setter in this class keeps the same order: null
                        // check, change check, assign, mark dirty, notify. A new property should
                        // follow it so that dirty tracking and bindings agree.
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
            // IsUrgentOrder compares this same entity field with the urgent key.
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

                    // Only PatIdOrderPriority is named in this notice. IsUrgentOrder is recomputed
                    // from the entity on each read, using string equality against the key
                    // EnumsHelper returns for the urgent priority, so a null priority gives false
                    // unless that key is also null.
                    RaisePropertyChanged(() => PatIdOrderPriority);
                }
            }
        }

        /// <summary>
        /// Urgent Order
        /// </summary>
        public bool IsUrgentOrder => Entity.PatIdOrderPriority == EnumsHelper.GetKeyValue(EntityPurchaseOrderPriority.Urgent);

        /// <summary>
        /// Get or Set Cmp Id
        /// </summary>
        public string CmpId
        {
            // CmpId and CmpName are separate entity fields, so setting one neither changes nor
            // notifies the other.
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
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the old one. Unlike the entity-backed setters, it does not touch Entity or mark
            // the wrapper dirty.
            set { Set(() => CompanySDocDetail, ref _companySDocDetail, value); }
        }

        #endregion
        #endregion
        #region Command Binding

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
            // Null, empty or whitespace ids are skipped. Otherwise the task from
            // GetCompanyDetailId is discarded, so this method returns without awaiting the lookup,
            // and any exception in that task is not observed here.
            if (!string.IsNullOrWhiteSpace(companyId)) { _ = GetCompanyDetailId(companyId); }
        }

        #endregion
        #region Private Methods
        #endregion
        #region Clean up
        #endregion
    }
}

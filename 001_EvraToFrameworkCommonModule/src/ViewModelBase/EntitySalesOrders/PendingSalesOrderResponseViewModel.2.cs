using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps one pending sales order for display. The setters write through to the entity only
    /// while one is present, and the order can be opened through ViewOrderCommand.
    /// </summary>
    public class PendingSalesOrderResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PendingSalesOrderResponse>
    {

        public string CoyId
        {
            get { return Entity == null ? null : Entity.CoyId; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bindings re-read it. Nothing is
                    // raised when there is no entity.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity == null ? null : Entity.OrderNumber; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string StatusId
        {
            get { return Entity == null ? null : Entity.StatusId; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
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

        public string StatusName
        {
            get { return Entity == null ? null : Entity.StatusName; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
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

        public int OrderedQuantity
        {
            // With no entity this reads as 0, which cannot be told apart from a real zero
            // quantity.
            get { return Entity == null ? default(int) : Entity.OrderedQuantity; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    // Equals(object, object) compares the boxed values, so the same quantity never
                    // marks the wrapper dirty.
                    if (!Equals(Entity.OrderedQuantity, value))
                    {
                        Entity.OrderedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderedQuantity);
                }
            }
        }

        public string StatusDescription
        {
            get { return Entity == null ? null : Entity.StatusDescription; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        public DateTime? ExpectedDate
        {
            get { return Entity == null ? null : Entity.ExpectedDate; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    // Two null dates compare equal, so clearing an already empty date does not
                    // mark the wrapper dirty.
                    if (!Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedDate);
                }
            }
        }

        /// <summary>
        /// Recomputed on every read. Nothing in this class raises a change notice for it, so a
        /// binding only refreshes when it re-reads the value.
        /// </summary>
        public KPI SalesOrderStatus
        {
            get
            {
                // Checks run in this order and the first match wins. A null StatusId (no entity)
                // or any status not listed here falls through to Green, the same as Approved, Sent
                // or Won. The match is an exact, case-sensitive string comparison against each
                // status key.
                if (this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered)) { return KPI.Blue; }
                if (this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved)
                    || this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Sent)
                    || this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won)) { return KPI.Green; }
                if (this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft)
                    || this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.AwaitingApproval)) { return KPI.Gray; }
                if (this.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed)) { return KPI.Black; }
                // Unlisted statuses deliberately share the Green result, so adding a new status
                // needs a branch above this line to get its own colour.
                return KPI.Green;
            }
        }
        
        public string SloId
        {
            get { return Entity == null ? null : Entity.SloId; }
            set
            {
                // This avoids the error that would occur if trying to set Entity.Property while Entity = null.
                // It also avoids IsDirty from being marked true if trying to set Entity.Property while Entity = null.
                if (Entity != null)
                {
                    if (!Equals(Entity.SloId, value))
                    {
                        Entity.SloId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SloId);
                }
            }
        }

        private bool _hasSalesRights;
        public bool HasSalesRights
        {
            get { return _hasSalesRights; }
            set
            {
                Set(() => HasSalesRights, ref _hasSalesRights, value);
                // Reads the field rather than the property so that setting rights does not build
                // the command early. Before the first read there is nothing bound to notify.
                if (this._viewOrderCommand != null)
                {
                    this._viewOrderCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private RelayCommand _viewOrderCommand;
        public RelayCommand ViewOrderCommand
        {
            // Built lazily on first read. After Cleanup the next read builds a fresh instance.
            get { return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder)); }
        }


        #region Constructors


        /// <summary>
        /// This is called within EntityViewModel where an entity has been returned from the <see cref="IEntityWrapperService"/>
        /// </summary>
        public PendingSalesOrderResponseViewModel(PendingSalesOrderResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }


        /// <summary>
        /// This is called within EntityViewModel where an entity has been returned from the <see cref="IEntityWrapperService"/>
        /// </summary>
        public PendingSalesOrderResponseViewModel(PendingSalesOrderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }


        /// <summary>
        /// This is called where an entity has not been returned from the <see cref="IEntityWrapperService"/>
        /// </summary>
        public PendingSalesOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }


        /// <summary>
        /// This is called where an entity has not been returned from the <see cref="IEntityWrapperService"/>
        /// </summary>
        public PendingSalesOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PendingSalesOrderResponse(), context, true, isStartMarkingDirty, true)
        {
        }


        // This is used at design time only
        public PendingSalesOrderResponseViewModel()
        {
        }


        #endregion Constructors

        #region Private Method


        private void ViewOrder()
        {
            // A new dictionary is built on each call, so Add never meets a duplicate key.
            Dictionary<string, object> additionalKeyValues = new Dictionary<string, object>();
            // The company id goes under the key "AccountingCompanyId", not "CoyId". Both values
            // are null when there is no entity.
            additionalKeyValues.Add("AccountingCompanyId", CoyId);
            additionalKeyValues.Add("OrderNumber", OrderNumber);

            VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(additionalKeyValues);
        }


        #endregion Private Method


        #region Resource


        public override void Cleanup()
        {
            base.Cleanup();
            // Runs after base.Cleanup. A later read of ViewOrderCommand creates a new command, so
            // the old one is not reused.
            this._viewOrderCommand = null;
        }


        #endregion Resource
    }
}

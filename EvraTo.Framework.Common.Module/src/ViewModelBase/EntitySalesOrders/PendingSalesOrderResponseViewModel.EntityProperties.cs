using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps one pending sales order for display. The setters write through to the entity only
    /// while one is present, and the order can be opened through ViewOrderCommand.
    /// </summary>
    public partial class PendingSalesOrderResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<PendingSalesOrderResponse>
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

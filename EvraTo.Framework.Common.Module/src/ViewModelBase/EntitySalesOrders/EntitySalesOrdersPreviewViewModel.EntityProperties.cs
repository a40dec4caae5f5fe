/*
 * Exposes the fields of a wrapped sales order preview as bindable properties that read from and
 * write to the entity, and adds the constructors and a change broadcast. Each setter checks for an
 * entity, compares the new value with the stored one, writes it and marks the wrapper dirty, and
 * then raises the property change. The two close-reason setters leave out the dirty step. The
 * lookup-list constructor in the other part of this class chains into the entity constructor here
 * with isStartMarkingDirty true, and then fills the stage and status text that these properties
 * expose.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps an EntitySalesOrderPreview. Every property reads and writes straight through to
    /// Entity, so the entity always holds the current values.
    /// </summary>
    public partial class EntitySalesOrdersPreviewViewModel : BaseEntityWrapper<EntitySalesOrderPreview>
    {
        /// <summary>
        /// Setters here share one rule. With no Entity the value is dropped and no change is
        /// raised. An equal value is not written and does not mark the wrapper dirty, but the
        /// change notification is still raised.
        /// </summary>
        public string AccountingCompanyId
        {
            // The null-conditional read yields null when there is no entity, so a wrapper built
            // without one shows empty fields instead of throwing.
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    // The two-argument Equals compares strings by value and treats two nulls as
                    // equal, so writing "SO-1" over an equal "SO-1", or null over null, changes
                    // nothing and adds no dirty mark.
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        // The dirty mark is added only after the write and only on this
                        // changed-value path.
                        AddConditionalIsDirty();
                    }

                    // The change is raised after the write, so a listener that reads
                    // AccountingCompanyId in its handler sees the new value.
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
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
        /// <summary>
        /// The name is used as it stands, and it follows the same setter rule.
        /// </summary>
        public string SloId
        {
            get => Entity?.SloId;
            set
            {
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
        public string AccountId
        {
            get => Entity?.AccountId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public string OrderTitle
        {
            get => Entity?.OrderTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    {
                        Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public string AccountingCompanyName
        {
            get => Entity?.AccountingCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyName, value))
                    {
                        Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        /// <summary>
        /// Setting StageId does not refresh StageShortCode or StageDescription. Those keep whatever
        /// text the lookup constructor or an earlier write put there until they are set themselves.
        /// </summary>
        public string StageId
        {
            get => Entity?.StageId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageId, value))
                    {
                        Entity.StageId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StageId);
                }
            }
        }
        public string StageDescription
        {
            get => Entity?.StageDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageDescription, value))
                    {
                        Entity.StageDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StageDescription);
                }
            }
        }
        public string StageShortCode
        {
            get => Entity?.StageShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StageShortCode, value))
                    {
                        Entity.StageShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StageShortCode);
                }
            }
        }
        /// <summary>
        /// This setter raises a change for StatusId only. StatusName, StatusDescription and the
        /// SalesOrderStatus colour in the other part are not re-raised from here.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    // A changed id is written even when no lookup row matches it, so the status
                    // text can describe the previous id.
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
        /// StatusName and StatusDescription are normally filled from the lookup row whose id equals
        /// StatusId. Written here, they are kept without any check against StatusId.
        /// </summary>
        public string StatusName
        {
            get => Entity?.StatusName;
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
        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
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

        /// <summary>
        /// The name is used as it stands, and it follows the same setter rule.
        /// </summary>
        public string CmpIdCustomer
        {
            get => Entity?.CmpIdCustomer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpIdCustomer, value))
                    {
                        Entity.CmpIdCustomer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpIdCustomer);
                }
            }
        }

        /// <summary>
        /// The currency id is stored as given, and the setter does no lookup or format check.
        /// </summary>
        public string CurrencyId
        {
            get => Entity?.CurrencyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        public string CloseReason
        {
            get => Entity?.CloseReason;
            set
            {
                if (Entity != null)
                {
                    // Unlike the other setters, a new close reason is written without calling
                    // AddConditionalIsDirty, so editing it alone leaves the dirty state as it was.
                    if (!Equals(Entity.CloseReason, value))
                    {
                        // The write still happens, and the change below is raised on every call
                        // while an entity exists.
                        Entity.CloseReason = value;
                    }

                    RaisePropertyChanged(() => CloseReason);
                }
            }
        }
        public string CloseReasonDesc
        {
            get => Entity?.CloseReasonDesc;
            set
            {
                if (Entity != null)
                {
                    // Written without marking dirty, the same as CloseReason.
                    if (!Equals(Entity.CloseReasonDesc, value))
                    {
                        Entity.CloseReasonDesc = value;
                    }

                    RaisePropertyChanged(() => CloseReasonDesc);
                }
            }
        }

        /// <summary>
        /// A supplied entity passes false as the base's third argument. This base call has four
        /// arguments, while the audit wrappers pass a fifth argument of true.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(EntitySalesOrderPreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty) { }

        /// <summary>
        /// Starts from a new empty EntitySalesOrderPreview and marks dirty from the start.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Starts from a new EntitySalesOrderPreview and passes true as the third argument. The
        /// stage and status ids stay unset until they are assigned, so no lookup text is filled
        /// here.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntitySalesOrderPreview(), context, true, isStartMarkingDirty) { }
        /// <summary>
        /// View Model for Sales Order/blank constructor
        /// </summary>
        public EntitySalesOrdersPreviewViewModel()
        {

        }

        /// <summary>
        /// Tells the listeners in this navigation context that this sales order changed.
        /// </summary>
        public void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            // A null NavigationContext or a null ID becomes an empty string, so the message is
            // still sent, tagged "" rather than with a context id. The message carries this
            // wrapper itself and not a copy, so receivers read its current values.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<EntitySalesOrdersPreviewViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }
    }
}

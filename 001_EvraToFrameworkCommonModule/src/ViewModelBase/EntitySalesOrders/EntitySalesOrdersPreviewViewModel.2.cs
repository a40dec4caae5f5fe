using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps an EntitySalesOrderPreview. Every property reads and writes straight through to
    /// Entity, so the entity always holds the current values.
    /// </summary>
    public class EntitySalesOrdersPreviewViewModel : BaseEntityWrapper<EntitySalesOrderPreview>
    {
        private SpecialisedObservableCollection<MenuItem> _actions;
        /// <summary>
        /// Setters here share one rule. With no Entity the value is dropped and no change is
        /// raised. An equal value is not written and does not mark the wrapper dirty, but the
        /// change notification is still raised.
        /// </summary>
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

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
        public string StatusId
        {
            get => Entity?.StatusId;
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
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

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
        public DateTime? OrderDate
        {
            get => Entity?.OrderDate;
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
        /// Actions
        /// Gets or sets the Actions property. 
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Created on first read, so callers never get null. After Cleanup the next read starts
            // a fresh empty collection.
            get => _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>());
            set => Set(() => Actions, ref _actions, value);
        }
        /// <summary>
        /// Fills the stage and status texts from the lookup codes after the entity is wrapped. The
        /// values go into Entity directly and skip the setters, so they neither mark the wrapper
        /// dirty nor raise change notifications.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(EntitySalesOrderPreview entity, INavigationContext context, List<PurchasingAttributeLookupCodeDetail> purchAttributeLookupDetails)
            : this(entity, context, true)
        {
            // A null or empty list leaves the stage and status texts as the entity brought them.
            if (purchAttributeLookupDetails != null && purchAttributeLookupDetails.Any())
            {
                // Each entry is checked against both ids, so one entry can fill both stage and
                // status. When several entries share a PatId, the last one in the list wins.
                foreach (PurchasingAttributeLookupCodeDetail purchaseAttributeDetail in purchAttributeLookupDetails)
                {
                    // String == is an ordinal, case-sensitive match, so ids differing only in case
                    // do not match.
                    if (Entity.StageId == purchaseAttributeDetail.PatId)
                    {
                        Entity.StageShortCode = purchaseAttributeDetail.PatName;
                        Entity.StageDescription = purchaseAttributeDetail.PatDescription;
                    }
                    if (Entity.StatusId == purchaseAttributeDetail.PatId)
                    {
                        Entity.StatusName = purchaseAttributeDetail.PatName;
                        Entity.StatusDescription = purchaseAttributeDetail.PatDescription;
                    }
                }
            }
        }

        public EntitySalesOrdersPreviewViewModel(EntitySalesOrderPreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty) { }

        /// <summary>
        /// Starts from a new empty EntitySalesOrderPreview and marks dirty from the start.
        /// </summary>
        public EntitySalesOrdersPreviewViewModel(INavigationContext context)
            : this(context, true) { }

        public EntitySalesOrdersPreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntitySalesOrderPreview(), context, true, isStartMarkingDirty) { }
        /// <summary>
        /// View Model for Sales Order/blank constructor
        /// </summary>
        public EntitySalesOrdersPreviewViewModel()
        {

        }

        /// <summary>
        /// Maps StatusId to an indicator. The groups are checked in order and the first match wins:
        /// Rejected or PartiallyDelivered gives sos_5, Approved, Sent or Won gives sos_1, Draft or
        /// AwaitingApproval gives sos_4, and Closed gives sos_8.
        /// </summary>
        public KPI SalesOrderStatus
        {
            get
            {
                if (StatusId == (EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Rejected)) || Entity.StatusId == (EnumsHelper.GetKeyValue
                       (EntitySalesOrderStatus.PartiallyDelivered)))
                {
                    return KPI.sos_5;
                }
                else if (StatusId == (EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Approved)) || StatusId == (EnumsHelper.GetKeyValue
                       (EntitySalesOrderStatus.Sent)) || StatusId == (EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Won)))
                {
                    return KPI.sos_1;
                }
                else if (StatusId == (EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Draft)) || StatusId == (EnumsHelper.GetKeyValue
                       (EntitySalesOrderStatus.AwaitingApproval)))
                {
                    return KPI.sos_4;
                }
                else if (StatusId == (EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed)))
                {
                    return KPI.sos_8;
                }

                // Any status not listed above shows the same indicator as Approved.
                return KPI.sos_1;
            }
        }

        /// <summary>
        /// Releases the actions collection before the base cleanup. Nulling the field makes a later
        /// read of Actions build a new collection instead of reusing the cleaned one.
        /// </summary>
        public override void Cleanup()
        {
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            base.Cleanup();
        }

    }
}

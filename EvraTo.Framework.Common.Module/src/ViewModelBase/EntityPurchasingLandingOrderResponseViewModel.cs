/*
 * Exposes one row of purchasing overview results as bindable properties over a wrapped response
 * record. Each stored property follows the same path: the getter reads the matching Entity field,
 * and the setter, only when an Entity is attached, writes the field and calls
 * AddConditionalIsDirty when object.Equals finds the value changed, then raises a notification for
 * that property. The two read-only properties at the end go through these getters rather than the
 * Entity, so they pick up the same null-Entity fallbacks. An Entity must be attached before any
 * setter has an effect, because without one a setter changes nothing and notifies nothing.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model for one row in the purchasing overview results. It wraps the response record,
    /// and its getters fall back to type defaults while no Entity is attached.
    /// </summary>
    public class EntityPurchasingLandingOrderResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.EntityPurchasing.EntityPurchasingLandingOrderResponse>
    {
        #region Properties
        /// <summary>
        /// Company code, also read by CoyIdAndOrderNumber; it is stored exactly as given, with no
        /// trimming or case change applied here.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                // The null test and the read both go through the wrapper's Entity member, so a
                // missing record gives null text instead of a null dereference.
                return Entity == null ? default(string) : this.Entity.AccountingCompanyId;
            }
            set
            {
                // The whole setter is skipped without a record, so a value entered in a bound
                // field before the Entity exists is lost rather than held for later.
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares ordinally and with case, so "c01"
                    // replacing "C01" counts as a change, and so does "" replacing null.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        // Reached only when the stored value differed, so repeated identical
                        // assignments from a control never get here.
                        AddConditionalIsDirty();
                    }

                    // The lambda names the property in code rather than as a string literal, so a
                    // compiler-checked rename keeps the notification pointing at this property.
                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Stored separately from AccountingCompanyId, so changing the code leaves this name as it
        /// was, and both must be set to keep them matching.
        /// </summary>
        public string AccountingCompanyName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.AccountingCompanyName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyName, value))
                    {
                        this.Entity.AccountingCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountingCompanyName);
                }
            }
        }

        /// <summary>
        /// Nullable dates, where null means no date is recorded, as opposed to DateTime.MinValue.
        /// </summary>
        public DateTime? RequisitionDate
        {
            // A null Entity and a record with no requisition date both return null, so a bound
            // control cannot tell the two apart.
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.RequisitionDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals on nullable DateTime compares Ticks only and ignores Kind, so
                    // the same instant in local and UTC with equal ticks counts as unchanged.
                    if (!object.Equals(this.Entity.RequisitionDate, value))
                    {
                        // Writing null over a set date is a change, because object.Equals treats
                        // null and a value as different, so the record goes through the dirty
                        // call.
                        this.Entity.RequisitionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RequisitionDate);
                }
            }
        }

        /// <summary>
        /// Held independently of RequisitionDate; this setter applies no ordering rule between the
        /// two dates.
        /// </summary>
        public DateTime? PurchaseOrderDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.PurchaseOrderDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PurchaseOrderDate, value))
                    {
                        this.Entity.PurchaseOrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PurchaseOrderDate);
                }
            }
        }

        /// <summary>
        /// Also read by CoyIdAndOrderNumber on every get, so the combined text reflects the current
        /// order number at the moment it is read.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public string OrderTitle
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderTitle;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTitle, value))
                    {
                        this.Entity.OrderTitle = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderTitle);
                }
            }
        }

        /// <summary>
        /// The code and AccountCodeDescription are separate Entity fields; setting the code leaves
        /// the description unchanged.
        /// </summary>
        public string AccountCodeId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.AccountCodeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeId, value))
                    {
                        this.Entity.AccountCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountCodeId);
                }
            }
        }

        public string AccountCodeDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.AccountCodeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// Unlike the request model, changing the stage code here does not derive any stage flags.
        /// </summary>
        public string EosId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.EosId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This setter only writes the Entity field; IsRequiredOrderDetailsNull reads
                    // this value afresh on each get rather than being notified.
                    if (!object.Equals(this.Entity.EosId, value))
                    {
                        this.Entity.EosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EosId);
                }
            }
        }

        /// <summary>
        /// Stage text is held apart from EosId, so the two can differ if only one of them is set.
        /// </summary>
        public string StageDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.StageDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StageDescription, value))
                    {
                        this.Entity.StageDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StageDescription);
                }
            }
        }

        /// <summary>
        /// One of the four codes IsRequiredOrderDetailsNull checks; a value such as " " is stored
        /// as given here yet still makes that check return true.
        /// </summary>
        public string PsoId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PsoId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsoId, value))
                    {
                        this.Entity.PsoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PsoId);
                }
            }
        }

        /// <summary>
        /// Paired with PsoId by convention only; nothing here keeps the status text in step with
        /// the code.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.StatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// The last code IsRequiredOrderDetailsNull tests, so it is read there only when EosId,
        /// PsoId and PatIdOrderPriority all hold non-whitespace text.
        /// </summary>
        public string PatIdOrderType
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PatIdOrderType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PatIdOrderType, value))
                    {
                        this.Entity.PatIdOrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PatIdOrderType);
                }
            }
        }

        public string OrderTypeDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderTypeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTypeDescription, value))
                    {
                        this.Entity.OrderTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderTypeDescription);
                }
            }
        }

        /// <summary>
        /// Changing null to "" counts as a change under object.Equals and marks the record dirty,
        /// yet both values make IsRequiredOrderDetailsNull return true.
        /// </summary>
        public string PatIdOrderPriority
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.PatIdOrderPriority;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PatIdOrderPriority, value))
                    {
                        this.Entity.PatIdOrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.PatIdOrderPriority);
                }
            }
        }

        public string OrderPriorityDescription
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderPriorityDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderPriorityDescription, value))
                    {
                        this.Entity.OrderPriorityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderPriorityDescription);
                }
            }
        }

        /// <summary>
        /// Supplier name is plain stored text; like the other strings, a change that differs only
        /// in case still counts as a change.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.SupplierName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }

        /// <summary>
        /// The property name is used as it stands, because bindings and the Entity use this exact
        /// name.
        /// </summary>
        public DateTime? ConfiremedDate
        {
            // A null Entity returns null here, the same as a record whose confirmation date was
            // never set.
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.ConfiremedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConfiremedDate, value))
                    {
                        this.Entity.ConfiremedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ConfiremedDate);
                }
            }
        }

        public DateTime? ExpectedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : this.Entity.ExpectedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpectedDate, value))
                    {
                        this.Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ExpectedDate);
                }
            }
        }

        /// <summary>
        /// The receiver and OrderReceiverTypeId are separate fields, so setting one does not check
        /// or change the other.
        /// </summary>
        public string OrderReceiver
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderReceiver;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderReceiver, value))
                    {
                        this.Entity.OrderReceiver = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderReceiver);
                }
            }
        }

        public string OrderReceiverTypeId
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.OrderReceiverTypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderReceiverTypeId, value))
                    {
                        this.Entity.OrderReceiverTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderReceiverTypeId);
                }
            }
        }

        /// <summary>
        /// The amount is nullable, so an unset amount is shown as blank rather than zero.
        /// </summary>
        public decimal? OrderAmountInUSD
        {
            get
            {
                return Entity == null ? default(decimal?) : this.Entity.OrderAmountInUSD;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale, so changing 10.0 to 10.00 does not mark the
                    // record dirty.
                    if (!object.Equals(this.Entity.OrderAmountInUSD, value))
                    {
                        this.Entity.OrderAmountInUSD = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderAmountInUSD);
                }
            }
        }

        /// <summary>
        /// The extra space in the type declaration has no effect; this is an ordinary string
        /// property following the same setter path.
        /// </summary>
        public string  SpoName
        {
            get
            {
                return Entity == null ? default(string) : this.Entity.SpoName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SpoName, value))
                    {
                        this.Entity.SpoName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.SpoName);
                }
            }
        }


        #endregion Properties

        #region UI Convenience Proeprties
        /// <summary>
        /// Display text, for example company "C01" and order "PO123" give "C01 - PO123". A null
        /// part becomes empty text, giving " - PO123".
        /// </summary>
        public string CoyIdAndOrderNumber
        {
            // This value is computed and raises no notification, so it does not update when its
            // parts change.
            get { return this.AccountingCompanyId + " - " + this.OrderNumber; }
        }

        /// <summary>
        /// True when any of the four codes needed for order details is null, empty or whitespace.
        /// </summary>
        public bool IsRequiredOrderDetailsNull
        {
            // For EosId "A", PsoId "B", priority "" and type "T", the third test is true, so the
            // getter returns true without reading PatIdOrderType.
            get
            {
                // The check stops at the first blank code. A whitespace-only value such as " "
                // counts as missing, and a null Entity makes all four blank, so the result is
                // true.
                if (string.IsNullOrWhiteSpace(this.EosId) ||                    
                    string.IsNullOrWhiteSpace(this.PsoId) ||
                    string.IsNullOrWhiteSpace(this.PatIdOrderPriority) ||
                    string.IsNullOrWhiteSpace(this.PatIdOrderType))                    
                    return true;

                // Reached only when all four codes contain a non-whitespace character, for example
                // "A", "B", "P" and "T", which gives false.
                return false;
            }
        }
        #endregion
    }
}

/*
 * Exposes the fields of an EntityOrderPreview as bindable properties, each reading from and
 * writing to the wrapped Entity that BaseEntityWrapper supplies. When Entity is null, every getter
 * returns null, false or an empty DateTime?, and every setter does nothing, not even a change
 * notification. A setter that really changes a value writes it to Entity and calls
 * AddConditionalIsDirty before it raises PropertyChanged, so the entity already holds the new
 * value when listeners run. DisplayDate is computed from two of these properties. Actions holds a
 * lazily created menu collection, and Cleanup tears it down before the base cleanup runs.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every wrapped property repeats one pattern, so a change to how one of them behaves usually
    /// has to be copied to all the others to keep the wrapper consistent.
    /// </summary>
    public class EntityOrderPreviewViewModel : BaseEntityWrapper<EntityOrderPreview>
    {
        #region Declaration
        /// <summary>
        /// Backing store for Actions; it stays null until Actions is first read or assigned, and
        /// Cleanup resets it to null.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _actions;
        #endregion
        #region Properties
        /// <summary>
        /// Example of the shared setter path: with Entity holding "C1", assigning "C2" stores it,
        /// calls AddConditionalIsDirty and notifies; assigning "C1" again skips the store and the
        /// dirty call but still raises PropertyChanged.
        /// </summary>
        public String AccountingCompanyId
        {
            get
            {
                // The null check lets bindings evaluate before an entity is attached; a missing
                // Entity reads as null instead of throwing.
                return this.Entity != null ? this.Entity.AccountingCompanyId : null;
            }
            set
            {
                // Without an entity the assignment is dropped silently and no notification is
                // raised, so a value assigned before Entity is set is lost.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // only a real change reaches the dirty tracking.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This call sits outside the equality check, so listeners hear about every
                    // assignment made while an entity is present, even one that changes nothing.
                    this.RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public String OrderNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderNumber : null;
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
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        public String EpoId
        {
            get
            {
                return this.Entity != null ? this.Entity.EpoId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EpoId, value))
                    {
                        this.Entity.EpoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EpoId);
                }
            }
        }
        public String AccountId
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public String OrderTitle
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderTitle : null;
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
                    this.RaisePropertyChanged(() => OrderTitle);
                }
            }
        }
        public String AccountingCompanyName
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountingCompanyName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyName, value))
                    {
                        this.Entity.AccountingCompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountingCompanyName);
                }
            }
        }
        public String EosId
        {
            get
            {
                return this.Entity != null ? this.Entity.EosId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EosId, value))
                    {
                        this.Entity.EosId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EosId);
                }
            }
        }
        public String EosDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.EosDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EosDescription, value))
                    {
                        this.Entity.EosDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EosDescription);
                }
            }
        }
        public String EosShortCode
        {
            get
            {
                return this.Entity != null ? this.Entity.EosShortCode : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EosShortCode, value))
                    {
                        this.Entity.EosShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => EosShortCode);
                }
            }
        }
        public String PsoId
        {
            get
            {
                return this.Entity != null ? this.Entity.PsoId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsoId, value))
                    {
                        this.Entity.PsoId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PsoId);
                }
            }
        }
        public String PsoName
        {
            get
            {
                return this.Entity != null ? this.Entity.PsoName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsoName, value))
                    {
                        this.Entity.PsoName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PsoName);
                }
            }
        }
        public String PatIdOrderType
        {
            get
            {
                return this.Entity != null ? this.Entity.PatIdOrderType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PatIdOrderType, value))
                    {
                        this.Entity.PatIdOrderType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PatIdOrderType);
                }
            }
        }
        public String OrderTypeDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderTypeDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderTypeDescription, value))
                    {
                        this.Entity.OrderTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderTypeDescription);
                }
            }
        }
        public String PatIdOrderPriority
        {
            get
            {
                return this.Entity != null ? this.Entity.PatIdOrderPriority : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PatIdOrderPriority, value))
                    {
                        this.Entity.PatIdOrderPriority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PatIdOrderPriority);
                }
            }
        }
        public String OrderPriorityDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderPriorityDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderPriorityDescription, value))
                    {
                        this.Entity.OrderPriorityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderPriorityDescription);
                }
            }
        }
        /// <summary>
        /// For nullable dates, object.Equals compares the boxed values: null equals null, and two
        /// dates are equal only when both hold the same tick value, time of day included.
        /// </summary>
        public DateTime? OrderDate
        {
            get
            {
                // new DateTime?() is a DateTime? with no value, so a missing entity reads the same
                // as an unset date.
                return this.Entity != null ? this.Entity.OrderDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        public DateTime? RequisitionDate
        {
            get
            {
                return this.Entity != null ? this.Entity.RequisitionDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequisitionDate, value))
                    {
                        this.Entity.RequisitionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false, which a binding cannot tell apart from an entity whose
        /// flag is false.
        /// </summary>
        public bool IsTracked
        {
            get
            {
                return this.Entity != null ? this.Entity.IsTracked : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed bools here, so the comparison is by value, as it is for
                    // the string properties.
                    if (!object.Equals(this.Entity.IsTracked, value))
                    {
                        this.Entity.IsTracked = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsTracked);
                }
            }
        }
        public DateTime? ReceivedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ReceivedDate : new DateTime?();
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReceivedDate, value))
                    {
                        this.Entity.ReceivedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
        public bool IsLongTermStorage
        {
            get
            {
                return this.Entity != null ? this.Entity.IsLongTermStorage : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsLongTermStorage, value))
                    {
                        this.Entity.IsLongTermStorage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsLongTermStorage);
                }
            }
        }
        public String AccountDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.AccountDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AccountDescription);
                }
            }
        }
        public String SupplierId
        {
            get
            {
                return this.Entity != null ? this.Entity.SupplierId : null;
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
                    this.RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        public String CatalogueId
        {
            get
            {
                return this.Entity != null ? this.Entity.CatalogueId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogueId, value))
                    {
                        this.Entity.CatalogueId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogueId);
                }
            }
        }

        /// <summary>
        /// Read-only and recomputed on every get: it returns OrderDate when that has a value,
        /// otherwise RequisitionDate. For example, OrderDate null with RequisitionDate set gives
        /// RequisitionDate, and both null gives null. Both inputs already fall back to null when
        /// Entity is null.
        /// </summary>
        public DateTime? DisplayDate
        {
            get { return OrderDate ?? RequisitionDate; }
        }
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                // Because of the lazy creation this getter never returns null; reading it after
                // Cleanup builds a fresh, empty collection.
                return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>());
            }
            set
            {
                // MvvmLight's Set stores the value and raises PropertyChanged for Actions only
                // when the new value differs from the stored one.
                Set(() => Actions, ref _actions, value);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Releases the action menu first, then lets the base class clean up the wrapper.
        /// </summary>
        public override void Cleanup()
        {
            // Reading Actions here creates an empty collection if none exists yet, so this block
            // runs on every call and cleans up that collection too.
            if (this.Actions != null)
            {
                Actions.Cleanup();
                // Assigning through the setter tells bound views that the collection was dropped;
                // the field stays null until Actions is read again.
                Actions = null;
            }
            // The base cleanup stays the final step, after this class's own collection has been
            // released.
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * A view model that wraps a PayrollCrewTransactionDetail entity for data binding. Each property
 * reads from the wrapped Entity, falling back to null, false or 0 when there is none. Each setter
 * writes through to the entity, marks the model dirty only when the value actually changes, and
 * raises PropertyChanged whenever an entity exists. Both constructors hand the entity to
 * BaseEntityWrapper and then build FormulaInformation, a two-row lookup that copies Formula and
 * FormulaValue at that moment. Cleanup tears down that collection before the base class cleans up.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Timers;
using EvraTo.Framework.Common.Module.ViewModelBase;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollCrewTransactionDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail>
    {
        /// <summary>
        /// Every entity-backed property below follows this shape: a read-through getter, and a
        /// setter that does nothing at all when no entity is wrapped.
        /// </summary>
        public string TransactionId
        {
            get
            {
                // With no entity the view sees null rather than an exception, so bindings can
                // evaluate before an entity is attached.
                return Entity == null ? null : Entity.TransactionId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so assigning null over an
                    // existing null neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.TransactionId, value))
                    {
                        Entity.TransactionId = value;
                        // Dirty marking is left to the base class's conditional logic; this line
                        // only signals that a real change happened.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so any assignment
                    // with an entity present makes bindings re-read the property.
                    RaisePropertyChanged(() => this.TransactionId);
                }
            }
        }

        public string AllotmentId
        {
            get
            {
                return Entity == null ? null : Entity.AllotmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentId, value))
                    {
                        Entity.AllotmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AllotmentId);
                }
            }
        }

        public string PayscaleId
        {
            get
            {
                return Entity == null ? null : Entity.PayscaleId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayscaleId, value))
                    {
                        Entity.PayscaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayscaleId);
                }
            }
        }

        public string TransactionName
        {
            get
            {
                return Entity == null ? null : Entity.TransactionName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionName, value))
                    {
                        Entity.TransactionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransactionName);
                }
            }
        }

        /// <summary>
        /// Both sides are boxed as float? for the comparison; float.Equals treats NaN as equal to
        /// NaN, so assigning NaN over NaN is not counted as a change.
        /// </summary>
        public float? Cost
        {
            get
            {
                return Entity == null ? null : Entity.Cost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs from the stored one only
        /// in DateTimeKind is treated as unchanged and is not written.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity == null ? null : Entity.FromDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity == null ? null : Entity.ToDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public string Center
        {
            get
            {
                return Entity == null ? null : Entity.Center;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Center, value))
                    {
                        Entity.Center = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Center);
                }
            }
        }

        public bool RequestedForLetter
        {
            get
            {
                // A missing entity reads as false, which bindings cannot tell apart from a stored
                // false.
                return Entity == null ? false : Entity.RequestedForLetter;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedForLetter, value))
                    {
                        Entity.RequestedForLetter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RequestedForLetter);
                }
            }
        }

        /// <summary>
        /// ColID is nullable, so here, unlike the non-nullable properties, "no entity" and "no
        /// value" both read as null.
        /// </summary>
        public int? ColID
        {
            get
            {
                return Entity == null ? null : Entity.ColID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ColID, value))
                    {
                        Entity.ColID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ColID);
                }
            }
        }

        public int PayScaleItemPayAttribute
        {
            get
            {
                // The fallback 0 is indistinguishable from a stored 0, so callers that need to
                // know whether an entity exists must check Entity directly.
                return Entity == null ? 0 : Entity.PayScaleItemPayAttribute;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayScaleItemPayAttribute, value))
                    {
                        Entity.PayScaleItemPayAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayScaleItemPayAttribute);
                }
            }
        }

        public string PsnCode
        {
            get
            {
                return Entity == null ? null : Entity.PsnCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsnCode, value))
                    {
                        Entity.PsnCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PsnCode);
                }
            }
        }

        /// <summary>
        /// Formula and FormulaValue are also copied into FormulaInformation at construction;
        /// changing them through these setters does not update that collection.
        /// </summary>
        public string Formula
        {
            get
            {
                return Entity == null ? null : Entity.Formula;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Formula, value))
                    {
                        Entity.Formula = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Formula);
                }
            }
        }
        public string FormulaValue
        {
            get
            {
                return Entity == null ? null : Entity.FormulaValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormulaValue, value))
                    {
                        Entity.FormulaValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FormulaValue);
                }
            }
        }
        public string Comments
        {
            get
            {
                return Entity == null ? null : Entity.Comments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        public decimal Unit
        {
            get
            {
                // Decimal equality ignores scale, so setting 1.00m over a stored 1.0m counts as no
                // change: nothing is written and dirty is not marked.
                return Entity == null ? 0 : Entity.Unit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Unit, value))
                    {
                        Entity.Unit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Unit);
                }
            }
        }
        /// <summary>
        /// Inside this setter the lowercase value is the incoming argument, while Entity.Value is
        /// the entity's own field of the same name.
        /// </summary>
        public decimal Value
        {
            get
            {
                return Entity == null ? 0 : Entity.Value;
            }
            set
            {
                if (Entity != null)
                {
                    // Same rule as Unit: decimals that differ only in trailing zeros compare equal
                    // and leave the entity and its dirty state untouched.
                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Value);
                }
            }
        }
        public string FundRequestStatusId
        {
            get
            {
                return Entity == null ? null : Entity.FundRequestStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FundRequestStatusId, value))
                    {
                        Entity.FundRequestStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FundRequestStatusId);
                }
            }
        }

        public string CurId
        {
            get
            {
                return Entity == null ? null : Entity.CurId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurId);
                }
            }
        }
        public bool IsInvoiceCreated
        {
            get
            {
                // A missing entity reads as false here too.
                return Entity == null ? false : Entity.IsInvoiceCreated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInvoiceCreated, value))
                    {
                        Entity.IsInvoiceCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsInvoiceCreated);
                }
            }
        }

        /// <summary>
        /// Backing store for FormulaInformation; it is set in OnInitialised and set to null again
        /// in Cleanup.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _formulaInformation;
        bool _isFinalBalance;
        /// <summary>
        /// Wraps an existing entity using the base class's default options, then builds the formula
        /// lookup from that entity's current values.
        /// </summary>
        public PayrollCrewTransactionDetailViewModel(EvraTo.Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new, empty entity and asks the base class to validate on every property
        /// change; isStartMarkingDirty is passed straight through to the base constructor.
        /// </summary>
        public PayrollCrewTransactionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.GrossPayroll.PayrollCrewTransactionDetail(), context, true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs after the base constructor, so Entity is already assigned when Formula and
            // FormulaValue are read.
            OnInitialised();
        }

        /// <summary>
        /// Builds a new collection each time it is called, replacing any previous one without
        /// cleaning it up.
        /// </summary>
        private void OnInitialised()
        {
            this.FormulaInformation = new SpecialisedObservableCollection<Lookup>();
            // Row identifiers are the fixed strings "Formula" and "Value"; each description is the
            // property value at this moment, and null if the entity has none.
            this.FormulaInformation.Add(new Lookup() { Identifier = "Formula", Description=this.Formula});
            this.FormulaInformation.Add(new Lookup() { Identifier = "Value", Description = this.FormulaValue});
        }

        /// <summary>
        /// Releases the lookup collection first and then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (this.FormulaInformation != null)
            {
                this.FormulaInformation.Cleanup();
                // Nulling the field makes a second Cleanup call skip this block, and afterwards
                // the getter returns null.
                this.FormulaInformation = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// This property is view-only state: its setter never touches the entity or the dirty flag,
        /// and it notifies even when the same instance is assigned again.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> FormulaInformation
        {
            get { return _formulaInformation; }
            set
            {
                _formulaInformation = value;
                RaisePropertyChanged(() => FormulaInformation);
            }
        }
        public bool IsFinalBalance
        {
            // default(bool) is false, so this matches the other bool properties' fallback.
            get { return Entity == null ? default(bool) : Entity.IsFinalBalance; }
            set
            {
                if (Entity != null)
                {
                    // The unqualified Equals resolves to the static object.Equals, so this
                    // comparison behaves the same as in the other setters.
                    if (!Equals(Entity.IsFinalBalance, value))
                    {
                        Entity.IsFinalBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFinalBalance);
                }
            }
        }
    }
}

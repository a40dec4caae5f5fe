/*
 * Presents a ChartDetailAuditLog entity to bindable UI code as a set of change-notifying
 * properties, each one reading or writing the entity member of the same name. The entity comes
 * from this.Entity on BaseEntityWrapper, and that is the only state these properties use. Getters
 * return the type's default while no entity is attached. Setters do nothing at all until an entity
 * is attached. With an entity, a setter compares the old and new values through object.Equals,
 * writes the value and calls AddConditionalIsDirty only when they differ, and then raises
 * PropertyChanged whether or not anything changed.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every member of this wrapper passes values straight through to the wrapped entity, with no
    /// range checks, trimming or conversion. Any rule about which values are allowed must therefore
    /// live elsewhere; the only guards here are the null check on Entity and the equality test
    /// before marking dirty.
    /// </summary>
    public class ChartDetailAuditLogViewModel : BaseEntityWrapper<ChartDetailAuditLog>
	{
    
        #region Public Properties
    
        /// <summary>
        /// Nullable integer passthrough. The getter returns null in two cases that callers cannot
        /// tell apart: no entity is attached, or the entity itself holds null.
        /// </summary>
        public System.Nullable<System.Int32> AccOrder
        {
            get
            {
			    // Entity is read again on every get, so if the base class swaps the wrapped
			    // entity, the next read returns the new entity's value without any extra step
			    // here.
			    return this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.AccOrder;
            }
            set
            {
                // Without an entity, the assignment is silently dropped, with no write, no dirty
                // call and no notification. A bound control that pushed a value in keeps showing
                // it until it next reads the property, which then returns null.
                if (this.Entity != null)
                {
                    // object.Equals boxes both nullable ints: null against null counts as equal,
                    // and 5 against 5 counts as equal. Assigning null over a stored 7 counts as a
                    // change and reaches the dirty call.
                    if(!object.Equals(this.Entity.AccOrder, value))
                    {
                        // The entity is written before the dirty call and before the notification,
                        // so any handler that reads AccOrder back sees the new value rather than
                        // the old one.
                        this.Entity.AccOrder = value;
                        // Reached only after a real change, so assigning the value the entity
                        // already holds never passes through AddConditionalIsDirty.
                        this.AddConditionalIsDirty();
                    }

                    // Raised outside the equality test, so assigning 5 over a stored 5 still
                    // notifies listeners, even though nothing is written and nothing is marked
                    // dirty. Naming the property through a lambda ties the notification to the
                    // property itself rather than to a string literal.
                    this.RaisePropertyChanged(() => this.AccOrder);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. With no entity attached the getter returns null, so callers have to
		/// handle null even when the entity column would never hold it.
		/// </summary>
		public System.String AccountId
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.AccountId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For strings, object.Equals does an ordinal, case-sensitive comparison.
                    // Changing "ab1" to "AB1" counts as a change and marks the entity dirty, and
                    // so does trailing whitespace. Null and an empty string are treated as
                    // different values.
                    if(!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }
            
		/// <summary>
		/// Follows the same nullable-int pattern as AccOrder: the getter returns null when there is
		/// no entity, and the setter ignores assignments until one is attached.
		/// </summary>
		public System.Nullable<System.Int32> AccReportLevel
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.AccReportLevel;
            }
            set
            {
                if (this.Entity != null)
                {
                    // As with AccOrder, null over null is no change, while null over a number, or
                    // a number over null, is a change.
                    if(!object.Equals(this.Entity.AccReportLevel, value))
                    {
                        this.Entity.AccReportLevel = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccReportLevel);
                }
            }
        }
            
		/// <summary>
		/// Same nullable-int passthrough again. Nothing here relates its value to AccReportLevel or
		/// to Sequence; each property is read and written on its own.
		/// </summary>
		public System.Nullable<System.Int32> AccReportSequence
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.AccReportSequence;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AccReportSequence, value))
                    {
                        this.Entity.AccReportSequence = value;
                        this.AddConditionalIsDirty();
                    }

                    // A notification for this property alone; no other property is re-announced,
                    // even where names suggest they belong together.
                    this.RaisePropertyChanged(() => this.AccReportSequence);
                }
            }
        }
            
		/// <summary>
		/// Nullable byte passthrough that accepts only 0 to 255 or null, a range the compiler
		/// enforces at the call site. A stored 0 and a null are different values.
		/// </summary>
		public System.Nullable<System.Byte> Aux
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.Aux;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Assigning 0 where the entity holds null compares a boxed byte against null,
                    // which is unequal, so the 0 is written and the entity is marked dirty.
                    if(!object.Equals(this.Entity.Aux, value))
                    {
                        this.Entity.Aux = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Aux);
                }
            }
        }
            
		/// <summary>
		/// Same nullable-byte pattern as Aux: the getter returns null without an entity, and the
		/// setter writes and marks dirty only on a real change.
		/// </summary>
		public System.Nullable<System.Byte> AuxClaims
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxClaims;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxClaims, value))
                    {
                        this.Entity.AuxClaims = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxClaims);
                }
            }
        }
            
		/// <summary>
		/// AuxGen1, AuxGen2 and AuxGen3 are three separate nullable-byte passthroughs. Setting one
		/// never touches or announces the others.
		/// </summary>
		public System.Nullable<System.Byte> AuxGen1
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxGen1;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxGen1, value))
                    {
                        this.Entity.AuxGen1 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxGen1);
                }
            }
        }
            
		/// <summary>
		/// Identical in behaviour to AuxGen1; only the entity member it reads and writes is
		/// different.
		/// </summary>
		public System.Nullable<System.Byte> AuxGen2
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxGen2;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxGen2, value))
                    {
                        this.Entity.AuxGen2 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxGen2);
                }
            }
        }
            
		/// <summary>
		/// Identical in behaviour to AuxGen1 and AuxGen2; the three are independent.
		/// </summary>
		public System.Nullable<System.Byte> AuxGen3
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxGen3;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxGen3, value))
                    {
                        this.Entity.AuxGen3 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxGen3);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough whose equality test compares boxed values, so 3 replacing 3 is
		/// no change and produces only the notification.
		/// </summary>
		public System.Nullable<System.Byte> AuxNationality
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxNationality;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxNationality, value))
                    {
                        this.Entity.AuxNationality = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxNationality);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough. No ordering or uniqueness across records is enforced here;
		/// any byte or null is accepted.
		/// </summary>
		public System.Nullable<System.Byte> AuxRank
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxRank;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxRank, value))
                    {
                        this.Entity.AuxRank = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxRank);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough following the same write, dirty and notify order as the
		/// others.
		/// </summary>
		public System.Nullable<System.Byte> AuxSeasonal
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxSeasonal;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxSeasonal, value))
                    {
                        this.Entity.AuxSeasonal = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxSeasonal);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough. As everywhere in this class, an assignment made while Entity
		/// is null is lost rather than kept for later.
		/// </summary>
		public System.Nullable<System.Byte> AuxVessel
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.AuxVessel;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.AuxVessel, value))
                    {
                        this.Entity.AuxVessel = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxVessel);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte, so the getter returns 0 when there is no entity. A reading of 0
		/// cannot show whether the entity stores 0 or no entity is attached at all.
		/// </summary>
		public System.Byte Bank
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Bank;
            }
            set
            {
                // Unlike the nullable properties, this one cannot be cleared. The smallest value a
                // caller can assign is 0.
                if (this.Entity != null)
                {
                    // Compares two boxed bytes by value: 1 over 1 is no change, 0 over 1 is a
                    // change.
                    if(!object.Equals(this.Entity.Bank, value))
                    {
                        this.Entity.Bank = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Bank);
                }
            }
        }
            
		/// <summary>
		/// String passthrough with ordinal, case-sensitive change detection, so a change in letter
		/// case alone marks the entity dirty.
		/// </summary>
		public System.String BdpId
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.BdpId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.BdpId, value))
                    {
                        this.Entity.BdpId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BdpId);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte. A missing entity reads as 0, and assignments made while no entity is
		/// attached are dropped.
		/// </summary>
		public System.Byte Budget
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Budget;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Budget, value))
                    {
                        this.Entity.Budget = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Budget);
                }
            }
        }
            
		/// <summary>
		/// Nullable byte that is independent of Budget. Setting one raises no notification for the
		/// other.
		/// </summary>
		public System.Nullable<System.Byte> BudgetNode
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.BudgetNode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.BudgetNode, value))
                    {
                        this.Entity.BudgetNode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetNode);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough. Clearing it to null over a stored value counts as a change.
		/// </summary>
		public System.Nullable<System.Byte> BudgetSuffix
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.BudgetSuffix;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.BudgetSuffix, value))
                    {
                        this.Entity.BudgetSuffix = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BudgetSuffix);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. The value is stored exactly as given, with no validation against a
		/// fixed set of values.
		/// </summary>
		public System.String CalcType
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.CalcType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.CalcType, value))
                    {
                        this.Entity.CalcType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CalcType);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. The setter does not check for uniqueness or format; it only compares
		/// against the current value to decide on dirtiness.
		/// </summary>
		public System.String ChdId
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.ChdId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ChdId, value))
                    {
                        this.Entity.ChdId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChdId);
                }
            }
        }
            
		/// <summary>
		/// String passthrough that behaves exactly like ChdId and is independent of it.
		/// </summary>
		public System.String ChhId
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.ChhId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ChhId, value))
                    {
                        this.Entity.ChhId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ChhId);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte that reads 0 when no entity is attached.
		/// </summary>
		public System.Byte CrewAcc
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.CrewAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.CrewAcc, value))
                    {
                        this.Entity.CrewAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewAcc);
                }
            }
        }
            
		/// <summary>
		/// String passthrough compared ordinally, so two strings that differ only in case count as
		/// different values.
		/// </summary>
		public System.String Currency
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Currency;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. Nothing here keeps it consistent with Currency, and each notifies
		/// only for itself.
		/// </summary>
		public System.String CurrencyType
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.CurrencyType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.CurrencyType, value))
                    {
                        this.Entity.CurrencyType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CurrencyType);
                }
            }
        }
            
		/// <summary>
		/// Nullable byte, where null and 0 stay distinct values through both get and set.
		/// </summary>
		public System.Nullable<System.Byte> DebtorsAcc
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.DebtorsAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.DebtorsAcc, value))
                    {
                        this.Entity.DebtorsAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DebtorsAcc);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. Nothing here checks it against DeprecChgAcc or AccountId.
		/// </summary>
		public System.String DeprecAccumAcc
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.DeprecAccumAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.DeprecAccumAcc, value))
                    {
                        this.Entity.DeprecAccumAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeprecAccumAcc);
                }
            }
        }
            
		/// <summary>
		/// String passthrough with the same ordinal change test as the other strings.
		/// </summary>
		public System.String DeprecChgAcc
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.DeprecChgAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.DeprecChgAcc, value))
                    {
                        this.Entity.DeprecChgAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeprecChgAcc);
                }
            }
        }
            
		/// <summary>
		/// Nullable float passthrough. The equality test is Single.Equals on boxed values, an exact
		/// bitwise-style match with no tolerance.
		/// </summary>
		public System.Nullable<System.Single> DeprecRate
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Single>) : this.Entity.DeprecRate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // A stored 0.1f replaced by 0.1000001f counts as a change. Assigning NaN over
                    // a stored NaN counts as no change, because Single.Equals treats two NaN
                    // values as equal even though == does not. 0.0f and -0.0f also compare equal,
                    // so replacing one with the other writes nothing.
                    if(!object.Equals(this.Entity.DeprecRate, value))
                    {
                        this.Entity.DeprecRate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeprecRate);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. No link to DeprecRate is enforced, so either one can be set without
		/// the other.
		/// </summary>
		public System.String DeprecType
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.DeprecType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.DeprecType, value))
                    {
                        this.Entity.DeprecType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DeprecType);
                }
            }
        }
            
		/// <summary>
		/// String passthrough with no length limit applied here. Any limit belongs to the entity or
		/// its store.
		/// </summary>
		public System.String Description
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Description;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough following the shared pattern.
		/// </summary>
		public System.Nullable<System.Byte> ExceptCost
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.ExceptCost;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ExceptCost, value))
                    {
                        this.Entity.ExceptCost = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExceptCost);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte. Assigning 0 while no entity is attached neither stores anything nor
		/// raises a notification.
		/// </summary>
		public System.Byte FixedAsset
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.FixedAsset;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.FixedAsset, value))
                    {
                        this.Entity.FixedAsset = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FixedAsset);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte. Any value from 0 to 255 is accepted, not only 0 and 1.
		/// </summary>
		public System.Byte Inactive
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Inactive;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Inactive, value))
                    {
                        this.Entity.Inactive = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Inactive);
                }
            }
        }
            
		/// <summary>
		/// Nullable int. Nothing here derives it from Parent or keeps the two in step.
		/// </summary>
		public System.Nullable<System.Int32> Level
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.Level;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Level, value))
                    {
                        this.Entity.Level = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Level);
                }
            }
        }
            
		/// <summary>
		/// Nullable byte that is independent of BudgetNode.
		/// </summary>
		public System.Nullable<System.Byte> OtherBudgetNode
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.OtherBudgetNode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.OtherBudgetNode, value))
                    {
                        this.Entity.OtherBudgetNode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OtherBudgetNode);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. The value is not checked against any other record.
		/// </summary>
		public System.String Parent
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Parent;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Parent, value))
                    {
                        this.Entity.Parent = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Parent);
                }
            }
        }
            
		/// <summary>
		/// String passthrough with case-sensitive change detection.
		/// </summary>
		public System.String Posting
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Posting;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Posting, value))
                    {
                        this.Entity.Posting = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Posting);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte that reads 0 without an entity.
		/// </summary>
		public System.Byte PurchaseOrder
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.PurchaseOrder;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.PurchaseOrder, value))
                    {
                        this.Entity.PurchaseOrder = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PurchaseOrder);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte following the same write, dirty and notify order as Bank.
		/// </summary>
		public System.Byte Rechargeable
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Rechargeable;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Rechargeable, value))
                    {
                        this.Entity.Rechargeable = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Rechargeable);
                }
            }
        }
            
		/// <summary>
		/// String passthrough, stored and compared independently of Description.
		/// </summary>
		public System.String ReportDescription
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.ReportDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.ReportDescription, value))
                    {
                        this.Entity.ReportDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportDescription);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte passthrough.
		/// </summary>
		public System.Byte RevalExch
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.RevalExch;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.RevalExch, value))
                    {
                        this.Entity.RevalExch = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RevalExch);
                }
            }
        }
            
		/// <summary>
		/// Guid passthrough. Without an entity the getter returns default(Guid), which cannot be
		/// told apart from an entity holding that same value.
		/// </summary>
		public System.Guid Rowguid
        {
            get
            {
			    return this.Entity == null ? default(System.Guid) : this.Entity.Rowguid;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Guid equality compares the value itself, so assigning a Guid equal to the
                    // stored one writes nothing and skips the dirty call.
                    if(!object.Equals(this.Entity.Rowguid, value))
                    {
                        this.Entity.Rowguid = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Rowguid);
                }
            }
        }
            
		/// <summary>
		/// Nullable-byte passthrough.
		/// </summary>
		public System.Nullable<System.Byte> SalesInvAcc
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Byte>) : this.Entity.SalesInvAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.SalesInvAcc, value))
                    {
                        this.Entity.SalesInvAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SalesInvAcc);
                }
            }
        }
            
		/// <summary>
		/// Nullable int. Like the other properties here, it is not renumbered or checked for
		/// duplicates.
		/// </summary>
		public System.Nullable<System.Int32> Sequence
        {
            get
            {
			    return this.Entity == null ? default(System.Nullable<System.Int32>) : this.Entity.Sequence;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Sequence, value))
                    {
                        this.Entity.Sequence = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Sequence);
                }
            }
        }
            
		/// <summary>
		/// String passthrough.
		/// </summary>
		public System.String SName
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.SName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.SName, value))
                    {
                        this.Entity.SName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SName);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte passthrough.
		/// </summary>
		public System.Byte Spare3
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Spare3;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Spare3, value))
                    {
                        this.Entity.Spare3 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Spare3);
                }
            }
        }
            
		/// <summary>
		/// String passthrough, even though its neighbour Spare3 is a byte. Each keeps its own
		/// entity type.
		/// </summary>
		public System.String Spare4
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Spare4;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Spare4, value))
                    {
                        this.Entity.Spare4 = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Spare4);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte passthrough.
		/// </summary>
		public System.Byte TCharter
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.TCharter;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.TCharter, value))
                    {
                        this.Entity.TCharter = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TCharter);
                }
            }
        }
            
		/// <summary>
		/// String passthrough, stored as given.
		/// </summary>
		public System.String Type
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.Type;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }
            
		/// <summary>
		/// DateTime passthrough. The getter returns default(DateTime) when there is no entity.
		/// </summary>
		public System.DateTime Update
        {
            get
            {
			    return this.Entity == null ? default(System.DateTime) : this.Entity.Update;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime.Equals compares ticks and ignores Kind. A UTC value and a local
                    // value with the same ticks count as equal, so swapping one for the other
                    // writes nothing and skips the dirty call.
                    if(!object.Equals(this.Entity.Update, value))
                    {
                        this.Entity.Update = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Update);
                }
            }
        }
            
		/// <summary>
		/// String passthrough. The wrapper never fills it in itself; it holds whatever the caller
		/// assigns.
		/// </summary>
		public System.String UpdatedBy
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.UpdatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
            
		/// <summary>
		/// DateTime with the same tick-only comparison as Update. A value one tick later counts as
		/// a change.
		/// </summary>
		public System.DateTime UpdatedOn
        {
            get
            {
			    return this.Entity == null ? default(System.DateTime) : this.Entity.UpdatedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Because Kind is ignored here, a change that only re-labels a time as UTC or
                    // local is never written to the entity.
                    if(!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
            
		/// <summary>
		/// String passthrough with ordinal comparison.
		/// </summary>
		public System.String UpdateType
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.UpdateType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.UpdateType, value))
                    {
                        this.Entity.UpdateType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdateType);
                }
            }
        }
            
		/// <summary>
		/// String passthrough, independent of UpdatedBy.
		/// </summary>
		public System.String UserName
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.UserName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.UserName, value))
                    {
                        this.Entity.UserName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UserName);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte passthrough.
		/// </summary>
		public System.Byte VesselSubAcc
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.VesselSubAcc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.VesselSubAcc, value))
                    {
                        this.Entity.VesselSubAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselSubAcc);
                }
            }
        }
            
		/// <summary>
		/// String passthrough.
		/// </summary>
		public System.String VoyAccGroup
        {
            get
            {
			    return this.Entity == null ? default(System.String) : this.Entity.VoyAccGroup;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.VoyAccGroup, value))
                    {
                        this.Entity.VoyAccGroup = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VoyAccGroup);
                }
            }
        }
            
		/// <summary>
		/// Non-nullable byte passthrough, following the same pattern as every other property in
		/// this wrapper.
		/// </summary>
		public System.Byte Voyage
        {
            get
            {
			    return this.Entity == null ? default(System.Byte) : this.Entity.Voyage;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Compares boxed bytes, so assigning the stored value again leads straight to
                    // the notification with no write.
                    if(!object.Equals(this.Entity.Voyage, value))
                    {
                        this.Entity.Voyage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Voyage);
                }
            }
        }

        #endregion
    }
}

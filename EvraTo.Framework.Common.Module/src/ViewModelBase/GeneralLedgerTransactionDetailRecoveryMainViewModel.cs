/*
 * Wraps a GeneralLedgerTransactionDetailRecoveryMain entity so each of its fields can be bound and
 * edited through a property that reads and writes the wrapped Entity directly. Every setter
 * follows the same sequence: skip everything when no entity is wrapped, write the value and call
 * the inherited AddConditionalIsDirty only when it differs, then raise a change notification
 * naming the property through a lambda expression. The constructors hand the entity and navigation
 * context to BaseEntityWrapper, which holds the Entity reference. Two wrappers compare equal when
 * their GlrId values match.
 */
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every property value lives on the wrapped Entity, so two wrappers
    /// around the same entity see each other's edits.
    /// </summary>
    public class GeneralLedgerTransactionDetailRecoveryMainViewModel : BaseEntityWrapper<GeneralLedgerTransactionDetailRecoveryMain> 
    {
        /// <summary>
        /// No entity is supplied here; while Entity is null, getters return type defaults and
        /// setters do nothing.
        /// </summary>
        public GeneralLedgerTransactionDetailRecoveryMainViewModel()
        {
        }

        /// <summary>
        /// Forwards entity and context; the base constructor supplies its remaining arguments.
        /// </summary>
        public GeneralLedgerTransactionDetailRecoveryMainViewModel(GeneralLedgerTransactionDetailRecoveryMain entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument and forwards isStartMarkingDirty as the
        /// fourth; the base decides what both flags control.
        /// </summary>
        public GeneralLedgerTransactionDetailRecoveryMainViewModel(GeneralLedgerTransactionDetailRecoveryMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

		public string AccountId
        {
			// With no entity the getter returns null instead of throwing, so bindings can read
			// before an entity is attached.
			get { return Entity != null ? this.Entity.AccountId : default(string); }
			set 
			{ 
				// Assignments made while Entity is null are dropped without an error and without a
				// notification.
				if (Entity != null)
				{
					// The two-argument static object.Equals treats null equal to null, so
					// assigning null over null neither writes nor marks the wrapper dirty; string
					// comparison is ordinal and case-sensitive, so "abc" over "ABC" counts as a
					// change.
					if (!Equals(this.Entity.AccountId, value)) 
					{
						this.Entity.AccountId = value; 
                        // Called only on a real change, after the entity has been updated.
                        AddConditionalIsDirty();
					}
					// Raised even when the value was unchanged, so bound controls refresh on every
					// assignment.
					this.RaisePropertyChanged(() => this.AccountId); 
				}
			}
		}
		public decimal AmountBase
        {
			// Returns 0 when no entity is wrapped, which a view cannot tell apart from a stored
			// zero.
			get { return Entity != null ? this.Entity.AmountBase : default(decimal); }
			set 
			{ 
				if (Entity != null)
				{
					// Both decimals are boxed and compared with decimal equality, which ignores
					// scale: assigning 1.00m over a stored 1.0m counts as equal, so the entity
					// keeps 1.0m and nothing is marked dirty.
					if (!Equals(this.Entity.AmountBase, value)) 
					{
						this.Entity.AmountBase = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AmountBase); 
				}
			}
		}
		public decimal AmountCurrency
        {
			get { return Entity != null ? this.Entity.AmountCurrency : default(decimal); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AmountCurrency, value)) 
					{
						this.Entity.AmountCurrency = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AmountCurrency); 
				}
			}
		}
		public string AuoShortCode
        {
			get { return Entity != null ? this.Entity.AuoShortCode : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuoShortCode, value)) 
					{
						this.Entity.AuoShortCode = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuoShortCode); 
				}
			}
		}
		public string AuxClaims
        {
			get { return Entity != null ? this.Entity.AuxClaims : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxClaims, value)) 
					{
						this.Entity.AuxClaims = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxClaims); 
				}
			}
		}
		public string AuxGeneral1
        {
			get { return Entity != null ? this.Entity.AuxGeneral1 : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxGeneral1, value)) 
					{
						this.Entity.AuxGeneral1 = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxGeneral1); 
				}
			}
		}
		public string AuxGeneral2
        {
			get { return Entity != null ? this.Entity.AuxGeneral2 : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxGeneral2, value)) 
					{
						this.Entity.AuxGeneral2 = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxGeneral2); 
				}
			}
		}
		public string AuxGeneral3
        {
			get { return Entity != null ? this.Entity.AuxGeneral3 : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxGeneral3, value)) 
					{
						this.Entity.AuxGeneral3 = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxGeneral3); 
				}
			}
		}
		public string AuxNationality
        {
			get { return Entity != null ? this.Entity.AuxNationality : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxNationality, value)) 
					{
						this.Entity.AuxNationality = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxNationality); 
				}
			}
		}
		public string AuxRank
        {
			get { return Entity != null ? this.Entity.AuxRank : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxRank, value)) 
					{
						this.Entity.AuxRank = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxRank); 
				}
			}
		}
		public string AuxSeasonal
        {
			get { return Entity != null ? this.Entity.AuxSeasonal : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxSeasonal, value)) 
					{
						this.Entity.AuxSeasonal = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxSeasonal); 
				}
			}
		}
		public byte? AuxVatable
        {
			// Returns null rather than 0 without an entity, so a missing entity and an unset value
			// look alike here.
			get { return Entity != null ? this.Entity.AuxVatable : default(byte?); }
			set 
			{ 
				if (Entity != null)
				{
					// A null byte? boxes to null, so null over null is no change, while 0 over
					// null differs and marks the wrapper dirty.
					if (!Equals(this.Entity.AuxVatable, value)) 
					{
						this.Entity.AuxVatable = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxVatable); 
				}
			}
		}
		public string AuxVessel
        {
			get { return Entity != null ? this.Entity.AuxVessel : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.AuxVessel, value)) 
					{
						this.Entity.AuxVessel = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.AuxVessel); 
				}
			}
		}
		public string CurrencyId
        {
			get { return Entity != null ? this.Entity.CurrencyId : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.CurrencyId, value)) 
					{
						this.Entity.CurrencyId = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CurrencyId); 
				}
			}
		}
		/// <summary>
		/// GlrId is the only value the typed Equals below compares, so changing it changes which
		/// wrappers this one equals.
		/// </summary>
		public string GlrId
        {
			get { return Entity != null ? this.Entity.GlrId : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.GlrId, value)) 
					{
						this.Entity.GlrId = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GlrId); 
				}
			}
		}
		public string GltHfmc1
        {
			get { return Entity != null ? this.Entity.GltHfmc1 : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.GltHfmc1, value)) 
					{
						this.Entity.GltHfmc1 = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GltHfmc1); 
				}
			}
		}
		public string GltHfmc3
        {
			get { return Entity != null ? this.Entity.GltHfmc3 : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.GltHfmc3, value)) 
					{
						this.Entity.GltHfmc3 = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GltHfmc3); 
				}
			}
		}
		public string GltId
        {
			get { return Entity != null ? this.Entity.GltId : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.GltId, value)) 
					{
						this.Entity.GltId = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GltId); 
				}
			}
		}
		public string PoAccountType
        {
			get { return Entity != null ? this.Entity.PoAccountType : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.PoAccountType, value)) 
					{
						this.Entity.PoAccountType = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PoAccountType); 
				}
			}
		}
		public string RecoverFromCmpId
        {
			get { return Entity != null ? this.Entity.RecoverFromCmpId : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.RecoverFromCmpId, value)) 
					{
						this.Entity.RecoverFromCmpId = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RecoverFromCmpId); 
				}
			}
		}
		public string RecoveryText
        {
			get { return Entity != null ? this.Entity.RecoveryText : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.RecoveryText, value)) 
					{
						this.Entity.RecoveryText = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RecoveryText); 
				}
			}
		}
		public string RecoveryType
        {
			get { return Entity != null ? this.Entity.RecoveryType : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.RecoveryType, value)) 
					{
						this.Entity.RecoveryType = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RecoveryType); 
				}
			}
		}
		public string Vessel
        {
			get { return Entity != null ? this.Entity.Vessel : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.Vessel, value)) 
					{
						this.Entity.Vessel = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Vessel); 
				}
			}
		}
		public string RecoverFromCmpName
        {
			get { return Entity != null ? this.Entity.RecoverFromCmpName : default(string); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.RecoverFromCmpName, value)) 
					{
						this.Entity.RecoverFromCmpName = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RecoverFromCmpName); 
				}
			}
		}
		public int LineNumber
        {
			// Without an entity this reads as 0.
			get { return Entity != null ? this.Entity.LineNumber : default(int); }
			set 
			{ 
				if (Entity != null)
				{
					if (!Equals(this.Entity.LineNumber, value)) 
					{
						this.Entity.LineNumber = value; 
                        AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LineNumber); 
				}
			}
		}

		/// <summary>
		/// Written in if/else form, but it has the same null guard, compare, dirty-mark and notify
		/// sequence as the properties above.
		/// </summary>
		public string ChartCurrType
		{
			get
			{
				if ( Entity != null )
				{
					return Entity.ChartCurrType;
				}
				else
				{
					return default(string);
				}
			}
			set
			{
				if ( Entity != null )
				{
					if (!Equals( Entity.ChartCurrType, value ) )
					{
						Entity.ChartCurrType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged( () => ChartCurrType );
				}
			}
		}
		public string ChartCurrId
		{
			get
			{
				if ( Entity != null )
				{
					return Entity.ChartCurrId;
				}
				else
				{
					return default(string);
				}
			}
			set
			{
				if ( Entity != null )
				{
					if (!Equals( Entity.ChartCurrId, value ) )
					{
						Entity.ChartCurrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged( () => ChartCurrId );
				}
			}
		}
		
        /// <summary>
        /// An overload taking this wrapper type, not an override of object.Equals, so it is chosen
        /// only when the argument is statically typed as this class; other calls fall back to the
        /// inherited Equals.
        /// </summary>
        public bool Equals(GeneralLedgerTransactionDetailRecoveryMainViewModel vm)
        {
            // Two wrappers whose GlrId are both null, or both null because no entity is wrapped,
            // compare equal; a null vm is dereferenced before any comparison.
            return Equals(vm.GlrId, this.GlrId);
        }
    }
}

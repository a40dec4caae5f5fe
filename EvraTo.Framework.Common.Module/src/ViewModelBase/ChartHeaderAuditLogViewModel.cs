/*
 * Wraps a ChartHeaderAuditLog record for data binding. Each of its fields is exposed as a property
 * that reads from and writes to the Entity held by the BaseEntityWrapper base. Every property
 * follows one pattern: the getter returns the entity's value, or the type's default when there is
 * no entity, and the setter does nothing at all when there is no entity. With an entity present,
 * the setter compares old and new values with object.Equals; only on a difference does it write
 * the value and call AddConditionalIsDirty, and it then calls RaisePropertyChanged either way. The
 * class declares no fields of its own, so all values live on the entity and replacing Entity
 * changes what every property returns.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Declares no fields or constructors, only properties that mirror ChartHeaderAuditLog fields
    /// by name. The exposed types (string, int?, byte, Guid, DateTime) must be convertible from
    /// what the entity holds. A new DTO field becomes bindable only by copying this property
    /// pattern for it.
    /// </summary>
    public class ChartHeaderAuditLogViewModel : BaseEntityWrapper<ChartHeaderAuditLog>
    {

		/// <summary>
		/// Pass-through for the entity's AccrChargesAcc with no cached copy, so it reflects the
		/// current Entity, including changes made to the entity directly, though such direct
		/// changes raise no notification from here.
		/// </summary>
		public string AccrChargesAcc
        {
            get
            {
                // The null guard lets bindings evaluate before Entity is assigned: they get null
                // instead of a NullReferenceException.
                return Entity != null ? Entity.AccrChargesAcc : default(string);
            }
            set
            {
                // When Entity is null the assignment is dropped silently, with no dirty call and
                // no notification, so nothing reports that the value was not stored.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and null versus any string as
                    // different. Otherwise it uses string equality, which is ordinal and
                    // case-sensitive, so changing "abc" to "ABC" counts as a change.
                    if (!object.Equals(Entity.AccrChargesAcc, value))
                    {
                        // Writing before the dirty call and the notification matters. Listeners
                        // that read AccrChargesAcc back go through the getter, which reads Entity,
                        // so they see the new value only because it is already stored.
                        Entity.AccrChargesAcc = value;
                        // Called only on an actual difference, so assigning the current value
                        // again never reaches the dirty logic.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal and nothing was written, so listeners
                    // can receive a notification for an assignment that changed nothing.
                    RaisePropertyChanged(() => AccrChargesAcc);
                }
            }
        }

		/// <summary>
		/// Same pass-through shape as AccrChargesAcc with only the entity field changed, so any
		/// change to the shared pattern has to be repeated in every property of this class.
		/// </summary>
		public string AccrVoyExpAcc
        {
            get
            {
                return Entity != null ? Entity.AccrVoyExpAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Example: stored value null, new value "". object.Equals(null, "") is false,
                    // so the empty string is stored and AddConditionalIsDirty runs even though
                    // both look blank when displayed.
                    if (!object.Equals(Entity.AccrVoyExpAcc, value))
                    {
                        Entity.AccrVoyExpAcc = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda refers to the property by symbol, so renaming the property
                    // without updating it here fails to compile rather than notifying under a
                    // stale name.
                    RaisePropertyChanged(() => AccrVoyExpAcc);
                }
            }
        }

		public string AccrWagesAcc
        {
            get
            {
                return Entity != null ? Entity.AccrWagesAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccrWagesAcc, value))
                    {
                        Entity.AccrWagesAcc = value;
                        // Keeping this call inside the inequality check means a rebind or reload
                        // that writes back identical text does not go through the dirty path.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccrWagesAcc);
                }
            }
        }

		public string AgentAccrAcc
        {
            get
            {
                return Entity != null ? Entity.AgentAccrAcc : default(string);
            }
            set
            {
                // The outer null check guards both the comparison and the write; without it,
                // reading Entity.AgentAccrAcc on a wrapper with no entity would throw.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgentAccrAcc, value))
                    {
                        Entity.AgentAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    // Notification follows the dirty call, so by the time listeners run, both the
                    // entity write and the dirty step have already happened.
                    RaisePropertyChanged(() => AgentAccrAcc);
                }
            }
        }

		public string AgentsAcc
        {
            get
            {
                // Reading never changes state: no entity is created on demand, and a null Entity
                // simply yields null.
                return Entity != null ? Entity.AgentsAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgentsAcc, value))
                    {
                        Entity.AgentsAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentsAcc);
                }
            }
        }

		public string AgentSuspenseAcc
        {
            get
            {
                return Entity != null ? Entity.AgentSuspenseAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts in the comparison: "X" and "X " differ under ordinal
                    // equality, so trailing spaces that arrive here are stored and reach
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.AgentSuspenseAcc, value))
                    {
                        Entity.AgentSuspenseAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentSuspenseAcc);
                }
            }
        }

		/// <summary>
		/// The one nullable integer property, so null stays distinct from 0. The getter returns
		/// null both for a missing entity and for an entity whose BudgetSuff is null, so callers
		/// cannot tell those two apart from this value.
		/// </summary>
		public int? BudgetSuff
        {
            get
            {
                return Entity != null ? Entity.BudgetSuff : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Both int? arguments are boxed. A null int? boxes to a null reference, so
                    // null to null is equal and null to 0 is not, while 5 to 5 compares the boxed
                    // values and is equal.
                    if (!object.Equals(Entity.BudgetSuff, value))
                    {
                        Entity.BudgetSuff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSuff);
                }
            }
        }

		/// <summary>
		/// BudgetSuffE, BudgetSuffL and BudgetSuffS each map to their own entity field. Setting one
		/// raises a notification only for itself, never for BudgetSuff or the other two.
		/// </summary>
		public string BudgetSuffE
        {
            get
            {
                return Entity != null ? Entity.BudgetSuffE : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSuffE, value))
                    {
                        Entity.BudgetSuffE = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSuffE);
                }
            }
        }

		public string BudgetSuffL
        {
            get
            {
                return Entity != null ? Entity.BudgetSuffL : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSuffL, value))
                    {
                        Entity.BudgetSuffL = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSuffL);
                }
            }
        }

		public string BudgetSuffS
        {
            get
            {
                return Entity != null ? Entity.BudgetSuffS : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetSuffS, value))
                    {
                        Entity.BudgetSuffS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSuffS);
                }
            }
        }

		/// <summary>
		/// As with the other string properties, no trimming, length or format check happens here;
		/// whatever string arrives is written to the entity as it is.
		/// </summary>
		public string BunkerInvAcc
        {
            get
            {
                return Entity != null ? Entity.BunkerInvAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BunkerInvAcc, value))
                    {
                        Entity.BunkerInvAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BunkerInvAcc);
                }
            }
        }

		public string BunkerUsageAcc
        {
            get
            {
                return Entity != null ? Entity.BunkerUsageAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BunkerUsageAcc, value))
                    {
                        Entity.BunkerUsageAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BunkerUsageAcc);
                }
            }
        }

		public string CashAccrAcc
        {
            get
            {
                // default(string) is null, so this getter, like every string getter in the class,
                // returns null rather than an empty string when there is no entity.
                return Entity != null ? Entity.CashAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CashAccrAcc, value))
                    {
                        Entity.CashAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CashAccrAcc);
                }
            }
        }

		public string ChargesAcc
        {
            get
            {
                return Entity != null ? Entity.ChargesAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChargesAcc, value))
                    {
                        Entity.ChargesAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChargesAcc);
                }
            }
        }

		/// <summary>
		/// Despite its name it gets no special treatment: it is settable, and a change goes through
		/// the same comparison, dirty call and notification as every other property.
		/// </summary>
		public string ChartHeaderId
        {
            get
            {
                return Entity != null ? Entity.ChartHeaderId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

		public string ChhDesc
        {
            get
            {
                return Entity != null ? Entity.ChhDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChhDesc, value))
                    {
                        Entity.ChhDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhDesc);
                }
            }
        }

		public string ClearCobAcc
        {
            get
            {
                return Entity != null ? Entity.ClearCobAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClearCobAcc, value))
                    {
                        Entity.ClearCobAcc = value;
                        // AddConditionalIsDirty receives no argument here or in any other setter,
                        // so this class passes on nothing about which field changed.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClearCobAcc);
                }
            }
        }

		public string ClientRechargeAcc
        {
            get
            {
                return Entity != null ? Entity.ClientRechargeAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientRechargeAcc, value))
                    {
                        Entity.ClientRechargeAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientRechargeAcc);
                }
            }
        }

		public string CoyGroup
        {
            get
            {
                return Entity != null ? Entity.CoyGroup : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is against the current entity value, not the value the entity
                    // was loaded with. Changing "A" to "B" and then back to "A" differs both times
                    // and so calls AddConditionalIsDirty twice.
                    if (!object.Equals(Entity.CoyGroup, value))
                    {
                        Entity.CoyGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyGroup);
                }
            }
        }

		public string CoyType
        {
            get
            {
                return Entity != null ? Entity.CoyType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyType, value))
                    {
                        Entity.CoyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyType);
                }
            }
        }

		public string CreditorsAcc
        {
            get
            {
                return Entity != null ? Entity.CreditorsAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditorsAcc, value))
                    {
                        Entity.CreditorsAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreditorsAcc);
                }
            }
        }

		public string CrwIntermediaryAcc
        {
            get
            {
                return Entity != null ? Entity.CrwIntermediaryAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwIntermediaryAcc, value))
                    {
                        Entity.CrwIntermediaryAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIntermediaryAcc);
                }
            }
        }

		public string CrwtAccrAcc
        {
            get
            {
                return Entity != null ? Entity.CrwtAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwtAccrAcc, value))
                    {
                        Entity.CrwtAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwtAccrAcc);
                }
            }
        }

		public string CrwwAccrAcc
        {
            get
            {
                return Entity != null ? Entity.CrwwAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwwAccrAcc, value))
                    {
                        Entity.CrwwAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwwAccrAcc);
                }
            }
        }

		public string DebtorControlAcc
        {
            get
            {
                return Entity != null ? Entity.DebtorControlAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebtorControlAcc, value))
                    {
                        Entity.DebtorControlAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DebtorControlAcc);
                }
            }
        }

		public string DebtorsAcc
        {
            get
            {
                return Entity != null ? Entity.DebtorsAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebtorsAcc, value))
                    {
                        Entity.DebtorsAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DebtorsAcc);
                }
            }
        }

		public string DisbAccrAcc
        {
            get
            {
                return Entity != null ? Entity.DisbAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DisbAccrAcc, value))
                    {
                        Entity.DisbAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DisbAccrAcc);
                }
            }
        }

		public string EntitySuspenseAcc
        {
            get
            {
                return Entity != null ? Entity.EntitySuspenseAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntitySuspenseAcc, value))
                    {
                        Entity.EntitySuspenseAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntitySuspenseAcc);
                }
            }
        }

		public string ExchDiffAcc
        {
            get
            {
                return Entity != null ? Entity.ExchDiffAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExchDiffAcc, value))
                    {
                        Entity.ExchDiffAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExchDiffAcc);
                }
            }
        }

		public string FreightAcc
        {
            get
            {
                return Entity != null ? Entity.FreightAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreightAcc, value))
                    {
                        Entity.FreightAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreightAcc);
                }
            }
        }

		public string GroupCrControlAcc
        {
            get
            {
                return Entity != null ? Entity.GroupCrControlAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupCrControlAcc, value))
                    {
                        Entity.GroupCrControlAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupCrControlAcc);
                }
            }
        }

		/// <summary>
		/// GroupCrControlAcc and GroupDrControlAcc are handled independently; neither setter looks
		/// at the other, so both may hold the same value.
		/// </summary>
		public string GroupDrControlAcc
        {
            get
            {
                return Entity != null ? Entity.GroupDrControlAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupDrControlAcc, value))
                    {
                        Entity.GroupDrControlAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupDrControlAcc);
                }
            }
        }

		public string GroupRechargeAcc
        {
            get
            {
                return Entity != null ? Entity.GroupRechargeAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupRechargeAcc, value))
                    {
                        Entity.GroupRechargeAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupRechargeAcc);
                }
            }
        }

		public string InvAccrAcc
        {
            get
            {
                return Entity != null ? Entity.InvAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvAccrAcc, value))
                    {
                        Entity.InvAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvAccrAcc);
                }
            }
        }

		public string LubOilInvAcc
        {
            get
            {
                return Entity != null ? Entity.LubOilInvAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LubOilInvAcc, value))
                    {
                        Entity.LubOilInvAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LubOilInvAcc);
                }
            }
        }

		public string OrdAccrAcc
        {
            get
            {
                return Entity != null ? Entity.OrdAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrdAccrAcc, value))
                    {
                        Entity.OrdAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrdAccrAcc);
                }
            }
        }

		public string PaintInvAcc
        {
            get
            {
                return Entity != null ? Entity.PaintInvAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PaintInvAcc, value))
                    {
                        Entity.PaintInvAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaintInvAcc);
                }
            }
        }

		public string PfPayablesAcc
        {
            get
            {
                return Entity != null ? Entity.PfPayablesAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PfPayablesAcc, value))
                    {
                        Entity.PfPayablesAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PfPayablesAcc);
                }
            }
        }

		/// <summary>
		/// Exposed as a non-nullable byte, so the getter returns 0 both with no entity and for an
		/// entity whose Renumber is 0.
		/// </summary>
		public byte Renumber
        {
            get
            {
                return Entity != null ? Entity.Renumber : default(byte);
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed bytes compare by value. The setter can only receive 0 to 255, so any
                    // narrowing of larger input happens in the caller before this point.
                    if (!object.Equals(Entity.Renumber, value))
                    {
                        Entity.Renumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Renumber);
                }
            }
        }

		public string RetEarnAcc
        {
            get
            {
                return Entity != null ? Entity.RetEarnAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RetEarnAcc, value))
                    {
                        Entity.RetEarnAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RetEarnAcc);
                }
            }
        }

		public Guid Rowguid
        {
            get
            {
                return Entity != null ? Entity.Rowguid : default(Guid);
            }
            set
            {
                if (Entity != null)
                {
                    // Guid equality compares all 16 bytes, so only an identical Guid counts as
                    // unchanged and skips the write.
                    if (!object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }

		public string SafetyServiceAcc
        {
            get
            {
                return Entity != null ? Entity.SafetyServiceAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafetyServiceAcc, value))
                    {
                        Entity.SafetyServiceAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafetyServiceAcc);
                }
            }
        }

		public string SafetyStoresAcc
        {
            get
            {
                return Entity != null ? Entity.SafetyStoresAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafetyStoresAcc, value))
                    {
                        Entity.SafetyStoresAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafetyStoresAcc);
                }
            }
        }

		/// <summary>
		/// SuffEDesc, SuffLDesc and SuffSDesc are separate from BudgetSuffE, BudgetSuffL and
		/// BudgetSuffS; setting a Budget property does not update or notify the matching Desc
		/// property.
		/// </summary>
		public string SuffEDesc
        {
            get
            {
                return Entity != null ? Entity.SuffEDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SuffEDesc, value))
                    {
                        Entity.SuffEDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuffEDesc);
                }
            }
        }

		public string SuffLDesc
        {
            get
            {
                return Entity != null ? Entity.SuffLDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SuffLDesc, value))
                    {
                        Entity.SuffLDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuffLDesc);
                }
            }
        }

		public string SuffSDesc
        {
            get
            {
                return Entity != null ? Entity.SuffSDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SuffSDesc, value))
                    {
                        Entity.SuffSDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuffSDesc);
                }
            }
        }

		public string SundryAccrAcc
        {
            get
            {
                return Entity != null ? Entity.SundryAccrAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SundryAccrAcc, value))
                    {
                        Entity.SundryAccrAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SundryAccrAcc);
                }
            }
        }

		/// <summary>
		/// Tax1Acc, Tax2Acc and Tax3Acc are three independent properties handled one by one; no
		/// collection or index links them here.
		/// </summary>
		public string Tax1Acc
        {
            get
            {
                return Entity != null ? Entity.Tax1Acc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax1Acc, value))
                    {
                        Entity.Tax1Acc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax1Acc);
                }
            }
        }

		public string Tax2Acc
        {
            get
            {
                return Entity != null ? Entity.Tax2Acc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax2Acc, value))
                    {
                        Entity.Tax2Acc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax2Acc);
                }
            }
        }

		public string Tax3Acc
        {
            get
            {
                return Entity != null ? Entity.Tax3Acc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Tax3Acc, value))
                    {
                        Entity.Tax3Acc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Tax3Acc);
                }
            }
        }

		/// <summary>
		/// A string property named Update, handled like any other field. It has no link to
		/// UpdateDate, UpdatedBy or UpdatedOn, so setting it leaves those unchanged.
		/// </summary>
		public string Update
        {
            get
            {
                return Entity != null ? Entity.Update : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Update, value))
                    {
                        Entity.Update = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Update);
                }
            }
        }

		/// <summary>
		/// Non-nullable DateTime: with no entity the getter returns DateTime.MinValue, which
		/// callers cannot tell apart from an entity actually holding that value.
		/// </summary>
		public DateTime UpdateDate
        {
            get
            {
                return Entity != null ? Entity.UpdateDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares Ticks only and ignores Kind. A value equal in
                    // ticks but with a different Kind counts as unchanged, so the entity keeps its
                    // old Kind and no dirty call happens.
                    if (!object.Equals(Entity.UpdateDate, value))
                    {
                        Entity.UpdateDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdateDate);
                }
            }
        }

		/// <summary>
		/// Setting any other property of this class never fills in UpdatedBy, UpdatedOn or
		/// UpdateDate; those change only when assigned through their own setters.
		/// </summary>
		public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

		public DateTime UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    // Same Ticks-only comparison as UpdateDate, so a value that differs only in
                    // Kind is treated as equal and is not written.
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

		public string UserName
        {
            get
            {
                return Entity != null ? Entity.UserName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }

		public string VatInAcc
        {
            get
            {
                return Entity != null ? Entity.VatInAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VatInAcc, value))
                    {
                        Entity.VatInAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VatInAcc);
                }
            }
        }

		public string VatOutAcc
        {
            get
            {
                return Entity != null ? Entity.VatOutAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VatOutAcc, value))
                    {
                        Entity.VatOutAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VatOutAcc);
                }
            }
        }

		public string VesselCashAcc
        {
            get
            {
                return Entity != null ? Entity.VesselCashAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselCashAcc, value))
                    {
                        Entity.VesselCashAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCashAcc);
                }
            }
        }

		public string VesselRechargeAcc
        {
            get
            {
                return Entity != null ? Entity.VesselRechargeAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselRechargeAcc, value))
                    {
                        Entity.VesselRechargeAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselRechargeAcc);
                }
            }
        }

		/// <summary>
		/// Like every other property here, it takes effect only while Entity is set; with no entity
		/// both getter and setter fall back to the default or no-op path.
		/// </summary>
		public string VoyagesIpAcc
        {
            get
            {
                return Entity != null ? Entity.VoyagesIpAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyagesIpAcc, value))
                    {
                        Entity.VoyagesIpAcc = value;
                        AddConditionalIsDirty();
                    }
                    // This notification runs after any write, and only if Entity was non-null when
                    // the assignment was made.
                    RaisePropertyChanged(() => VoyagesIpAcc);
                }
            }
        }
	}
}

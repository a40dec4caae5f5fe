/*
 * Wraps a ChartHeaderEntity so a screen can bind to its text, number, flag, date and Guid columns
 * and to its AccountMasterEntity references, each through a property that raises change
 * notifications. Nothing is cached in this class: every getter and setter goes to the Entity held
 * by the BaseEntityWrapper base class, so that entity is the only shared state. A getter returns
 * its type's default while no entity is attached. A setter drops its value in that case. Otherwise
 * it compares the current and new values with Object.Equals, stores the value and calls
 * AddConditionalIsDirty only when they differ, and then raises a notification for its own name. An
 * entity must therefore be attached before any assignment has an effect.
 */
using System;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel Entity for the ChartHeaderEntity type.
    /// </summary>
    public class ChartHeaderEntityViewModel : BaseEntityWrapper<EvraTo.DataServices.ShipSure.DAL.EntityClasses.ChartHeaderEntity>
    {

        #region ChartHeaderEntityViewModel feature set for Entity Primitive Properties
        /// <summary>Sets / gets AccAccruedCharges (AccAccruedCharges) </summary>
		public System.String ChhAccAccruedCharges
		{
			// Reading here has no side effects. It neither calls AddConditionalIsDirty nor raises
			// a notification, so a screen may read the property as often as it needs.
			get 
			{
				// When no entity is wrapped, the getter returns null, so the screen shows an empty
				// field instead of failing on a null reference.
				return (this.Entity != null) ? this.Entity.ChhAccAccruedCharges : default(System.String);
			}
			// Every setter in this class follows the same order: a null-entity guard, an equality
			// check, then store plus dirty flag, then notify. Keep that order when adding fields
			// so that equal assignments never dirty the record.
			set 
			{
                // With no wrapped entity the setter discards the value and raises no change
                // notification, so a binding pushed before the entity is attached is lost rather
                // than queued.
                if (Entity != null)
                {
                    // Object.Equals treats two null strings as equal and compares non-null strings
                    // by content. Assigning the same text again leaves the record clean.
                    if (!Object.Equals(Entity.ChhAccAccruedCharges, value))
                    {
                        Entity.ChhAccAccruedCharges = value;
                        // The record is flagged only after the entity holds the new value, so
                        // anything reacting to the dirty flag sees the updated field.
                        AddConditionalIsDirty();
        
                    }
                   // This notification is raised even when the value was equal and nothing was
                   // stored or marked dirty. Bound controls therefore re-read the property after
                   // every assignment, not only after real changes.
                   RaisePropertyChanged(() => ChhAccAccruedCharges);
                }
			}
		}


		/// <summary>Sets / gets AccAccruedVoyExp (AccAccruedVoyExp) </summary>
		public System.String ChhAccAccruedVoyExp
		{
			// The value is read straight from the entity on every call. A value written to the
			// entity by other code shows up here on the next read, but this class raises no
			// notification for that write.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccAccruedVoyExp : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Strings compare by content and case. So "ABC" replacing "abc" counts as a
                    // change and reaches the store step, while "ABC" replacing "ABC" skips it.
                    if (!Object.Equals(Entity.ChhAccAccruedVoyExp, value))
                    {
                        Entity.ChhAccAccruedVoyExp = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccAccruedVoyExp);
                }
			}
		}


		/// <summary>Sets / gets AccAccruedWages (AccAccruedWages) </summary>
		public System.String ChhAccAccruedWages
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccAccruedWages : default(System.String);
			}
			// This setter does no trimming, length check or format check. The text is stored
			// exactly as received, so "  4100 " keeps its spaces, and this class enforces no
			// length limit.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccAccruedWages, value))
                    {
                        Entity.ChhAccAccruedWages = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccAccruedWages);
                }
			}
		}


		/// <summary>Sets / gets AccAgentAccruals (AccAgentAccruals) </summary>
		public System.String ChhAccAgentAccruals
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccAgentAccruals : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Replacing null with "" counts as a change, because Object.Equals(null, "")
                    // is false, even though both can look empty on screen.
                    if (!Object.Equals(Entity.ChhAccAgentAccruals, value))
                    {
                        Entity.ChhAccAgentAccruals = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccAgentAccruals);
                }
			}
		}


		/// <summary>Sets / gets AccAgents (AccAgents) </summary>
		public System.String ChhAccAgents
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccAgents : default(System.String);
			}
			// This property and the AccAgents navigation property further down are separate
			// members. Setting ChhAccAgents assigns only this column on the entity and announces
			// only ChhAccAgents.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccAgents, value))
                    {
                        Entity.ChhAccAgents = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccAgents);
                }
			}
		}


		/// <summary>Sets / gets Accagentssuspense (Accagentssuspense) </summary>
		public System.String ChhAccagentsuspense
		{
			// The declared name is ChhAccagentsuspense, with one s before "uspense", while the
			// related navigation property below is spelled Accagentssuspense. Binding paths and
			// the notification both use the declared spelling.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccagentsuspense : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccagentsuspense, value))
                    {
                        Entity.ChhAccagentsuspense = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccagentsuspense);
                }
			}
		}


		/// <summary>Sets / gets AccBunkerInvent (AccBunkerInvent) </summary>
		public System.String ChhAccBunkerInvent
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccBunkerInvent : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccBunkerInvent, value))
                    {
                        // The assignment comes before AddConditionalIsDirty and
                        // RaisePropertyChanged. Code run by either call therefore already reads
                        // the new value through this property's getter.
                        Entity.ChhAccBunkerInvent = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccBunkerInvent);
                }
			}
		}


		/// <summary>Sets / gets AccBunkerUsage (AccBunkerUsage) </summary>
		public System.String ChhAccBunkerUsage
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccBunkerUsage : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccBunkerUsage, value))
                    {
                        Entity.ChhAccBunkerUsage = value;
                        AddConditionalIsDirty();
        
                    }
                   // The lambda refers to the property symbol rather than to a string. A rename
                   // that updates references also updates this call, so the notification keeps
                   // naming the right property.
                   RaisePropertyChanged(() => ChhAccBunkerUsage);
                }
			}
		}


		/// <summary>Sets / gets Acccashaccrual (Acccashaccrual) </summary>
		public System.String ChhAcccashaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcccashaccrual : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // A caller that reads this value, leaves it as it is and writes it back gets
                    // no store step and no AddConditionalIsDirty call, only the notification,
                    // because the comparison finds the two equal.
                    if (!Object.Equals(Entity.ChhAcccashaccrual, value))
                    {
                        Entity.ChhAcccashaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcccashaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccCharges (AccCharges) </summary>
		public System.String ChhAccCharges
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccCharges : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // The comparison is exact, so "4000" against "4000 " differs by a trailing
                    // space and counts as a change.
                    if (!Object.Equals(Entity.ChhAccCharges, value))
                    {
                        Entity.ChhAccCharges = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccCharges);
                }
			}
		}


		/// <summary>Sets / gets AccClearCob (AccClearCob) </summary>
		public System.String ChhAccClearCob
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccClearCob : default(System.String);
			}
			// Assigning while Entity is null returns with no effect. A caller that sets
			// ChhAccClearCob and only afterwards attaches an entity must set it again.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccClearCob, value))
                    {
                        Entity.ChhAccClearCob = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccClearCob);
                }
			}
		}


		/// <summary>Sets / gets AccClientRecharge (AccClientRecharge) </summary>
		public System.String ChhAccClientRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccClientRecharge : default(System.String);
			}
			// Two assignments in a row of the same new value produce one store step and one
			// AddConditionalIsDirty call, but two notifications, one for each assignment.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccClientRecharge, value))
                    {
                        Entity.ChhAccClientRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccClientRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccCreditors (AccCreditors) </summary>
		public System.String ChhAccCreditors
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccCreditors : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Object.Equals is static and copes with null on either side, so the current
                    // column value needs no separate null check before the comparison.
                    if (!Object.Equals(Entity.ChhAccCreditors, value))
                    {
                        Entity.ChhAccCreditors = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccCreditors);
                }
			}
		}


		/// <summary>Sets / gets Crwintermediary (Crwintermediary) </summary>
		public System.String ChhAcccrwintermediary
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcccrwintermediary : default(System.String);
			}
			// The summary says Crwintermediary, but the declared name is ChhAcccrwintermediary,
			// with three c's in a row. Bindings and the notification below use that declared form.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAcccrwintermediary, value))
                    {
                        Entity.ChhAcccrwintermediary = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcccrwintermediary);
                }
			}
		}


		/// <summary>Sets / gets Crwtaccrual (Crwtaccrual) </summary>
		public System.String ChhAcccrwtaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcccrwtaccrual : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // String equality here is ordinal. Text that only looks the same, such as an
                    // accented letter stored as one character against a base letter plus a
                    // combining mark, counts as a change.
                    if (!Object.Equals(Entity.ChhAcccrwtaccrual, value))
                    {
                        Entity.ChhAcccrwtaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcccrwtaccrual);
                }
			}
		}


		/// <summary>Sets / gets Crwwaccrual (Crwwaccrual) </summary>
		public System.String ChhAcccrwwaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcccrwwaccrual : default(System.String);
			}
			// A PropertyChanged handler for ChhAcccrwwaccrual that reads the property gets the
			// value just stored, because the store comes before the notification. When the values
			// were equal, it gets the unchanged value.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAcccrwwaccrual, value))
                    {
                        Entity.ChhAcccrwwaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcccrwwaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccDebtorControl (AccDebtorControl) </summary>
		public System.String ChhAccDebtorControl
		{
			// The column value is read on every call rather than cached, so there is no local
			// field to keep in step with the entity.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccDebtorControl : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccDebtorControl, value))
                    {
                        Entity.ChhAccDebtorControl = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccDebtorControl);
                }
			}
		}


		/// <summary>Sets / gets AccDebtors (AccDebtors) </summary>
		public System.String ChhAccDebtors
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccDebtors : default(System.String);
			}
			// This setter touches only ChhAccDebtors. It neither reads nor writes
			// ChhAccDebtorControl or the AccDebtors navigation property.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccDebtors, value))
                    {
                        Entity.ChhAccDebtors = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccDebtors);
                }
			}
		}


		/// <summary>Sets / gets Disbaccrual (Disbaccrual) </summary>
		public System.String ChhAccdisbaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccdisbaccrual : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // The comparison is against the entity's current column, not a value
                    // remembered from load. Editing "A" to "B" and then back to "A" passes this
                    // check both times and calls AddConditionalIsDirty twice.
                    if (!Object.Equals(Entity.ChhAccdisbaccrual, value))
                    {
                        Entity.ChhAccdisbaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccdisbaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEarlyDiscount (AccEarlyDiscount) </summary>
		public System.String ChhAccEarlyDiscount
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccEarlyDiscount : default(System.String);
			}
			// The summary names AccountMasterEarlyDiscount, the property is ChhAccEarlyDiscount,
			// and the navigation property below is AccountMasterEarlyDiscount rather than an
			// Acc-prefixed name. Each binding must use the declared name of the member it targets.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccEarlyDiscount, value))
                    {
                        Entity.ChhAccEarlyDiscount = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccEarlyDiscount);
                }
			}
		}


		/// <summary>Sets / gets AccEntitySuspense (AccEntitySuspense) </summary>
		public System.String ChhAccEntitySuspense
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccEntitySuspense : default(System.String);
			}
			// Setting null while the column already holds null counts as equal and skips the store
			// step. Only the notification is raised.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccEntitySuspense, value))
                    {
                        Entity.ChhAccEntitySuspense = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccEntitySuspense);
                }
			}
		}


		/// <summary>Sets / gets AccExchDiff (AccExchDiff) </summary>
		public System.String ChhAccExchDiff
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccExchDiff : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Only equality is tested, so the setter cannot tell a real edit from a
                    // formatting one. Any difference in characters reaches the store step.
                    if (!Object.Equals(Entity.ChhAccExchDiff, value))
                    {
                        Entity.ChhAccExchDiff = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccExchDiff);
                }
			}
		}


		/// <summary>Sets / gets AccFreight (AccFreight) </summary>
		public System.String ChhAccFreight
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccFreight : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccFreight, value))
                    {
                        Entity.ChhAccFreight = value;
                        AddConditionalIsDirty();
        
                    }
                   // If a handler of this notification throws, the entity already holds the new
                   // value and AddConditionalIsDirty has already run, since both happen before
                   // this call.
                   RaisePropertyChanged(() => ChhAccFreight);
                }
			}
		}


		/// <summary>Sets / gets AccGroupCrcontrol (AccGroupCrcontrol) </summary>
		public System.String ChhAccGroupCrcontrol
		{
			// ChhAccGroupCrcontrol and ChhAccGroupDrcontrol have separate getters and setters.
			// Assigning one never changes or announces the other in this class.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccGroupCrcontrol : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccGroupCrcontrol, value))
                    {
                        Entity.ChhAccGroupCrcontrol = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccGroupCrcontrol);
                }
			}
		}


		/// <summary>Sets / gets AccGroupDrcontrol (AccGroupDrcontrol) </summary>
		public System.String ChhAccGroupDrcontrol
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccGroupDrcontrol : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // This setter raises only ChhAccGroupDrcontrol. No other property name is
                    // raised from here.
                    if (!Object.Equals(Entity.ChhAccGroupDrcontrol, value))
                    {
                        Entity.ChhAccGroupDrcontrol = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccGroupDrcontrol);
                }
			}
		}


		/// <summary>Sets / gets AccGroupRecharge (AccGroupRecharge) </summary>
		public System.String ChhAccGroupRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccGroupRecharge : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // An equal value never reaches the entity's own setter, so anything the entity
                    // does on assignment is skipped for repeats.
                    if (!Object.Equals(Entity.ChhAccGroupRecharge, value))
                    {
                        Entity.ChhAccGroupRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccGroupRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccInterCmpBnkAcc (AccInterCmpBnkAcc) </summary>
		public System.String ChhAccInterCmpBnkAcc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccInterCmpBnkAcc : default(System.String);
			}
			// Setting a value and then clearing it back to null leaves the column null but calls
			// AddConditionalIsDirty twice. Nothing in this class undoes the earlier call.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccInterCmpBnkAcc, value))
                    {
                        Entity.ChhAccInterCmpBnkAcc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccInterCmpBnkAcc);
                }
			}
		}


		/// <summary>Sets / gets AccInvAccr (AccInvAccr) </summary>
		public System.String ChhAccInvAccr
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccInvAccr : default(System.String);
			}
			// The guard tests Entity on every call. If the wrapped entity is replaced between two
			// assignments, each assignment goes to whichever entity is attached at that moment.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccInvAccr, value))
                    {
                        Entity.ChhAccInvAccr = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccInvAccr);
                }
			}
		}


		/// <summary>Sets / gets Accluboilinventory (Accluboilinventory) </summary>
		public System.String ChhAccluboilinventory
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccluboilinventory : default(System.String);
			}
			// The old value is read once for the comparison and then overwritten. No copy of it is
			// kept, so this class cannot report what the field held before.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccluboilinventory, value))
                    {
                        Entity.ChhAccluboilinventory = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccluboilinventory);
                }
			}
		}


		/// <summary>Sets / gets AccNonApprovedPurch (AccNonApprPurchase) </summary>
		public System.String ChhAccnonApprPurchase
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccnonApprPurchase : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Declared as ChhAccnonApprPurchase, with a lower-case n, while the summary
                    // and the navigation property below use AccNonApprovedPurch. The declared
                    // casing is what the notification announces.
                    if (!Object.Equals(Entity.ChhAccnonApprPurchase, value))
                    {
                        Entity.ChhAccnonApprPurchase = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccnonApprPurchase);
                }
			}
		}


		/// <summary>Sets / gets AccNonApprovedSales (AccNonApprSales) </summary>
		public System.String ChhAccnonApprSales
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccnonApprSales : default(System.String);
			}
			// This field is kept apart from the purchase field above. Setting ChhAccnonApprSales
			// never touches ChhAccnonApprPurchase.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccnonApprSales, value))
                    {
                        Entity.ChhAccnonApprSales = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccnonApprSales);
                }
			}
		}


		/// <summary>Sets / gets AccOrdAccr (AccOrdAccr) </summary>
		public System.String ChhAccOrdAccr
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccOrdAccr : default(System.String);
			}
			// Null is accepted as input and is stored like any other string once it differs from
			// the current column.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccOrdAccr, value))
                    {
                        Entity.ChhAccOrdAccr = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccOrdAccr);
                }
			}
		}


		/// <summary>Sets / gets AccPackaging (AccPackaging) </summary>
		public System.String ChhAccPackaging
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccPackaging : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // Whitespace-only text such as " " differs from both null and "", so moving
                    // between any two of those three values counts as a change.
                    if (!Object.Equals(Entity.ChhAccPackaging, value))
                    {
                        Entity.ChhAccPackaging = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccPackaging);
                }
			}
		}


		/// <summary>Sets / gets Accpaintinventory (Accpaintinventory) </summary>
		public System.String ChhAccpaintinventory
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccpaintinventory : default(System.String);
			}
			// Every call made while an entity is attached ends in a notification. A caller that
			// writes on each keystroke raises one notification per keystroke, even when the text
			// has not changed.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccpaintinventory, value))
                    {
                        Entity.ChhAccpaintinventory = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccpaintinventory);
                }
			}
		}


		/// <summary>Sets / gets AccPfpayables (AccPfpayables) </summary>
		public System.String ChhAccPfpayables
		{
			get 
			{
				// Entity is compared with null before the member access, so the entity's column
				// getter is never reached while Entity is null.
				return (this.Entity != null) ? this.Entity.ChhAccPfpayables : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccPfpayables, value))
                    {
                        Entity.ChhAccPfpayables = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccPfpayables);
                }
			}
		}


		/// <summary>Sets / gets AccRetEarn (AccRetEarn) </summary>
		public System.String ChhAccRetEarn
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccRetEarn : default(System.String);
			}
			// This class has no rollback path. Once stored, the old ChhAccRetEarn value is gone
			// from the wrapper, and undoing the edit means assigning the earlier text again.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccRetEarn, value))
                    {
                        Entity.ChhAccRetEarn = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccRetEarn);
                }
			}
		}


		/// <summary>Sets / gets Accsafetyservice (Accsafetyservice) </summary>
		public System.String ChhAccsafetyservice
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccsafetyservice : default(System.String);
			}
			// AddConditionalIsDirty takes no argument, so it is not told which field changed. Only
			// the notification that follows carries the name ChhAccsafetyservice.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccsafetyservice, value))
                    {
                        Entity.ChhAccsafetyservice = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccsafetyservice);
                }
			}
		}


		/// <summary>Sets / gets Accsafetystores (Accsafetystores) </summary>
		public System.String ChhAccsafetystores
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccsafetystores : default(System.String);
			}
			// This property and ChhAccsafetyservice differ only in their suffix and map to
			// separate columns. A binding aimed at the wrong one writes to the other field without
			// any error.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccsafetystores, value))
                    {
                        Entity.ChhAccsafetystores = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccsafetystores);
                }
			}
		}


		/// <summary>Sets / gets Accsdryaccrual (Accsdryaccrual) </summary>
		public System.String ChhAccsdryaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccsdryaccrual : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    // If the column holds "5100" and "5100" is assigned, the check is false,
                    // nothing is stored and only the notification is raised. Assigning "5101"
                    // stores it and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.ChhAccsdryaccrual, value))
                    {
                        Entity.ChhAccsdryaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccsdryaccrual);
                }
			}
		}


		/// <summary>Sets / gets Acctax1 (Acctax1) </summary>
		public System.String ChhAcctax1
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcctax1 : default(System.String);
			}
			// ChhAcctax1, ChhAcctax2 and ChhAcctax3 have unrelated setters. This class applies no
			// ordering or uniqueness rule among them, so the same text can be placed in all three.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAcctax1, value))
                    {
                        Entity.ChhAcctax1 = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcctax1);
                }
			}
		}


		/// <summary>Sets / gets Acctax2 (Acctax2) </summary>
		public System.String ChhAcctax2
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcctax2 : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAcctax2, value))
                    {
                        Entity.ChhAcctax2 = value;
                        AddConditionalIsDirty();
        
                    }
                   // Only ChhAcctax2 is announced. The neighbouring tax fields are not raised even
                   // though they sit in the same group.
                   RaisePropertyChanged(() => ChhAcctax2);
                }
			}
		}


		/// <summary>Sets / gets Acctax3 (Acctax3) </summary>
		public System.String ChhAcctax3
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAcctax3 : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAcctax3, value))
                    {
                        Entity.ChhAcctax3 = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAcctax3);
                }
			}
		}


		/// <summary>Sets / gets AccVatin (AccVatin) </summary>
		public System.String ChhAccVatin
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccVatin : default(System.String);
			}
			// ChhAccVatin and ChhAccVatout are stored in separate columns through separate
			// setters, and no check here stops both from holding the same text.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccVatin, value))
                    {
                        Entity.ChhAccVatin = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccVatin);
                }
			}
		}


		/// <summary>Sets / gets AccVatout (AccVatout) </summary>
		public System.String ChhAccVatout
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccVatout : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccVatout, value))
                    {
                        Entity.ChhAccVatout = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccVatout);
                }
			}
		}


		/// <summary>Sets / gets Accvesselcash (Accvesselcash) </summary>
		public System.String ChhAccvesselcash
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccvesselcash : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccvesselcash, value))
                    {
                        Entity.ChhAccvesselcash = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccvesselcash);
                }
			}
		}


		/// <summary>Sets / gets AccVesselRecharge (AccVesselRecharge) </summary>
		public System.String ChhAccVesselRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccVesselRecharge : default(System.String);
			}
			// The setter returns nothing and raises no error when an assignment is dropped. A
			// caller can tell whether the value was stored only by reading ChhAccVesselRecharge
			// back.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccVesselRecharge, value))
                    {
                        Entity.ChhAccVesselRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccVesselRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccVoyagesIp (AccVoyagesIp) </summary>
		public System.String ChhAccVoyagesIp
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhAccVoyagesIp : default(System.String);
			}
			// As with the other text columns, a value is replaced as a whole. There is no partial
			// update or append, so the compared value is always the complete new string.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhAccVoyagesIp, value))
                    {
                        Entity.ChhAccVoyagesIp = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhAccVoyagesIp);
                }
			}
		}


		/// <summary>Sets / gets BudgetSuff (BudgetSuff) </summary>
		public System.Nullable<System.Int32> ChhBudgetSuff
		{
			get 
			{
				// A null budget suffix and a missing entity both read as null here, so a caller
				// cannot tell the two apart from this value.
				return (this.Entity != null) ? this.Entity.ChhBudgetSuff : default(System.Nullable<System.Int32>);
			}
			set 
			{
                if (Entity != null)
                {
                    // The nullable value is boxed for Object.Equals. Null against null counts as
                    // equal, and null against any number counts as a change.
                    if (!Object.Equals(Entity.ChhBudgetSuff, value))
                    {
                        // int? accepts any Int32 value, including negative values and zero. This
                        // setter applies no range rule, so -1 or 0 is stored like any other
                        // number.
                        Entity.ChhBudgetSuff = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhBudgetSuff);
                }
			}
		}


		/// <summary>Sets / gets BudgetSuffixE (BudgetSuffixE) </summary>
		public System.String ChhBudgetSuffixE
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhBudgetSuffixE : default(System.String);
			}
			// The text suffixes ChhBudgetSuffixE, ChhBudgetSuffixL and ChhBudgetSuffixS are
			// separate from the numeric ChhBudgetSuff. Setting one neither changes nor announces
			// the others.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhBudgetSuffixE, value))
                    {
                        Entity.ChhBudgetSuffixE = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhBudgetSuffixE);
                }
			}
		}


		/// <summary>Sets / gets BudgetSuffixL (BudgetSuffixL) </summary>
		public System.String ChhBudgetSuffixL
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhBudgetSuffixL : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhBudgetSuffixL, value))
                    {
                        Entity.ChhBudgetSuffixL = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhBudgetSuffixL);
                }
			}
		}


		/// <summary>Sets / gets BudgetSuffixS (BudgetSuffixS) </summary>
		public System.String ChhBudgetSuffixS
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhBudgetSuffixS : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhBudgetSuffixS, value))
                    {
                        Entity.ChhBudgetSuffixS = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhBudgetSuffixS);
                }
			}
		}


		/// <summary>Sets / gets Charttype (Charttype) </summary>
		public System.String ChhCharttype
		{
			// The chart type text is passed through unchanged. This class maps or checks no set of
			// allowed values, so any string the entity holds is returned.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhCharttype : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhCharttype, value))
                    {
                        Entity.ChhCharttype = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhCharttype);
                }
			}
		}


		/// <summary>Sets / gets CoyGroup (CoyGroup) </summary>
		public System.String ChhCoyGroup
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhCoyGroup : default(System.String);
			}
			// ChhCoyGroup and ChhCoyType below are independent columns. Changing one leaves the
			// other untouched and unannounced.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhCoyGroup, value))
                    {
                        Entity.ChhCoyGroup = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhCoyGroup);
                }
			}
		}


		/// <summary>Sets / gets CoyType (CoyType) </summary>
		public System.String ChhCoyType
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhCoyType : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhCoyType, value))
                    {
                        Entity.ChhCoyType = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhCoyType);
                }
			}
		}


		/// <summary>Sets / gets Deleted (Deleted) </summary>
		public System.Nullable<System.Boolean> ChhDeleted
		{
			get 
			{
				// This reads as null both when no entity is attached and when the stored flag is
				// unset. It reads as false only when the stored value is explicitly false.
				return (this.Entity != null) ? this.Entity.ChhDeleted : default(System.Nullable<System.Boolean>);
			}
			set 
			{
                if (Entity != null)
                {
                    // Changing between null and false counts as a change and marks the record
                    // dirty, even though both can look the same on screen.
                    if (!Object.Equals(Entity.ChhDeleted, value))
                    {
                        // Setting ChhDeleted only changes this column. This setter does not detach
                        // the entity, clear other fields or raise any other property.
                        Entity.ChhDeleted = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhDeleted);
                }
			}
		}


		/// <summary>Sets / gets Desc (Desc) </summary>
		public System.String ChhDesc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhDesc : default(System.String);
			}
			// Description text of any length is compared in full on each assignment before
			// anything is stored.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhDesc, value))
                    {
                        Entity.ChhDesc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhDesc);
                }
			}
		}


		/// <summary>Sets / gets Id (Id) </summary>
		public System.String ChhId
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhId : default(System.String);
			}
			// ChhId takes the same path as every other text column. No format or uniqueness check
			// is applied here, and changing it calls AddConditionalIsDirty like any other edit.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhId);
                }
			}
		}


		/// <summary>Sets / gets PurchasePriceVariance (AccPurchasePriceVariance) </summary>
		public System.String ChhPurchasePriceVariance
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhPurchasePriceVariance : default(System.String);
			}
			// Named ChhPurchasePriceVariance, without the Acc part its neighbours carry, while its
			// navigation counterpart below is AccPurchasePriceVariance. Bindings need the exact
			// declared name.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhPurchasePriceVariance, value))
                    {
                        Entity.ChhPurchasePriceVariance = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhPurchasePriceVariance);
                }
			}
		}


		/// <summary>Sets / gets RebuildRequired (RebuildRequired) </summary>
		public System.Boolean ChhRebuildRequired
		{
			get 
			{
				// Without an entity this reads as false, the same as a stored false.
				return (this.Entity != null) ? this.Entity.ChhRebuildRequired : default(System.Boolean);
			}
			// No other setter in this class writes ChhRebuildRequired, so changing an account
			// column here leaves this flag as it was.
			set 
			{
                if (Entity != null)
                {
                    // Bool values are boxed for the comparison, and equal boxed bools compare as
                    // equal, so re-setting the same flag does not dirty the record.
                    if (!Object.Equals(Entity.ChhRebuildRequired, value))
                    {
                        Entity.ChhRebuildRequired = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhRebuildRequired);
                }
			}
		}


		/// <summary>Sets / gets Renumber (Renumber) </summary>
		public System.Byte ChhRenumber
		{
			get 
			{
				// Without an entity this reads as zero, which matches a stored zero.
				return (this.Entity != null) ? this.Entity.ChhRenumber : default(System.Byte);
			}
			// A byte holds 0 to 255, so a caller with an int must cast. In an unchecked context
			// 256 becomes 0 before it reaches this setter, and it then compares equal to a stored
			// 0.
			set 
			{
                if (Entity != null)
                {
                    // The byte is boxed, and Object.Equals compares the numeric values, so only a
                    // different number marks the record dirty.
                    if (!Object.Equals(Entity.ChhRenumber, value))
                    {
                        Entity.ChhRenumber = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhRenumber);
                }
			}
		}


		/// <summary>Sets / gets SuffixEDesc (SuffixEDesc) </summary>
		public System.String ChhSuffixEDesc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhSuffixEDesc : default(System.String);
			}
			// ChhSuffixEDesc, ChhSuffixLDesc and ChhSuffixSDesc are not tied to the suffix fields
			// in this class. Changing a suffix leaves its description as it was.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhSuffixEDesc, value))
                    {
                        Entity.ChhSuffixEDesc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhSuffixEDesc);
                }
			}
		}


		/// <summary>Sets / gets SuffixLDesc (SuffixLDesc) </summary>
		public System.String ChhSuffixLDesc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhSuffixLDesc : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhSuffixLDesc, value))
                    {
                        Entity.ChhSuffixLDesc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhSuffixLDesc);
                }
			}
		}


		/// <summary>Sets / gets SuffixSDesc (SuffixSDesc) </summary>
		public System.String ChhSuffixSDesc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhSuffixSDesc : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhSuffixSDesc, value))
                    {
                        Entity.ChhSuffixSDesc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhSuffixSDesc);
                }
			}
		}


		/// <summary>Sets / gets UnrealizedGainLoss (AccUnrealizedGainLoss) </summary>
		public System.String ChhUnrealizedGainLoss
		{
			// Named ChhUnrealizedGainLoss, with no Acc part, while its summary and the navigation
			// property below use AccUnrealizedGainLoss.
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhUnrealizedGainLoss : default(System.String);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhUnrealizedGainLoss, value))
                    {
                        Entity.ChhUnrealizedGainLoss = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhUnrealizedGainLoss);
                }
			}
		}


		/// <summary>Sets / gets UpdatedBy (UpdatedBy) </summary>
		public System.String ChhUpdatedBy
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.ChhUpdatedBy : default(System.String);
			}
			// No other setter here writes ChhUpdatedBy or ChhUpdatedOn. An edit through this
			// wrapper leaves both as they were unless a caller sets them.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChhUpdatedBy, value))
                    {
                        Entity.ChhUpdatedBy = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhUpdatedBy);
                }
			}
		}


		/// <summary>Sets / gets UpdatedOn (UpdatedOn) </summary>
		public System.DateTime ChhUpdatedOn
		{
			get 
			{
				// Without an entity this returns DateTime's default value rather than null,
				// because the property type is not nullable.
				return (this.Entity != null) ? this.Entity.ChhUpdatedOn : default(System.DateTime);
			}
			// A difference of a single tick, such as 10:00:00.0000000 against 10:00:00.0000001,
			// counts as a change and calls AddConditionalIsDirty.
			set 
			{
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. Two values with the same ticks but a
                    // different Kind count as equal and do not dirty the record.
                    if (!Object.Equals(Entity.ChhUpdatedOn, value))
                    {
                        Entity.ChhUpdatedOn = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => ChhUpdatedOn);
                }
			}
		}


		/// <summary>Sets / gets Rowguid (rowguid) </summary>
		public System.Guid Rowguid
		{
			get 
			{
				// Without an entity this returns the default Guid, because the type is a
				// non-nullable struct.
				return (this.Entity != null) ? this.Entity.Rowguid : default(System.Guid);
			}
			// Rowguid is handled like a data column. Any differing Guid is stored and calls
			// AddConditionalIsDirty, with no extra rule for any particular value.
			set 
			{
                if (Entity != null)
                {
                    // Guids compare by value here, so assigning an identical Guid is a no-op apart
                    // from the notification.
                    if (!Object.Equals(Entity.Rowguid, value))
                    {
                        Entity.Rowguid = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Rowguid);
                }
			}
		}
        #endregion
        #region ChartHeaderEntityViewModel feature set for Entity Associated Sub-Types

		/// <summary>Sets / gets AccountMasterEntity AccAccruedCharges</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccAccruedCharges
		{
			get 
			{
				// This related account object is returned as held by the entity. Without an entity
				// it returns null.
				return (this.Entity != null) ? this.Entity.AccAccruedCharges : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // The comparison uses the related object's Equals. Whether two separately
                    // loaded instances of the same account count as equal depends on that type's
                    // own equality.
                    if (!Object.Equals(Entity.AccAccruedCharges, value))
                    {
                        // Only the navigation reference on the entity is assigned here. No other
                        // property of this view-model is notified, so a screen bound to a matching
                        // code field is not told about this change by this setter.
                        Entity.AccAccruedCharges = value;
                        AddConditionalIsDirty();
        
                    }
                   // The notification names only this property, even when the assignment changes
                   // related data on the entity.
                   RaisePropertyChanged(() => AccAccruedCharges);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccAccruedVoyExp</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccAccruedVoyExp
		{
			// The getter hands back the entity's own related object. Changing a field on that
			// object edits it directly, without going through this setter, AddConditionalIsDirty
			// or this class's notification.
			get 
			{
				return (this.Entity != null) ? this.Entity.AccAccruedVoyExp : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccAccruedVoyExp, value))
                    {
                        Entity.AccAccruedVoyExp = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccAccruedVoyExp);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccAccruedWages</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccAccruedWages
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccAccruedWages : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // Assigning null while a related object is set counts as a change. Assigning
                    // null again after that is equal and only raises the notification.
                    if (!Object.Equals(Entity.AccAccruedWages, value))
                    {
                        Entity.AccAccruedWages = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccAccruedWages);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccAgentAccruals</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccAgentAccruals
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccAgentAccruals : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The assigned AccountMasterEntity is not checked against any group or type here. Any
			// instance, or null, is accepted.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccAgentAccruals, value))
                    {
                        Entity.AccAgentAccruals = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccAgentAccruals);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccAgents</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccAgents
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccAgents : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Assigning AccAgents does not raise ChhAccAgents, and assigning ChhAccAgents does not
			// raise AccAgents. A screen showing both is refreshed by this class only for the
			// member that was assigned.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccAgents, value))
                    {
                        Entity.AccAgents = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccAgents);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accagentssuspense</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accagentssuspense
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accagentssuspense : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Declared with a double s as Accagentssuspense, while the column property above is
			// ChhAccagentsuspense. The notification uses this declared name.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accagentssuspense, value))
                    {
                        Entity.Accagentssuspense = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accagentssuspense);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccBunkerInvent</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccBunkerInvent
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccBunkerInvent : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // The AddConditionalIsDirty call sits inside the inequality branch. Picking
                    // the currently assigned account again therefore leaves it uncalled, provided
                    // the two compare equal.
                    if (!Object.Equals(Entity.AccBunkerInvent, value))
                    {
                        Entity.AccBunkerInvent = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccBunkerInvent);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccBunkerUsage</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccBunkerUsage
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccBunkerUsage : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// With no entity attached, the chosen account is discarded and no notification
			// follows. Reading the property back then returns null.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccBunkerUsage, value))
                    {
                        Entity.AccBunkerUsage = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccBunkerUsage);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acccashaccrual</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acccashaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acccashaccrual : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // The static Object.Equals tests for null on both sides first. An account
                    // assigned onto an empty reference reaches the store step without any Equals
                    // being called on the new object.
                    if (!Object.Equals(Entity.Acccashaccrual, value))
                    {
                        Entity.Acccashaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acccashaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccCharges</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccCharges
		{
			// Returns null both for a wrapper with no entity and for an entity whose AccCharges
			// reference is empty.
			get 
			{
				return (this.Entity != null) ? this.Entity.AccCharges : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccCharges, value))
                    {
                        Entity.AccCharges = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccCharges);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccClearCob</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccClearCob
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccClearCob : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccClearCob, value))
                    {
                        Entity.AccClearCob = value;
                        AddConditionalIsDirty();
        
                    }
                   // The notification comes after AddConditionalIsDirty, so a handler sees
                   // whatever that call has already done.
                   RaisePropertyChanged(() => AccClearCob);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccClientRecharge</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccClientRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccClientRecharge : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Swapping from account A to B and then back to A calls AddConditionalIsDirty on both
			// swaps, because each step compares only with the current reference.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccClientRecharge, value))
                    {
                        Entity.AccClientRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccClientRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccCreditors</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccCreditors
		{
			// This class makes no fetch of its own for the related account. The getter returns
			// whatever the entity currently holds.
			get 
			{
				return (this.Entity != null) ? this.Entity.AccCreditors : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccCreditors, value))
                    {
                        Entity.AccCreditors = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccCreditors);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acccrwintermediary</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acccrwintermediary
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acccrwintermediary : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Acccrwintermediary and the column property ChhAcccrwintermediary are separate
			// members with separate notifications, even though their names match after the prefix.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Acccrwintermediary, value))
                    {
                        Entity.Acccrwintermediary = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acccrwintermediary);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acccrwtaccrual</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acccrwtaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acccrwtaccrual : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // When the current account's Equals reports equal for a new instance, that
                    // instance is not assigned, so the entity keeps its older object reference.
                    if (!Object.Equals(Entity.Acccrwtaccrual, value))
                    {
                        Entity.Acccrwtaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acccrwtaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acccrwwaccrual</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acccrwwaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acccrwwaccrual : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Assigning null clears only this header's reference. This class makes no call on the
			// account that was held before.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Acccrwwaccrual, value))
                    {
                        Entity.Acccrwwaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acccrwwaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccDebtorControl</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccDebtorControl
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccDebtorControl : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// AccDebtorControl and AccDebtors are set independently. Nothing in this class checks
			// that they point at different accounts.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccDebtorControl, value))
                    {
                        Entity.AccDebtorControl = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccDebtorControl);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccDebtors</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccDebtors
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccDebtors : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccDebtors, value))
                    {
                        Entity.AccDebtors = value;
                        AddConditionalIsDirty();
        
                    }
                   // The expression names AccDebtors, not ChhAccDebtors, so listeners for the
                   // column property are not called by this setter.
                   RaisePropertyChanged(() => AccDebtors);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accdisbaccrual</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accdisbaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accdisbaccrual : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Passing the account already held, as the same reference, ends the comparison at
			// once: Object.Equals reports identical references as equal before any override is
			// consulted.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accdisbaccrual, value))
                    {
                        Entity.Accdisbaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accdisbaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccountMasterEarlyDiscount</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccountMasterEarlyDiscount
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccountMasterEarlyDiscount : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The navigation property is named AccountMasterEarlyDiscount, while its column
			// counterpart above is ChhAccEarlyDiscount. Bindings need each declared name as
			// written.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountMasterEarlyDiscount, value))
                    {
                        Entity.AccountMasterEarlyDiscount = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccountMasterEarlyDiscount);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccEntitySuspense</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccEntitySuspense
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccEntitySuspense : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// If the entity's own setter for AccEntitySuspense throws, AddConditionalIsDirty and
			// RaisePropertyChanged are skipped, because both come after the assignment in this
			// block.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccEntitySuspense, value))
                    {
                        Entity.AccEntitySuspense = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccEntitySuspense);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccExchDiff</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccExchDiff
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccExchDiff : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The getter returns an AccountMasterEntity or null, never a placeholder object. A
			// caller reading a field of the result must handle null.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccExchDiff, value))
                    {
                        Entity.AccExchDiff = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccExchDiff);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccFreight</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccFreight
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccFreight : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccFreight, value))
                    {
                        // The new account is stored before AddConditionalIsDirty runs, so that
                        // call sees the entity already pointing at it.
                        Entity.AccFreight = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccFreight);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccGroupCrcontrol</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccGroupCrcontrol
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccGroupCrcontrol : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// AccGroupCrcontrol and AccGroupDrcontrol may be given the same AccountMasterEntity.
			// Nothing here stops one account from filling both.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccGroupCrcontrol, value))
                    {
                        Entity.AccGroupCrcontrol = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccGroupCrcontrol);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccGroupDrcontrol</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccGroupDrcontrol
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccGroupDrcontrol : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Clearing AccGroupDrcontrol to null does not clear or announce ChhAccGroupDrcontrol.
			// Any link between the two is left to the entity.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccGroupDrcontrol, value))
                    {
                        Entity.AccGroupDrcontrol = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccGroupDrcontrol);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccGroupRecharge</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccGroupRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccGroupRecharge : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The new account reaches the entity only when an entity is attached and the accounts
			// differ. With no entity it is dropped, and when the accounts compare equal the held
			// reference is kept.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccGroupRecharge, value))
                    {
                        Entity.AccGroupRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccGroupRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccInterCmpBnkAcc</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccInterCmpBnkAcc
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccInterCmpBnkAcc : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// With current account X and new account Y where X.Equals(Y) is false, the steps are:
			// store Y, call AddConditionalIsDirty, then raise AccInterCmpBnkAcc.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccInterCmpBnkAcc, value))
                    {
                        Entity.AccInterCmpBnkAcc = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccInterCmpBnkAcc);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccInvAccr</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccInvAccr
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccInvAccr : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The getter and setter both go through Entity each time. If Entity is replaced, this
			// property reports the new entity's account at once, though no notification for it is
			// raised here.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccInvAccr, value))
                    {
                        Entity.AccInvAccr = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccInvAccr);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accluboilinventory</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accluboilinventory
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accluboilinventory : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Either Accluboilinventory or ChhAccluboilinventory can be set first. Each is
			// compared only with its own current value.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accluboilinventory, value))
                    {
                        Entity.Accluboilinventory = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accluboilinventory);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccNonApprovedPurch</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccNonApprovedPurch
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccNonApprovedPurch : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Named AccNonApprovedPurch, while its column counterpart above is
			// ChhAccnonApprPurchase, so the two names differ in more than their prefix.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccNonApprovedPurch, value))
                    {
                        Entity.AccNonApprovedPurch = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccNonApprovedPurch);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccNonApprovedSales</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccNonApprovedSales
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccNonApprovedSales : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Compared only against the current AccNonApprovedSales and never against
			// AccNonApprovedPurch, so one account can serve both.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccNonApprovedSales, value))
                    {
                        Entity.AccNonApprovedSales = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccNonApprovedSales);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccOrdAccr</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccOrdAccr
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccOrdAccr : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// AccOrdAccr and AccInvAccr are separate references. Assigning an account here neither
			// copies it to AccInvAccr nor checks it against that one.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccOrdAccr, value))
                    {
                        Entity.AccOrdAccr = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccOrdAccr);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccPackaging</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccPackaging
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccPackaging : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Reading AccPackaging never calls AddConditionalIsDirty or raises a notification.
			// Only assignments do.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccPackaging, value))
                    {
                        Entity.AccPackaging = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccPackaging);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accpaintinventory</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accpaintinventory
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accpaintinventory : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// If AddConditionalIsDirty throws, the new account is already on the entity, but no
			// notification for Accpaintinventory is raised.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accpaintinventory, value))
                    {
                        Entity.Accpaintinventory = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accpaintinventory);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccPfpayables</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccPfpayables
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccPfpayables : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The notification is raised synchronously before the setter returns, so its handlers
			// run inside the caller's assignment.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccPfpayables, value))
                    {
                        Entity.AccPfpayables = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccPfpayables);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccPurchasePriceVariance</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccPurchasePriceVariance
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccPurchasePriceVariance : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Named AccPurchasePriceVariance, while the column property above drops the Acc part
			// and is ChhPurchasePriceVariance.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccPurchasePriceVariance, value))
                    {
                        Entity.AccPurchasePriceVariance = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccPurchasePriceVariance);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccRetEarn</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccRetEarn
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccRetEarn : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// For two non-null accounts, Object.Equals calls Equals on the current account with
			// the new one as its argument, so the current object's override decides the outcome.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccRetEarn, value))
                    {
                        Entity.AccRetEarn = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccRetEarn);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accsafetyservice</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accsafetyservice
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accsafetyservice : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Because the declared type is AccountMasterEntity, an instance of a type derived from
			// it is accepted as well.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accsafetyservice, value))
                    {
                        Entity.Accsafetyservice = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accsafetyservice);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accsafetystores</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accsafetystores
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accsafetystores : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Only Accsafetystores is announced here. Accsafetyservice, with its near-identical
			// name, is neither read nor written.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accsafetystores, value))
                    {
                        Entity.Accsafetystores = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accsafetystores);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accsdryaccrual</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accsdryaccrual
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Accsdryaccrual : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// With the reference currently null, assigning account P stores it and calls
			// AddConditionalIsDirty. Assigning P again finds the same reference, skips both steps
			// and only raises the notification.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accsdryaccrual, value))
                    {
                        Entity.Accsdryaccrual = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accsdryaccrual);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acctax1</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acctax1
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acctax1 : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// The same AccountMasterEntity instance may be assigned to Acctax1, Acctax2 and
			// Acctax3, because each setter compares only against its own current reference.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Acctax1, value))
                    {
                        Entity.Acctax1 = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acctax1);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acctax2</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acctax2
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acctax2 : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Acctax2, value))
                    {
                        Entity.Acctax2 = value;
                        AddConditionalIsDirty();
        
                    }
                   // Only Acctax2 is announced, so bindings on Acctax1 and Acctax3 are not told
                   // about this assignment.
                   RaisePropertyChanged(() => Acctax2);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Acctax3</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Acctax3
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.Acctax3 : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Acctax3, value))
                    {
                        Entity.Acctax3 = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Acctax3);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccUnrealizedGainLoss</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccUnrealizedGainLoss
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccUnrealizedGainLoss : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccUnrealizedGainLoss, value))
                    {
                        Entity.AccUnrealizedGainLoss = value;
                        AddConditionalIsDirty();
        
                    }
                   // The expression names AccUnrealizedGainLoss only. The column property
                   // ChhUnrealizedGainLoss is not raised by this assignment.
                   RaisePropertyChanged(() => AccUnrealizedGainLoss);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccVatin</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccVatin
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccVatin : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccVatin, value))
                    {
                        Entity.AccVatin = value;
                        AddConditionalIsDirty();
        
                    }
                   // The notification names AccVatin only, so a view showing ChhAccVatin beside it
                   // is not refreshed by this class when the account changes.
                   RaisePropertyChanged(() => AccVatin);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccVatout</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccVatout
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccVatout : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    // Null onto null and a reference onto itself are decided without calling any
                    // Equals override. Only two distinct non-null objects reach
                    // AccountMasterEntity's Equals.
                    if (!Object.Equals(Entity.AccVatout, value))
                    {
                        Entity.AccVatout = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccVatout);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity Accvesselcash</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity Accvesselcash
		{
			get 
			{
				// Two reads of this property return the same reference as long as the entity keeps
				// the same object, so comparing them by reference gives true.
				return (this.Entity != null) ? this.Entity.Accvesselcash : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Accvesselcash, value))
                    {
                        Entity.Accvesselcash = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => Accvesselcash);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccVesselRecharge</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccVesselRecharge
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccVesselRecharge : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Like the column setters, this one returns nothing and throws nothing while no entity
			// is attached. A lost assignment shows only as null on the next read.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccVesselRecharge, value))
                    {
                        Entity.AccVesselRecharge = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccVesselRecharge);
                }
			}
		}


		/// <summary>Sets / gets AccountMasterEntity AccVoyagesIp</summary>
		public EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity AccVoyagesIp
		{
			get 
			{
				return (this.Entity != null) ? this.Entity.AccVoyagesIp : default(EvraTo.DataServices.ShipSure.DAL.EntityClasses.AccountMasterEntity);
			}
			// Assigning AccVoyagesIp and reading ChhAccVoyagesIp go through two unrelated members
			// here. Whether the column follows the new account is up to the entity, not this
			// wrapper.
			set 
			{
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccVoyagesIp, value))
                    {
                        Entity.AccVoyagesIp = value;
                        AddConditionalIsDirty();
        
                    }
                   RaisePropertyChanged(() => AccVoyagesIp);
                }
			}
		}
        #endregion
        #region ChartHeaderEntityViewModel feature set for Entity Process and Change Bypass Handling
        /// <summary>
        /// Gets / sets if the entity should ignore processing hooks (auditing, history tracking etc) when saving it or deleting it.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get
            {
                // Without an entity this reports false, meaning auditing is treated as not
                // bypassed.
                return Entity != null ? Entity.ByPassAutoAuditing : false;
            }
            set
            {
                // The flag cannot be set before an entity is attached. An assignment made earlier
                // is silently dropped.
                if (Entity != null)
                {
                    // A repeated assignment of the same flag value neither marks the record dirty
                    // nor reaches the entity.
                    if (!Object.Equals(Entity.ByPassAutoAuditing, value))
                    {
                        // The flag is stored on the entity, not on this wrapper, so reading
                        // ByPassAutoAuditing back reports the entity's own value.
                        Entity.ByPassAutoAuditing = value;
                        // Toggling the bypass flag counts as an edit, so the record becomes dirty
                        // even when no data field changed.
                        AddConditionalIsDirty();
                    }
                    // As with the data fields, the notification fires whenever an entity exists,
                    // whether or not the value changed.
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }
        #endregion
        
    }
}

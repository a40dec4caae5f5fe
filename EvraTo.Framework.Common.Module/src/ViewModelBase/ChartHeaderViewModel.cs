/*
 * Presents one chart header record to data-bound screens as a flat set of properties that read and
 * write through the Entity held by the base wrapper. Every setter runs the same steps in a fixed
 * order. It skips everything when there is no Entity, compares the incoming value with the stored
 * one using object.Equals, and writes and calls AddConditionalIsDirty only when they differ. It
 * then raises a change event for that one property. The typed account mappings and the
 * Chh-prefixed fields are separate members of Entity, and no setter writes or announces its
 * partner. Two wrappers compare equal when their ChhId strings match.
 */
using System;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using EvraTo.Contracts;
using System.Security.Policy;
using EvraTo.Framework.Common.Interface;
using EvraTo.Contracts.DtoClasses.ChartHeaderTypes;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each property passes through to the wrapped Entity. While Entity is null, getters return
    /// null, false, zero or the default DateTime, and setters drop the value without marking dirty
    /// or raising any notification.
    /// </summary>
    public class ChartHeaderViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.ChartHeader>
    {


        /// <summary>
        /// The mapping is a reference type, because the getter can return null. object.Equals in
        /// the setter first checks reference identity and otherwise defers to this type's own
        /// Equals. If that type keeps default reference equality, assigning a separately loaded
        /// copy of the same account counts as a change and marks the record dirty.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccAccruedCharges AccAccruedCharges
        {
            // Returns null in two different cases: there is no Entity, or the mapping is unset. A
            // caller that must tell these apart has to test Entity directly.
            get { return Entity != null ? Entity.AccAccruedCharges : null; }
            // When Entity is null the whole body is skipped and no event goes out. A bound
            // selector therefore keeps showing the user's pick while this property still reads
            // null. The pick is not kept anywhere for a later Entity.
            set { 
            
                    // This guard also protects the read inside the comparison. Without it,
                    // Entity.AccAccruedCharges would throw a NullReferenceException on the first
                    // edit made before a record is loaded.
                    if(Entity != null)
                    {
                          // object.Equals treats two nulls as equal and never calls an instance
                          // method on a null, so clearing a mapping that is already null does not
                          // mark the record dirty.
                          if (!object.Equals(Entity.AccAccruedCharges, value))
                          {
                              // Setting this typed mapping leaves the string ChhAccAccruedCharges
                              // untouched and raises no notification for it; the two are kept in
                              // step only by whoever sets both.
                              Entity.AccAccruedCharges = value;
                              // The value is assigned before the record is marked dirty and before
                              // the screen is notified, so anything reacting to either step
                              // already sees the new value on Entity.
                              this.AddConditionalIsDirty();
                          }
                          // The change notification is raised even when the value did not change;
                          // only the dirty flag depends on the comparison. A bound control that
                          // pushes back an equal value is still told to re-read it.
                          this.RaisePropertyChanged(() => this.AccAccruedCharges);
                    }
            }
        }        
        /// <summary>
        /// Same pattern as AccAccruedCharges: the mapping object is compared with object.Equals,
        /// and notification is raised whether or not it changed.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccAccruedVoyExp AccAccruedVoyExp
        {
            // Pairs with ChhAccAccruedVoyExp further down. A screen showing both must set both,
            // because this getter never reads the string and the string getter never reads this
            // object.
            get { return Entity != null ? Entity.AccAccruedVoyExp : null; }
            // Worked case: stored mapping M1, incoming M2 where M1.Equals(M2) is false. M2 is
            // stored, the dirty mark is requested, and then one event is raised. Setting M2 a
            // second time finds the two equal and skips the write and the dirty request.
            set { 
            
                    if(Entity != null)
                    {
                          // object.Equals returns true at once for the same reference and false
                          // when exactly one side is null. Only in the remaining case does it call
                          // the stored object's Equals with the incoming one.
                          if (!object.Equals(Entity.AccAccruedVoyExp, value))
                          {
                              Entity.AccAccruedVoyExp = value;
                              // Nothing in this class clears the dirty mark. Setting M2 and then
                              // M1 again requests it twice, because each call is compared with the
                              // value stored just before it, not with the value the record was
                              // loaded with.
                              this.AddConditionalIsDirty();
                          }
                          // One event per call, raised after the branch. A handler that reacts by
                          // reading the getter sees the value now on Entity, whichever branch ran.
                          this.RaisePropertyChanged(() => this.AccAccruedVoyExp);
                    }
            }
        }        
        /// <summary>
        /// Mapping for accrued wages, independent of ChhAccAccruedWages. Its setter announces only
        /// this name, so a view bound to the string partner is not refreshed when this changes.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccAccruedWages AccAccruedWages
        {
            // The getter reads Entity on every call and this class keeps no cached value. It
            // therefore reflects a change made directly on Entity the next time it is read, though
            // no event announces that change.
            get { return Entity != null ? Entity.AccAccruedWages : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccAccruedWages, value))
                          {
                              // Clearing a set mapping is a real change. object.Equals(stored,
                              // null) returns false for a non-null stored object, so null is
                              // written here and the record is marked dirty.
                              Entity.AccAccruedWages = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccAccruedWages);
                    }
            }
        }        
        /// <summary>
        /// Agent accruals mapping, paired by name with ChhAccAgentAccruals. The two are never
        /// compared with each other in this class, so they can disagree after an edit to only one
        /// of them.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccAgentAccruals AccAgentAccruals
        {
            get { return Entity != null ? Entity.AccAgentAccruals : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccAgentAccruals, value))
                          {
                              Entity.AccAgentAccruals = value;
                              // Reached at most once per setter call. Ten different assignments in
                              // a row make ten requests, and what each request does is decided in
                              // the base wrapper, not here.
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccAgentAccruals);
                    }
            }
        }        
        /// <summary>
        /// Agents mapping, with string partner ChhAccAgents. The comparison uses the value
        /// currently on Entity, so an earlier edit in the same session is the baseline, not the
        /// value the record was loaded with.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccAgents AccAgents
        {
            get { return Entity != null ? Entity.AccAgents : null; }
            set { 
            
                    if(Entity != null)
                    {
                          // Comparing before writing keeps unchanged values away from Entity.
                          // Entity's own property setter runs here only when the value really
                          // changed.
                          if (!object.Equals(Entity.AccAgents, value))
                          {
                              Entity.AccAgents = value;
                              this.AddConditionalIsDirty();
                          }
                          // The lambda refers to this property directly. The event name therefore
                          // follows a compile-time rename of the property instead of depending on
                          // a hand-typed string.
                          this.RaisePropertyChanged(() => this.AccAgents);
                    }
            }
        }        
        /// <summary>
        /// The lower-case spelling matches the member on Entity and the nameof-style notification
        /// below; renaming only one of them breaks the binding.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accagentssuspense Accagentssuspense
        {
            // A caller that edits fields on the returned mapping object bypasses this setter
            // entirely. No dirty mark is requested and no event is raised for that edit.
            get { return Entity != null ? Entity.Accagentssuspense : null; }
            set { 
            
                    if(Entity != null)
                    {
                          // If the mapping type's Equals throws, the exception leaves the setter
                          // before the write. Entity keeps its old value and no event is raised.
                          if (!object.Equals(Entity.Accagentssuspense, value))
                          {
                              Entity.Accagentssuspense = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accagentssuspense);
                    }
            }
        }        
        /// <summary>
        /// Bunker inventory mapping, partner ChhAccBunkerInvent. Both are read through Entity on
        /// every call, so replacing Entity changes what both getters return at once.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccBunkerInvent AccBunkerInvent
        {
            get { return Entity != null ? Entity.AccBunkerInvent : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccBunkerInvent, value))
                          {
                              // The write goes to whichever object Entity refers to at this
                              // moment. This class keeps no copy of the previous value that could
                              // be restored later.
                              Entity.AccBunkerInvent = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccBunkerInvent);
                    }
            }
        }        
        /// <summary>
        /// Bunker usage mapping, partner ChhAccBunkerUsage. Passing the same reference that is
        /// already stored ends the comparison at the identity check, and no dirty mark is
        /// requested.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccBunkerUsage AccBunkerUsage
        {
            get { return Entity != null ? Entity.AccBunkerUsage : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccBunkerUsage, value))
                          {
                              Entity.AccBunkerUsage = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccBunkerUsage);
                    }
            }
        }        
        /// <summary>
        /// Cash accrual mapping, partner ChhAcccashaccrual. Trace with no Entity: the getter yields
        /// null, the setter returns at the guard, and AddConditionalIsDirty is never reached.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acccashaccrual Acccashaccrual
        {
            get { return Entity != null ? Entity.Acccashaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acccashaccrual, value))
                          {
                              Entity.Acccashaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acccashaccrual);
                    }
            }
        }        
        /// <summary>
        /// Charges mapping, partner ChhAccCharges. Trace: stored null, incoming C.
        /// object.Equals(null, C) is false, so C is stored and the dirty mark requested. No method
        /// is called on the null side.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccCharges AccCharges
        {
            get { return Entity != null ? Entity.AccCharges : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccCharges, value))
                          {
                              // Written only inside the inequality branch. This is the only line
                              // in the class that changes the charges mapping on Entity.
                              Entity.AccCharges = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccCharges);
                    }
            }
        }        
        /// <summary>
        /// Mapping whose string partner is ChhAccClearCob. A selector that writes the stored object
        /// back into this setter when it loses focus finds it equal and leaves the dirty state
        /// alone.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccClearCob AccClearCob
        {
            get { return Entity != null ? Entity.AccClearCob : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccClearCob, value))
                          {
                              Entity.AccClearCob = value;
                              // The dirty request sits only inside the inequality branch. Moving
                              // it outside would mark the record changed on every round trip from
                              // a bound control.
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccClearCob);
                    }
            }
        }        
        /// <summary>
        /// Client recharge mapping, partner ChhAccClientRecharge. The setter does not check the
        /// mapping for completeness or validity, and any object or null is stored as given.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccClientRecharge AccClientRecharge
        {
            get { return Entity != null ? Entity.AccClientRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccClientRecharge, value))
                          {
                              Entity.AccClientRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccClientRecharge);
                    }
            }
        }        
        /// <summary>
        /// Creditors mapping, partner ChhAccCreditors. Its setter touches only this one Entity
        /// member, so AccGroupCrcontrol and the other control mappings keep their values.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccCreditors AccCreditors
        {
            get { return Entity != null ? Entity.AccCreditors : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccCreditors, value))
                          {
                              Entity.AccCreditors = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccCreditors);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAcccrwintermediary. Sequence trace: set X (stored, dirty
        /// requested), set X again (equal, event only), set null (stored, dirty requested).
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acccrwintermediary Acccrwintermediary
        {
            get { return Entity != null ? Entity.Acccrwintermediary : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acccrwintermediary, value))
                          {
                              Entity.Acccrwintermediary = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acccrwintermediary);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAcccrwtaccrual. Each call that passes the guard raises
        /// exactly one event, so a grid bound to many of these columns receives one event per
        /// edited cell.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acccrwtaccrual Acccrwtaccrual
        {
            get { return Entity != null ? Entity.Acccrwtaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acccrwtaccrual, value))
                          {
                              Entity.Acccrwtaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acccrwtaccrual);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAcccrwwaccrual. The comparison runs against Entity at the
        /// moment of the call, so if two wrappers share one Entity, each sees the other's writes as
        /// the baseline.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acccrwwaccrual Acccrwwaccrual
        {
            get { return Entity != null ? Entity.Acccrwwaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acccrwwaccrual, value))
                          {
                              Entity.Acccrwwaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acccrwwaccrual);
                    }
            }
        }        
        /// <summary>
        /// Debtor control mapping, partner ChhAccDebtorControl. It is separate from AccDebtors
        /// below, and setting one never changes the other.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccDebtorControl AccDebtorControl
        {
            get { return Entity != null ? Entity.AccDebtorControl : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccDebtorControl, value))
                          {
                              Entity.AccDebtorControl = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccDebtorControl);
                    }
            }
        }        
        /// <summary>
        /// Debtors mapping, partner ChhAccDebtors. Entity is read separately by the guard, the
        /// comparison and the assignment. All three must see the same instance for the set to land
        /// where it was checked.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccDebtors AccDebtors
        {
            get { return Entity != null ? Entity.AccDebtors : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccDebtors, value))
                          {
                              Entity.AccDebtors = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccDebtors);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccdisbaccrual. The getter and setter add no logic beyond
        /// the Entity check, so any default for this mapping has to be set on Entity or by the
        /// caller.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accdisbaccrual Accdisbaccrual
        {
            get { return Entity != null ? Entity.Accdisbaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accdisbaccrual, value))
                          {
                              Entity.Accdisbaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accdisbaccrual);
                    }
            }
        }        
        /// <summary>
        /// Entity suspense mapping, partner ChhAccEntitySuspense. It is distinct from
        /// Accagentssuspense above, and each has its own Entity member and event name.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccEntitySuspense AccEntitySuspense
        {
            get { return Entity != null ? Entity.AccEntitySuspense : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccEntitySuspense, value))
                          {
                              Entity.AccEntitySuspense = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccEntitySuspense);
                    }
            }
        }        
        /// <summary>
        /// Exchange difference mapping, partner ChhAccExchDiff. Trace: stored D1, incoming the same
        /// D1 reference. object.Equals returns true at the identity check, so Entity is not written
        /// and no dirty mark is requested.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccExchDiff AccExchDiff
        {
            get { return Entity != null ? Entity.AccExchDiff : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccExchDiff, value))
                          {
                              Entity.AccExchDiff = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccExchDiff);
                    }
            }
        }        
        /// <summary>
        /// Freight mapping, partner ChhAccFreight. If a different object that the mapping type
        /// considers equal is assigned, the old instance stays on Entity, because the branch that
        /// writes is skipped.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccFreight AccFreight
        {
            get { return Entity != null ? Entity.AccFreight : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccFreight, value))
                          {
                              Entity.AccFreight = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccFreight);
                    }
            }
        }        
        /// <summary>
        /// Group credit control mapping, partner ChhAccGroupCrcontrol. Its debit twin
        /// AccGroupDrcontrol is set independently, and nothing checks whether the two differ.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccGroupCrcontrol AccGroupCrcontrol
        {
            get { return Entity != null ? Entity.AccGroupCrcontrol : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccGroupCrcontrol, value))
                          {
                              Entity.AccGroupCrcontrol = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccGroupCrcontrol);
                    }
            }
        }        
        /// <summary>
        /// Group debit control mapping, partner ChhAccGroupDrcontrol. It accepts the same object
        /// already held by AccGroupCrcontrol, because nothing here compares the two fields.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccGroupDrcontrol AccGroupDrcontrol
        {
            get { return Entity != null ? Entity.AccGroupDrcontrol : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccGroupDrcontrol, value))
                          {
                              Entity.AccGroupDrcontrol = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccGroupDrcontrol);
                    }
            }
        }        
        /// <summary>
        /// Group recharge mapping, partner ChhAccGroupRecharge. AccClientRecharge and
        /// AccVesselRecharge are separate recharge mappings, and each keeps its own value.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccGroupRecharge AccGroupRecharge
        {
            get { return Entity != null ? Entity.AccGroupRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccGroupRecharge, value))
                          {
                              Entity.AccGroupRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccGroupRecharge);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccInterCmpBnkAcc. If AddConditionalIsDirty throws, the
        /// new value is already stored but no event is raised for it.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccInterCmpBnkAcc AccInterCmpBnkAcc
        {
            get { return Entity != null ? Entity.AccInterCmpBnkAcc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccInterCmpBnkAcc, value))
                          {
                              Entity.AccInterCmpBnkAcc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccInterCmpBnkAcc);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccInvAccr, separate from AccOrdAccr further down. Trace:
        /// stored A, set B, set A. Entity ends with A, and the dirty mark was requested twice.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccInvAccr AccInvAccr
        {
            get { return Entity != null ? Entity.AccInvAccr : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccInvAccr, value))
                          {
                              Entity.AccInvAccr = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccInvAccr);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccluboilinventory. It sits beside the separate
        /// Accpaintinventory and AccBunkerInvent mappings, and none of the three setters reads the
        /// others.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accluboilinventory Accluboilinventory
        {
            get { return Entity != null ? Entity.Accluboilinventory : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accluboilinventory, value))
                          {
                              Entity.Accluboilinventory = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accluboilinventory);
                    }
            }
        }        
        /// <summary>
        /// Purchase-side twin of AccNonApprovedSales. Setting one twin leaves the other as it is,
        /// so they may hold the same mapping or different ones.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccNonApprovedPurch AccNonApprovedPurch
        {
            get { return Entity != null ? Entity.AccNonApprovedPurch : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccNonApprovedPurch, value))
                          {
                              Entity.AccNonApprovedPurch = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccNonApprovedPurch);
                    }
            }
        }        
        /// <summary>
        /// Sales-side twin of AccNonApprovedPurch. A null value against a stored mapping writes
        /// null and requests the dirty mark, because the setter has no required-field rule.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccNonApprovedSales AccNonApprovedSales
        {
            get { return Entity != null ? Entity.AccNonApprovedSales : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccNonApprovedSales, value))
                          {
                              Entity.AccNonApprovedSales = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccNonApprovedSales);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccOrdAccr. The event follows the inequality block on
        /// every path past the Entity guard, so each call yields one event whichever branch ran.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccOrdAccr AccOrdAccr
        {
            get { return Entity != null ? Entity.AccOrdAccr : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccOrdAccr, value))
                          {
                              Entity.AccOrdAccr = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccOrdAccr);
                    }
            }
        }        
        /// <summary>
        /// Its string partner is ChhAccEarlyDiscount. The event name is this full property name, so
        /// a binding to the shorter string name does not react to changes made here.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccountMasterEarlyDiscount AccountMasterEarlyDiscount
        {
            get { return Entity != null ? Entity.AccountMasterEarlyDiscount : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccountMasterEarlyDiscount, value))
                          {
                              Entity.AccountMasterEarlyDiscount = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccountMasterEarlyDiscount);
                    }
            }
        }        
        /// <summary>
        /// Packaging mapping, partner ChhAccPackaging. Trace with Entity loaded and P stored:
        /// setting null stores null and requests dirty. Setting null again finds the two equal and
        /// skips both steps.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccPackaging AccPackaging
        {
            get { return Entity != null ? Entity.AccPackaging : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccPackaging, value))
                          {
                              Entity.AccPackaging = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccPackaging);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccpaintinventory. Setting it on many wrappers in a loop
        /// raises one event per wrapper, but requests the dirty mark only for wrappers whose stored
        /// value differs.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accpaintinventory Accpaintinventory
        {
            get { return Entity != null ? Entity.Accpaintinventory : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accpaintinventory, value))
                          {
                              Entity.Accpaintinventory = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accpaintinventory);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccPfpayables. This setter is the only write path to this
        /// Entity member in the class, and there is no bulk update that skips the comparison.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccPfpayables AccPfpayables
        {
            get { return Entity != null ? Entity.AccPfpayables : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccPfpayables, value))
                          {
                              Entity.AccPfpayables = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccPfpayables);
                    }
            }
        }        
        /// <summary>
        /// Price variance mapping, partner ChhPurchasePriceVariance. A set made while Entity is
        /// null is dropped, so code that assigns defaults must wait until Entity is present.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccPurchasePriceVariance AccPurchasePriceVariance
        {
            get { return Entity != null ? Entity.AccPurchasePriceVariance : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccPurchasePriceVariance, value))
                          {
                              Entity.AccPurchasePriceVariance = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccPurchasePriceVariance);
                    }
            }
        }        
        /// <summary>
        /// Retained earnings mapping, partner ChhAccRetEarn. Trace: stored R, incoming null.
        /// object.Equals(R, null) calls no method and returns false, so null is stored and the
        /// dirty mark requested.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccRetEarn AccRetEarn
        {
            get { return Entity != null ? Entity.AccRetEarn : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccRetEarn, value))
                          {
                              Entity.AccRetEarn = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccRetEarn);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccsafetyservice, next to Accsafetystores. The two
        /// setters share no state beyond Entity.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accsafetyservice Accsafetyservice
        {
            get { return Entity != null ? Entity.Accsafetyservice : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accsafetyservice, value))
                          {
                              Entity.Accsafetyservice = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accsafetyservice);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccsafetystores. A two-way binding here sends the
        /// selected object straight to Entity, with no conversion or lookup in this class.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accsafetystores Accsafetystores
        {
            get { return Entity != null ? Entity.Accsafetystores : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accsafetystores, value))
                          {
                              Entity.Accsafetystores = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accsafetystores);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccsdryaccrual. A getter call never changes state, so a
        /// binding can poll it any number of times without requesting the dirty mark.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accsdryaccrual Accsdryaccrual
        {
            get { return Entity != null ? Entity.Accsdryaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accsdryaccrual, value))
                          {
                              Entity.Accsdryaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accsdryaccrual);
                    }
            }
        }        
        /// <summary>
        /// Stock mapping, whose string partner is ChhStock, named without the Acc part. Replacing
        /// this mapping does not refresh a view bound to ChhStock.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccStock AccStock
        {
            get { return Entity != null ? Entity.AccStock : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccStock, value))
                          {
                              Entity.AccStock = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccStock);
                    }
            }
        }        
        /// <summary>
        /// First of three parallel tax mappings, with string partners ChhAcctax1 to ChhAcctax3.
        /// Each tax slot has its own setter, comparison and event, so editing Acctax1 never touches
        /// Acctax2 or Acctax3.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acctax1 Acctax1
        {
            get { return Entity != null ? Entity.Acctax1 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acctax1, value))
                          {
                              Entity.Acctax1 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acctax1);
                    }
            }
        }        
        /// <summary>
        /// Second tax mapping. Trace: Acctax1 and Acctax2 both hold T. Setting Acctax2 to null
        /// changes only this slot and requests the dirty mark once.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acctax2 Acctax2
        {
            get { return Entity != null ? Entity.Acctax2 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acctax2, value))
                          {
                              Entity.Acctax2 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acctax2);
                    }
            }
        }        
        /// <summary>
        /// Third tax mapping, partner ChhAcctax3. Three equal tax mappings are accepted, because
        /// nothing here rejects duplicates across slots.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Acctax3 Acctax3
        {
            get { return Entity != null ? Entity.Acctax3 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Acctax3, value))
                          {
                              Entity.Acctax3 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Acctax3);
                    }
            }
        }        
        /// <summary>
        /// Unrealized gain and loss mapping, partner ChhUnrealizedGainLoss. Equality is decided on
        /// each call from the two objects alone, with no previous value cached in this class.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccUnrealizedGainLoss AccUnrealizedGainLoss
        {
            get { return Entity != null ? Entity.AccUnrealizedGainLoss : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccUnrealizedGainLoss, value))
                          {
                              Entity.AccUnrealizedGainLoss = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccUnrealizedGainLoss);
                    }
            }
        }        
        /// <summary>
        /// Input VAT mapping, partner ChhAccVatin, with an output twin AccVatout. Setting one
        /// leaves the other unchanged.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccVatin AccVatin
        {
            get { return Entity != null ? Entity.AccVatin : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccVatin, value))
                          {
                              Entity.AccVatin = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccVatin);
                    }
            }
        }        
        /// <summary>
        /// Output VAT mapping, partner ChhAccVatout. Trace: stored V, incoming V2 for which
        /// V.Equals(V2) is true. V stays on Entity, no dirty mark is requested, and one event is
        /// raised.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccVatout AccVatout
        {
            get { return Entity != null ? Entity.AccVatout : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccVatout, value))
                          {
                              Entity.AccVatout = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccVatout);
                    }
            }
        }        
        /// <summary>
        /// Mapping with string partner ChhAccvesselcash. If Entity is replaced by another record
        /// between two sets, the second comparison runs against the new record's value.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.Accvesselcash Accvesselcash
        {
            get { return Entity != null ? Entity.Accvesselcash : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.Accvesselcash, value))
                          {
                              Entity.Accvesselcash = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.Accvesselcash);
                    }
            }
        }        
        /// <summary>
        /// Vessel recharge mapping, partner ChhAccVesselRecharge. None of the recharge mappings is
        /// derived from another.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccVesselRecharge AccVesselRecharge
        {
            get { return Entity != null ? Entity.AccVesselRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccVesselRecharge, value))
                          {
                              Entity.AccVesselRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccVesselRecharge);
                    }
            }
        }        
        /// <summary>
        /// Last of the typed mappings. The string fields that follow repeat the same setter steps,
        /// with string comparison by content in place of the mapping type's Equals.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.ChartHeaderTypes.AccVoyagesIp AccVoyagesIp
        {
            get { return Entity != null ? Entity.AccVoyagesIp : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.AccVoyagesIp, value))
                          {
                              Entity.AccVoyagesIp = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.AccVoyagesIp);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccAccruedCharges. It is stored and notified independently of
        /// the typed property above.
        /// </summary>
        public string ChhAccAccruedCharges
        {
            // Strings compare by content through string's own Equals. Trace: stored "4000", and a
            // text box supplies a new "4000" instance. They are equal, so nothing is stored and no
            // dirty mark is requested.
            get { return Entity != null ? Entity.ChhAccAccruedCharges : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccAccruedCharges, value))
                          {
                              Entity.ChhAccAccruedCharges = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccAccruedCharges);
                    }
            }
        }        
        /// <summary>
        /// Accrued voyage expense string. Trace: stored "A", incoming "a". The ordinal comparison
        /// finds them different, so "a" is stored and the dirty mark requested.
        /// </summary>
        public string ChhAccAccruedVoyExp
        {
            get { return Entity != null ? Entity.ChhAccAccruedVoyExp : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccAccruedVoyExp, value))
                          {
                              Entity.ChhAccAccruedVoyExp = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccAccruedVoyExp);
                    }
            }
        }        
        /// <summary>
        /// Wages string. No trimming happens here, so "500 " with a trailing space differs from
        /// "500" and is stored as typed.
        /// </summary>
        public string ChhAccAccruedWages
        {
            get { return Entity != null ? Entity.ChhAccAccruedWages : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccAccruedWages, value))
                          {
                              Entity.ChhAccAccruedWages = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccAccruedWages);
                    }
            }
        }        
        /// <summary>
        /// Agent accruals string, independent of the AccAgentAccruals object. No length or format
        /// check runs here, and any string, including one with leading spaces, goes to Entity
        /// unchanged.
        /// </summary>
        public string ChhAccAgentAccruals
        {
            get { return Entity != null ? Entity.ChhAccAgentAccruals : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccAgentAccruals, value))
                          {
                              Entity.ChhAccAgentAccruals = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccAgentAccruals);
                    }
            }
        }        
        /// <summary>
        /// Agents string. A null value against a stored code writes null and requests the dirty
        /// mark, because the setter has no notion of a required field.
        /// </summary>
        public string ChhAccAgents
        {
            get { return Entity != null ? Entity.ChhAccAgents : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccAgents, value))
                          {
                              Entity.ChhAccAgents = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccAgents);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accagentssuspense, with the same lower-case tail. The event name is
        /// taken from this property, so bindings must match this exact spelling.
        /// </summary>
        public string ChhAccagentsuspense
        {
            get { return Entity != null ? Entity.ChhAccagentsuspense : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccagentsuspense, value))
                          {
                              Entity.ChhAccagentsuspense = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccagentsuspense);
                    }
            }
        }        
        /// <summary>
        /// Bunker inventory string. Trace with Entity missing: the getter returns null and the
        /// setter returns at the guard, so a value typed before the record loads is lost.
        /// </summary>
        public string ChhAccBunkerInvent
        {
            get { return Entity != null ? Entity.ChhAccBunkerInvent : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccBunkerInvent, value))
                          {
                              Entity.ChhAccBunkerInvent = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccBunkerInvent);
                    }
            }
        }        
        /// <summary>
        /// Bunker usage string. Two different string objects holding the same characters count as
        /// equal, so reloading the text from another source does not mark the record dirty.
        /// </summary>
        public string ChhAccBunkerUsage
        {
            get { return Entity != null ? Entity.ChhAccBunkerUsage : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccBunkerUsage, value))
                          {
                              Entity.ChhAccBunkerUsage = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccBunkerUsage);
                    }
            }
        }        
        /// <summary>
        /// Cash accrual string. Its value is never derived from Acccashaccrual here, and whatever
        /// the caller passes is stored as is.
        /// </summary>
        public string ChhAcccashaccrual
        {
            get { return Entity != null ? Entity.ChhAcccashaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcccashaccrual, value))
                          {
                              Entity.ChhAcccashaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcccashaccrual);
                    }
            }
        }        
        /// <summary>
        /// Charges string. Each call past the guard produces exactly one event for this name and at
        /// most one dirty request.
        /// </summary>
        public string ChhAccCharges
        {
            get { return Entity != null ? Entity.ChhAccCharges : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccCharges, value))
                          {
                              Entity.ChhAccCharges = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccCharges);
                    }
            }
        }        
        /// <summary>
        /// String partner of AccClearCob. Trace: stored null, incoming null. They are equal, so
        /// there is no write and no dirty request, though the event still fires.
        /// </summary>
        public string ChhAccClearCob
        {
            get { return Entity != null ? Entity.ChhAccClearCob : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccClearCob, value))
                          {
                              Entity.ChhAccClearCob = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccClearCob);
                    }
            }
        }        
        /// <summary>
        /// Client recharge string. The setter compares before assigning, so writing a string equal
        /// to the stored one leaves the existing instance on Entity.
        /// </summary>
        public string ChhAccClientRecharge
        {
            get { return Entity != null ? Entity.ChhAccClientRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccClientRecharge, value))
                          {
                              Entity.ChhAccClientRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccClientRecharge);
                    }
            }
        }        
        /// <summary>
        /// Creditors string. Case matters: "Abc" replacing "ABC" counts as an edit.
        /// </summary>
        public string ChhAccCreditors
        {
            get { return Entity != null ? Entity.ChhAccCreditors : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccCreditors, value))
                          {
                              Entity.ChhAccCreditors = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccCreditors);
                    }
            }
        }        
        /// <summary>
        /// String partner of Acccrwintermediary. The guard returns before any comparison, so a
        /// wrapper without Entity never calls AddConditionalIsDirty however many times it is set.
        /// </summary>
        public string ChhAcccrwintermediary
        {
            get { return Entity != null ? Entity.ChhAcccrwintermediary : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcccrwintermediary, value))
                          {
                              Entity.ChhAcccrwintermediary = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcccrwintermediary);
                    }
            }
        }        
        /// <summary>
        /// String partner of Acccrwtaccrual. The comparison uses no culture, so characters that
        /// look alike but have different code points count as different.
        /// </summary>
        public string ChhAcccrwtaccrual
        {
            get { return Entity != null ? Entity.ChhAcccrwtaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcccrwtaccrual, value))
                          {
                              Entity.ChhAcccrwtaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcccrwtaccrual);
                    }
            }
        }        
        /// <summary>
        /// String partner of Acccrwwaccrual. If an event handler throws, the new text is already on
        /// Entity and the dirty request has already been made.
        /// </summary>
        public string ChhAcccrwwaccrual
        {
            get { return Entity != null ? Entity.ChhAcccrwwaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcccrwwaccrual, value))
                          {
                              Entity.ChhAcccrwwaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcccrwwaccrual);
                    }
            }
        }        
        /// <summary>
        /// Debtor control string, independent of ChhAccDebtors. Either can be edited without the
        /// other being touched.
        /// </summary>
        public string ChhAccDebtorControl
        {
            get { return Entity != null ? Entity.ChhAccDebtorControl : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccDebtorControl, value))
                          {
                              Entity.ChhAccDebtorControl = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccDebtorControl);
                    }
            }
        }        
        /// <summary>
        /// Debtors string. Trace: stored "D1", set "D2", set "D1". Entity ends where it started,
        /// yet the dirty mark was requested twice and nothing in this class withdraws it.
        /// </summary>
        public string ChhAccDebtors
        {
            get { return Entity != null ? Entity.ChhAccDebtors : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccDebtors, value))
                          {
                              Entity.ChhAccDebtors = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccDebtors);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accdisbaccrual. Reading it through the getter never changes the dirty
        /// state, so refresh code that re-reads every property leaves the record as it was.
        /// </summary>
        public string ChhAccdisbaccrual
        {
            get { return Entity != null ? Entity.ChhAccdisbaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccdisbaccrual, value))
                          {
                              Entity.ChhAccdisbaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccdisbaccrual);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccountMasterEarlyDiscount, despite the shorter name. The two
        /// are not linked.
        /// </summary>
        public string ChhAccEarlyDiscount
        {
            // The event name here is ChhAccEarlyDiscount, so handlers listening for
            // AccountMasterEarlyDiscount are not told when this string changes.
            get { return Entity != null ? Entity.ChhAccEarlyDiscount : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccEarlyDiscount, value))
                          {
                              Entity.ChhAccEarlyDiscount = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccEarlyDiscount);
                    }
            }
        }        
        /// <summary>
        /// Entity suspense string. Every setter in the class tests Entity before anything else, so
        /// a set on an empty wrapper has no side effect at all.
        /// </summary>
        public string ChhAccEntitySuspense
        {
            get { return Entity != null ? Entity.ChhAccEntitySuspense : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccEntitySuspense, value))
                          {
                              Entity.ChhAccEntitySuspense = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccEntitySuspense);
                    }
            }
        }        
        /// <summary>
        /// Exchange difference string. A value that differs only in trailing whitespace counts as a
        /// change and is stored exactly as given.
        /// </summary>
        public string ChhAccExchDiff
        {
            get { return Entity != null ? Entity.ChhAccExchDiff : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccExchDiff, value))
                          {
                              Entity.ChhAccExchDiff = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccExchDiff);
                    }
            }
        }        
        /// <summary>
        /// Freight string. Nothing here checks it against the AccFreight object, so the two may
        /// name different accounts after separate edits.
        /// </summary>
        public string ChhAccFreight
        {
            get { return Entity != null ? Entity.ChhAccFreight : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccFreight, value))
                          {
                              Entity.ChhAccFreight = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccFreight);
                    }
            }
        }        
        /// <summary>
        /// Group credit control string, twin of ChhAccGroupDrcontrol. Each is compared only with
        /// its own stored value.
        /// </summary>
        public string ChhAccGroupCrcontrol
        {
            get { return Entity != null ? Entity.ChhAccGroupCrcontrol : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccGroupCrcontrol, value))
                          {
                              Entity.ChhAccGroupCrcontrol = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccGroupCrcontrol);
                    }
            }
        }        
        /// <summary>
        /// Group debit control string. Setting it to the same text as the credit twin is accepted
        /// without any cross-check.
        /// </summary>
        public string ChhAccGroupDrcontrol
        {
            get { return Entity != null ? Entity.ChhAccGroupDrcontrol : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccGroupDrcontrol, value))
                          {
                              Entity.ChhAccGroupDrcontrol = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccGroupDrcontrol);
                    }
            }
        }        
        /// <summary>
        /// Group recharge string. Trace: stored null, incoming "G". The comparison returns false
        /// without calling a method on null, so "G" is stored, the dirty mark requested, and then
        /// one event raised.
        /// </summary>
        public string ChhAccGroupRecharge
        {
            get { return Entity != null ? Entity.ChhAccGroupRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccGroupRecharge, value))
                          {
                              Entity.ChhAccGroupRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccGroupRecharge);
                    }
            }
        }        
        /// <summary>
        /// String partner of AccInterCmpBnkAcc. Its getter returns null both when there is no
        /// Entity and when the value is unset.
        /// </summary>
        public string ChhAccInterCmpBnkAcc
        {
            get { return Entity != null ? Entity.ChhAccInterCmpBnkAcc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccInterCmpBnkAcc, value))
                          {
                              Entity.ChhAccInterCmpBnkAcc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccInterCmpBnkAcc);
                    }
            }
        }        
        /// <summary>
        /// String partner of AccInvAccr. A failure inside AddConditionalIsDirty leaves the new text
        /// stored but skips the event for this set.
        /// </summary>
        public string ChhAccInvAccr
        {
            get { return Entity != null ? Entity.ChhAccInvAccr : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccInvAccr, value))
                          {
                              Entity.ChhAccInvAccr = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccInvAccr);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accluboilinventory. The comparison is case-sensitive, so a binding
        /// that upper-cases input reports a change for stored lower-case text.
        /// </summary>
        public string ChhAccluboilinventory
        {
            get { return Entity != null ? Entity.ChhAccluboilinventory : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccluboilinventory, value))
                          {
                              Entity.ChhAccluboilinventory = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccluboilinventory);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccNonApprovedPurch, despite the different spelling. The two
        /// are not linked.
        /// </summary>
        public string ChhAccnonApprPurchase
        {
            // Writes only the purchase string. The sales string ChhAccnonApprSales is set through
            // its own property.
            get { return Entity != null ? Entity.ChhAccnonApprPurchase : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccnonApprPurchase, value))
                          {
                              Entity.ChhAccnonApprPurchase = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccnonApprPurchase);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccNonApprovedSales, despite the different spelling. The two
        /// are not linked.
        /// </summary>
        public string ChhAccnonApprSales
        {
            // Sales-side string. Trace: the purchase and sales strings both hold "N". Setting this
            // one to "M" requests the dirty mark and leaves the purchase string at "N".
            get { return Entity != null ? Entity.ChhAccnonApprSales : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccnonApprSales, value))
                          {
                              Entity.ChhAccnonApprSales = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccnonApprSales);
                    }
            }
        }        
        /// <summary>
        /// String partner of AccOrdAccr. The same text re-entered from a combo box counts as equal,
        /// so no dirty request is made for it.
        /// </summary>
        public string ChhAccOrdAccr
        {
            get { return Entity != null ? Entity.ChhAccOrdAccr : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccOrdAccr, value))
                          {
                              Entity.ChhAccOrdAccr = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccOrdAccr);
                    }
            }
        }        
        /// <summary>
        /// Packaging string. A null value against a stored code writes null, and nothing here
        /// substitutes a default.
        /// </summary>
        public string ChhAccPackaging
        {
            get { return Entity != null ? Entity.ChhAccPackaging : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccPackaging, value))
                          {
                              Entity.ChhAccPackaging = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccPackaging);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accpaintinventory. Trace: stored "P", incoming "P ". They differ by
        /// one trailing space, so the padded text is stored and the dirty mark requested.
        /// </summary>
        public string ChhAccpaintinventory
        {
            get { return Entity != null ? Entity.ChhAccpaintinventory : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccpaintinventory, value))
                          {
                              Entity.ChhAccpaintinventory = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccpaintinventory);
                    }
            }
        }        
        /// <summary>
        /// String partner of AccPfpayables. The setter's only side effects are the Entity write,
        /// the dirty request and the event, and it updates no other property.
        /// </summary>
        public string ChhAccPfpayables
        {
            get { return Entity != null ? Entity.ChhAccPfpayables : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccPfpayables, value))
                          {
                              Entity.ChhAccPfpayables = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccPfpayables);
                    }
            }
        }        
        /// <summary>
        /// Retained earnings string. A set made while Entity is null is not remembered for when
        /// Entity arrives.
        /// </summary>
        public string ChhAccRetEarn
        {
            get { return Entity != null ? Entity.ChhAccRetEarn : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccRetEarn, value))
                          {
                              Entity.ChhAccRetEarn = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccRetEarn);
                    }
            }
        }        
        /// <summary>
        /// Safety service string. Its neighbour ChhAccsafetystores is stored in a separate Entity
        /// member.
        /// </summary>
        public string ChhAccsafetyservice
        {
            get { return Entity != null ? Entity.ChhAccsafetyservice : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccsafetyservice, value))
                          {
                              Entity.ChhAccsafetyservice = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccsafetyservice);
                    }
            }
        }        
        /// <summary>
        /// Safety stores string. Editing it raises only its own event, so a summary bound to
        /// several of these fields refreshes just this one.
        /// </summary>
        public string ChhAccsafetystores
        {
            get { return Entity != null ? Entity.ChhAccsafetystores : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccsafetystores, value))
                          {
                              Entity.ChhAccsafetystores = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccsafetystores);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accsdryaccrual. Trace with Entity loaded and "S" stored: setting "S"
        /// finds the two equal, so there is no write and no dirty request.
        /// </summary>
        public string ChhAccsdryaccrual
        {
            get { return Entity != null ? Entity.ChhAccsdryaccrual : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccsdryaccrual, value))
                          {
                              Entity.ChhAccsdryaccrual = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccsdryaccrual);
                    }
            }
        }        
        /// <summary>
        /// First tax string. The three tax strings and three tax objects are six independent
        /// fields, and none of their setters writes another.
        /// </summary>
        public string ChhAcctax1
        {
            get { return Entity != null ? Entity.ChhAcctax1 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcctax1, value))
                          {
                              Entity.ChhAcctax1 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcctax1);
                    }
            }
        }        
        /// <summary>
        /// Second tax string. Trace: tax1 and tax2 both hold "T". Setting tax2 to "U" changes tax2
        /// alone and requests one dirty mark.
        /// </summary>
        public string ChhAcctax2
        {
            get { return Entity != null ? Entity.ChhAcctax2 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcctax2, value))
                          {
                              Entity.ChhAcctax2 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcctax2);
                    }
            }
        }        
        /// <summary>
        /// Third tax string. Duplicate values across the three tax slots are accepted.
        /// </summary>
        public string ChhAcctax3
        {
            get { return Entity != null ? Entity.ChhAcctax3 : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAcctax3, value))
                          {
                              Entity.ChhAcctax3 = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAcctax3);
                    }
            }
        }        
        /// <summary>
        /// Input VAT string, twin of ChhAccVatout. Each is compared only against its own stored
        /// text.
        /// </summary>
        public string ChhAccVatin
        {
            get { return Entity != null ? Entity.ChhAccVatin : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccVatin, value))
                          {
                              Entity.ChhAccVatin = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccVatin);
                    }
            }
        }        
        /// <summary>
        /// Output VAT string. Editing it never touches AccVatout, ChhAccVatin or AccVatin.
        /// </summary>
        public string ChhAccVatout
        {
            get { return Entity != null ? Entity.ChhAccVatout : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccVatout, value))
                          {
                              Entity.ChhAccVatout = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccVatout);
                    }
            }
        }        
        /// <summary>
        /// String partner of Accvesselcash. The getter reads Entity afresh on each call, so after
        /// Entity is replaced it returns the new record's text, though this class raises no event
        /// for the swap.
        /// </summary>
        public string ChhAccvesselcash
        {
            get { return Entity != null ? Entity.ChhAccvesselcash : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccvesselcash, value))
                          {
                              Entity.ChhAccvesselcash = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccvesselcash);
                    }
            }
        }        
        /// <summary>
        /// Vessel recharge string. Trace: stored "V", incoming null. They differ, so null is stored
        /// and the dirty mark requested.
        /// </summary>
        public string ChhAccVesselRecharge
        {
            get { return Entity != null ? Entity.ChhAccVesselRecharge : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccVesselRecharge, value))
                          {
                              Entity.ChhAccVesselRecharge = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccVesselRecharge);
                    }
            }
        }        
        /// <summary>
        /// Last of the string mapping fields. The properties after it mix strings with nullable and
        /// non-nullable value types, which changes what each getter returns when Entity is null.
        /// </summary>
        public string ChhAccVoyagesIp
        {
            get { return Entity != null ? Entity.ChhAccVoyagesIp : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhAccVoyagesIp, value))
                          {
                              Entity.ChhAccVoyagesIp = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhAccVoyagesIp);
                    }
            }
        }        
        /// <summary>
        /// A nullable int. object.Equals compares the boxed values, so 5 against 5 counts as
        /// unchanged, and null against null counts as unchanged.
        /// </summary>
        public System.Nullable<int> ChhBudgetSuff
        {
            // The null branch compiles only because the property type is int?. When Entity is
            // missing the getter returns null, not 0.
            get { return Entity != null ? Entity.ChhBudgetSuff : null; }
            set { 
            
                    if(Entity != null)
                    {
                          // Boxing both sides still compares by value here: setting 3 when 3 is
                          // stored does not mark the record dirty.
                          if (!object.Equals(Entity.ChhBudgetSuff, value))
                          {
                              // Trace: stored 5, incoming null. Boxed 5 against null is unequal,
                              // so null replaces 5 and the dirty mark is requested. Incoming 7
                              // against a stored null likewise counts as a change.
                              Entity.ChhBudgetSuff = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhBudgetSuff);
                    }
            }
        }        
        /// <summary>
        /// One of three parallel budget suffixes (E, L, S). Each is independent of the others and
        /// of its matching description field.
        /// </summary>
        public string ChhBudgetSuffixE
        {
            // Trace: stored "E1", incoming "E1" from a new string. They are equal by content, and
            // the description ChhSuffixEDesc is neither read nor written.
            get { return Entity != null ? Entity.ChhBudgetSuffixE : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhBudgetSuffixE, value))
                          {
                              Entity.ChhBudgetSuffixE = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhBudgetSuffixE);
                    }
            }
        }        
        /// <summary>
        /// Second of the suffix strings. It is not checked against ChhBudgetSuffixE or
        /// ChhBudgetSuffixS, so all three may hold the same text.
        /// </summary>
        public string ChhBudgetSuffixL
        {
            get { return Entity != null ? Entity.ChhBudgetSuffixL : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhBudgetSuffixL, value))
                          {
                              Entity.ChhBudgetSuffixL = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhBudgetSuffixL);
                    }
            }
        }        
        /// <summary>
        /// Third suffix string, paired with ChhSuffixSDesc. A null value against a stored suffix
        /// writes null and requests the dirty mark.
        /// </summary>
        public string ChhBudgetSuffixS
        {
            get { return Entity != null ? Entity.ChhBudgetSuffixS : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhBudgetSuffixS, value))
                          {
                              Entity.ChhBudgetSuffixS = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhBudgetSuffixS);
                    }
            }
        }        
        /// <summary>
        /// Plain string. The comparison is ordinal and case-sensitive, so changing only the letter
        /// case counts as a change.
        /// </summary>
        public string ChhCharttype
        {
            // Trace: stored "Std", incoming "STD". object.Equals returns false, so "STD" is stored
            // and the dirty mark requested. Entering "STD" again then skips both steps.
            get { return Entity != null ? Entity.ChhCharttype : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhCharttype, value))
                          {
                              Entity.ChhCharttype = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhCharttype);
                    }
            }
        }        
        /// <summary>
        /// Company grouping field. An empty string and null are different values here, so replacing
        /// one with the other marks the record dirty.
        /// </summary>
        public string ChhCoyGroup
        {
            // Trace: stored null, incoming null. They are equal, so nothing is written and no
            // dirty mark is requested, and one event is raised.
            get { return Entity != null ? Entity.ChhCoyGroup : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhCoyGroup, value))
                          {
                              Entity.ChhCoyGroup = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhCoyGroup);
                    }
            }
        }        
        /// <summary>
        /// Company type string, set independently of ChhCoyGroup. Neither setter reads the other.
        /// </summary>
        public string ChhCoyType
        {
            get { return Entity != null ? Entity.ChhCoyType : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhCoyType, value))
                          {
                              Entity.ChhCoyType = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhCoyType);
                    }
            }
        }        
        /// <summary>
        /// Null means not set, which is distinct from false. Moving from null to false counts as a
        /// change and marks the record dirty.
        /// </summary>
        public System.Nullable<bool> ChhDeleted
        {
            // The getter returns null for a missing Entity, the same as for an unset flag, so a
            // view cannot tell the two apart.
            get { return Entity != null ? Entity.ChhDeleted : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhDeleted, value))
                          {
                              Entity.ChhDeleted = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhDeleted);
                    }
            }
        }        
        /// <summary>
        /// Description text, stored exactly as passed, with no trimming and no length check.
        /// </summary>
        public string ChhDesc
        {
            get { return Entity != null ? Entity.ChhDesc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhDesc, value))
                          {
                              Entity.ChhDesc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhDesc);
                    }
            }
        }        
        /// <summary>
        /// This is the key used by Equals below. Changing it on a wrapper that already sits in a
        /// list changes which other wrappers it matches.
        /// </summary>
        public string ChhId
        {
            // Trace: wrapper W1 has ChhId "A" and W2 has "B", so W1.Equals(W2) is false. After
            // W2's ChhId is set to "A", it is true, even though the two Entity objects are still
            // different.
            get { return Entity != null ? Entity.ChhId : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhId, value))
                          {
                              Entity.ChhId = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhId);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccPurchasePriceVariance. Its name has no "Acc" part, unlike
        /// the other mapping strings.
        /// </summary>
        public string ChhPurchasePriceVariance
        {
            // Price variance string. Its event name is ChhPurchasePriceVariance, so handlers for
            // AccPurchasePriceVariance are not told about it.
            get { return Entity != null ? Entity.ChhPurchasePriceVariance : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhPurchasePriceVariance, value))
                          {
                              Entity.ChhPurchasePriceVariance = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhPurchasePriceVariance);
                    }
            }
        }        
        /// <summary>
        /// Unlike the nullable fields, this getter returns false when there is no Entity, so a
        /// binding cannot tell "no record" from "not required".
        /// </summary>
        public bool ChhRebuildRequired
        {
            // Setting false on a wrapper without Entity does nothing, and reading it back still
            // gives false, so the dropped write cannot be seen through this property.
            get { return Entity != null ? Entity.ChhRebuildRequired : false; }
            set { 
            
                    if(Entity != null)
                    {
                          // Both sides are boxed bools, so the test is by value: true against true
                          // is unchanged.
                          if (!object.Equals(Entity.ChhRebuildRequired, value))
                          {
                              Entity.ChhRebuildRequired = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhRebuildRequired);
                    }
            }
        }        
        /// <summary>
        /// Returns 0 when there is no Entity, which is indistinguishable from a stored 0.
        /// </summary>
        public byte ChhRenumber
        {
            // Trace: stored 0, incoming 0 are equal, so no dirty mark is requested. Incoming 1
            // then stores 1 and requests it. The byte type limits the stored range to 0 through
            // 255.
            get { return Entity != null ? Entity.ChhRenumber : (byte)0; }
            set { 
            
                    if(Entity != null)
                    {
                          // The byte values are boxed and compared by value, so re-setting the
                          // same number is not a change.
                          if (!object.Equals(Entity.ChhRenumber, value))
                          {
                              // Reached only when the byte differs, so a stored 255 followed by
                              // 255 skips this write.
                              Entity.ChhRenumber = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhRenumber);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccStock, named without the "Acc" part.
        /// </summary>
        public string ChhStock
        {
            // ChhStock pairs with AccStock. The two setters raise separate events, and neither
            // copies its value to the other.
            get { return Entity != null ? Entity.ChhStock : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhStock, value))
                          {
                              Entity.ChhStock = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhStock);
                    }
            }
        }        
        /// <summary>
        /// Description paired with ChhBudgetSuffixE. Setting it does not change the suffix itself.
        /// </summary>
        public string ChhSuffixEDesc
        {
            // Trace: stored description "X", incoming "Y". "Y" is stored and the dirty mark
            // requested, and ChhBudgetSuffixE is left as it was.
            get { return Entity != null ? Entity.ChhSuffixEDesc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhSuffixEDesc, value))
                          {
                              Entity.ChhSuffixEDesc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhSuffixEDesc);
                    }
            }
        }        
        /// <summary>
        /// Description for the L suffix, written only here and never derived from ChhBudgetSuffixL.
        /// </summary>
        public string ChhSuffixLDesc
        {
            get { return Entity != null ? Entity.ChhSuffixLDesc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhSuffixLDesc, value))
                          {
                              Entity.ChhSuffixLDesc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhSuffixLDesc);
                    }
            }
        }        
        /// <summary>
        /// Description for the S suffix. Null and whitespace-only text are stored as given, with
        /// nothing substituted.
        /// </summary>
        public string ChhSuffixSDesc
        {
            get { return Entity != null ? Entity.ChhSuffixSDesc : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhSuffixSDesc, value))
                          {
                              Entity.ChhSuffixSDesc = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhSuffixSDesc);
                    }
            }
        }        
        /// <summary>
        /// The string counterpart of AccUnrealizedGainLoss. Its name has no "Acc" part, unlike the
        /// other mapping strings.
        /// </summary>
        public string ChhUnrealizedGainLoss
        {
            // The event name here is ChhUnrealizedGainLoss, so handlers keyed on
            // AccUnrealizedGainLoss miss string edits.
            get { return Entity != null ? Entity.ChhUnrealizedGainLoss : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhUnrealizedGainLoss, value))
                          {
                              Entity.ChhUnrealizedGainLoss = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhUnrealizedGainLoss);
                    }
            }
        }        
        /// <summary>
        /// Audit field. It is exposed as an ordinary editable property, and editing it marks the
        /// record dirty like any other field.
        /// </summary>
        public string ChhUpdatedBy
        {
            // Nothing in this class fills this field when other properties change. It holds
            // whatever was last set through this property or loaded on Entity.
            get { return Entity != null ? Entity.ChhUpdatedBy : null; }
            set { 
            
                    if(Entity != null)
                    {
                          if (!object.Equals(Entity.ChhUpdatedBy, value))
                          {
                              Entity.ChhUpdatedBy = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhUpdatedBy);
                    }
            }
        }        
        /// <summary>
        /// Without an Entity the getter returns default(DateTime), the DateTime.MinValue point,
        /// rather than null, because the property type is not nullable.
        /// </summary>
        public System.DateTime ChhUpdatedOn
        {
            // A bound date control shows the minimum date for an empty wrapper. Writes to it are
            // dropped at the guard, as for every other setter.
            get { return Entity != null ? Entity.ChhUpdatedOn : default(System.DateTime); }
            set { 
            
                    if(Entity != null)
                    {
                          // DateTime equality compares ticks only, so two values that differ only
                          // in Kind count as unchanged and do not mark the record dirty.
                          if (!object.Equals(Entity.ChhUpdatedOn, value))
                          {
                              // Trace: stored value T with Kind Local, incoming the same ticks
                              // with Kind Utc. They are equal, so the stored value keeps Kind
                              // Local. A value one tick later would be stored and the dirty mark
                              // requested.
                              Entity.ChhUpdatedOn = value;
                              this.AddConditionalIsDirty();
                          }
                          this.RaisePropertyChanged(() => this.ChhUpdatedOn);
                    }
            }
        }
        /// <summary>
        /// Identity is the ChhId string alone, so two wrappers over different header objects with
        /// the same ChhId compare equal. Two wrappers whose Entity is null also compare equal,
        /// because both report a null ChhId.
        /// </summary>
        public bool Equals (ChartHeaderViewModel vm)
        {
            // This is an overload, not an override of object.Equals. Collections and bindings that
            // call Equals(object) or GetHashCode use reference identity instead, and only callers
            // holding a ChartHeaderViewModel reach this method.
            return Object.Equals(vm.ChhId, ChhId);
        }
    }
}

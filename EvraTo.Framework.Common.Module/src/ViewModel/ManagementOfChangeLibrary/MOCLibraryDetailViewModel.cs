/*
 * Presents one management-of-change library entry to a view by wrapping a MOCLibraryDetail entity.
 * Most properties read and write the entity directly, call AddConditionalIsDirty on a real change
 * and raise change notification, with partial hooks before and after each write. Others, such as
 * the estimated dates, KPI colours and affected-area summaries, live only in this object. Both
 * constructors end in OnInitialised, which derives the summaries, the type-of-change choice and
 * the applicability flags from the entity, sets a blank status to draft, and then registers one of
 * two validation rule sets. CanValidateDates must be set before that call, because the rule set is
 * chosen once from it and from the applicability flags.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryDetailViewModel : BaseEntityWrapper<MOCLibraryDetail>
    {
        /// <summary>
        /// A delegate slot that other code may assign. Nothing in this part of the class invokes
        /// it.
        /// </summary>
        public Func<bool> ValidatesTaskBreakdownList;

        /// <summary>
        /// Backing field for IsAddMOC. This flag is view state only and is never copied into the
        /// entity.
        /// </summary>
        private bool _isAddMOC;
        /// <summary>
        /// Becomes true as the last step of OnInitialised, after the derived values and validation
        /// rules are in place.
        /// </summary>
        private bool _isIntialized;
        private List<MOCLibraryTaskBreakDownDetailResponse> _taskBreakdownList;
        /// <summary>
        /// Null here means the user has not yet chosen a type of change. OnInitialised fills it
        /// from IsTemporary only when the entry already has a ModId.
        /// </summary>
        private bool? _isTemporaryNullable;
        /// <summary>
        /// Written directly by OnInitialised rather than through the AffectedAreaCount setter, so
        /// it holds the number of affected-area attribute rows found at construction.
        /// </summary>
        private int _affectedAreaCount;
        private string _affectedAreaDetail;
        private string _approvalRequiredDetail;
        /// <summary>
        /// Holds the affected-area rows picked out of Entity.AttributeDetail at construction. It is
        /// an empty list, not null, when there are none.
        /// </summary>
        private List<MOCLibraryAttributeDetailResponse> _affectedAreaList;
        /// <summary>
        /// StatusColor and RiskColor are held only in this view model, and nothing in this class
        /// sets them from entity data.
        /// </summary>
        private KPI _statusColor;
        private KPI _riskColor;
        /// <summary>
        /// These two flags are derived from ApplicableForId in OnInitialised. Each one writes a key
        /// back into ApplicableForId only when it becomes true.
        /// </summary>
        private bool _applicableForOffice;
        private bool _applicableForVessel;
        private DateTime? _estStart;
        private DateTime? _estEnd;
        /// <summary>
        /// Read once, in AddPropertyValidation, to decide whether the date rules or the
        /// required-text rules are registered.
        /// </summary>
        private bool _canValidateDates;

        public bool IsAddMOC
        {
            get { return _isAddMOC; }
            set
            {
                // The change notification depends on what Set reports. No entity field is touched,
                // so the entry is not marked dirty.
                Set(() => IsAddMOC, ref _isAddMOC, value);
            }
        }
        /// <summary>
        /// Reads and writes pass through to the entity without raising change notification or
        /// marking the entry dirty. With no entity, get returns null and set does nothing.
        /// </summary>
        public List<MOCLibraryTaskBreakDownDetailResponse> TaskBreakdownList
        {
            get { return Entity == null ? null : Entity.TaskBreakdownList; }
            set { if (Entity != null) Entity.TaskBreakdownList = value; }
        }
        /// <summary>
        /// A nullable front for IsTemporary, so the view can show "not chosen yet". Setting it to
        /// null leaves IsTemporary unchanged.
        /// </summary>
        public bool? IsTemporaryNullable
        {
            get { return _isTemporaryNullable; }
            set
            {
                // The write to IsTemporary happens only when Set reports a change. Assigning the
                // same choice twice therefore does not run IsTemporary's hooks a second time.
                if (Set(() => IsTemporaryNullable, ref _isTemporaryNullable, value))
                {
                    if (value.HasValue)
                    {
                        // Going through the IsTemporary setter, not the entity, means its Changing
                        // hook runs and AddConditionalIsDirty is called when the stored flag
                        // differs. For example, choosing false on a loaded entry whose IsTemporary
                        // is true writes false and marks the change.
                        IsTemporary = value.Value;
                    }
                }
            }
        }

        public int AffectedAreaCount
        {
            get
            {
                return _affectedAreaCount;
            }
            set
            {
                // OnInitialised bypasses this setter when it derives the count. Any later
                // assignment from a view goes through Set as usual.
                Set(() => AffectedAreaCount, ref _affectedAreaCount, value);
            }
        }
        public string AffectedAreaDetail
        {
            get
            {
                return _affectedAreaDetail;
            }
            set
            {
                // Holds the comma-joined affected-area descriptions built in OnInitialised. It
                // stays null when no affected-area rows exist.
                Set(() => AffectedAreaDetail, ref _affectedAreaDetail, value);
            }
        }
        public string ApprovalRequiredDetail
        {
            get
            {
                return _approvalRequiredDetail;
            }
            set
            {
                Set(() => ApprovalRequiredDetail, ref _approvalRequiredDetail, value);
            }
        }

        public List<MOCLibraryAttributeDetailResponse> AffectedAreaList
        {
            get
            {
                return _affectedAreaList;
            }
            set
            {
                // Assigning a new list raises notification for the list reference only. Adding to
                // or removing from the existing list raises nothing here.
                Set(() => AffectedAreaList, ref _affectedAreaList, value);
            }
        }

        public KPI StatusColor
        {
            get
            {
                return _statusColor;
            }
            set
            {
                Set(() => StatusColor, ref _statusColor, value);
            }
        }

        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// Selecting Office writes its key into ApplicableForId. Clearing the flag leaves
        /// ApplicableForId as it was, so unticking both boxes does not blank the stored value.
        /// </summary>
        public bool ApplicableForOffice
        {
            get
            {
                return _applicableForOffice;
            }
            set
            {
                if (Set(() => ApplicableForOffice, ref _applicableForOffice, value))
                {
                    // Office and Vessel write different keys into the same ApplicableForId.
                    // Ticking Vessel after Office therefore replaces Office's key, while
                    // ApplicableForOffice stays true because neither setter clears the other flag.
                    if (value)
                        ApplicableForId = EnumsHelper.GetKeyValue(MOCLibraryApplicableFor.Office);
                }
            }
        }

        public bool ApplicableForVessel
        {
            get
            {
                return _applicableForVessel;
            }
            set
            {
                if (Set(() => ApplicableForVessel, ref _applicableForVessel, value))
                {
                    // Mirrors the Office setter with the Vessel key. Setting false again leaves
                    // ApplicableForId holding whichever key was written last.
                    if (value)
                        ApplicableForId = EnumsHelper.GetKeyValue(MOCLibraryApplicableFor.Vessel);
                }
            }
        }

        /// <summary>
        /// The estimated dates live only in this view model, not in the entity. They do not mark
        /// the entry dirty and are not part of what ExecuteSave sends.
        /// </summary>
        public DateTime? EstStart
        {
            get
            {
                return _estStart;
            }
            set
            {
                // The date rules registered in AddPropertyValidation read this value and EstEnd
                // each time they run, so editing one date changes the result for both.
                Set(() => EstStart, ref _estStart, value);
            }
        }

        public DateTime? EstEnd
        {
            get
            {
                return _estEnd;
            }
            set
            {
                Set(() => EstEnd, ref _estEnd, value);
            }
        }

        public bool CanValidateDates
        {
            get
            {
                return _canValidateDates;
            }
            set
            {
                // Assigning this after construction does not change which rules are active,
                // because AddPropertyValidation has already run by then.
                Set(() => CanValidateDates, ref _canValidateDates, value);
            }
        }

        /// <summary>
        /// Every entity-backed property follows the same order. The Changing hook may rewrite the
        /// value. The entity is written, marked dirty and the Changed hook runs only on a real
        /// change. Change notification is raised even when the value is equal. With no entity, the
        /// setter does nothing.
        /// </summary>
        public string ModId
        {
            get
            {
                // With no entity, every entity-backed getter in this class returns the type's
                // default: null for strings and nullable numbers, and false for bools.
                return Entity == null ? default(string) : Entity.ModId;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison below uses the value after the hook has run. A hook that maps
                    // the input back to the current value therefore skips the write, the dirty
                    // call and the Changed hook.
                    OnModIdChanging(ref value);
                    // object.Equals compares the boxed values, so it also handles null on either
                    // side and nullable types such as IsOffHireRequired and OffHirePeriod.
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        // Called after the entity already holds the new value and before the
                        // Changed hook, so the hook runs on an entry that has just been marked.
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    // Because notification follows every assignment, a view whose input was
                    // rewritten by the Changing hook reads back the value that was actually
                    // stored.
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string InitiatedBy
        {
            get
            {
                // InitiatedBy has no validation rule in either rule set, so a blank value never
                // blocks validation.
                return Entity == null ? default(string) : Entity.InitiatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnInitiatedByChanging(ref value);
                    if (!object.Equals(Entity.InitiatedBy, value))
                    {
                        Entity.InitiatedBy = value;
                        AddConditionalIsDirty();
                        OnInitiatedByChanged();
                    }
                    RaisePropertyChanged(() => InitiatedBy);
                }
            }
        }

        public String ApplicableForId
        {
            get
            {
                // Besides the view, the ApplicableForOffice and ApplicableForVessel setters write
                // here. OnInitialised also reads it to set those two flags.
                return Entity == null ? default(String) : Entity.ApplicableForId;
            }
            set
            {
                if (Entity != null)
                {
                    OnApplicableForIdChanging(ref value);
                    // When a flag setter writes the key that is already stored, the values are
                    // equal. No dirty call is made then, though notification is still raised
                    // below.
                    if (!object.Equals(Entity.ApplicableForId, value))
                    {
                        Entity.ApplicableForId = value;
                        AddConditionalIsDirty();
                        OnApplicableForIdChanged();
                    }
                    RaisePropertyChanged(() => ApplicableForId);
                }
            }
        }

        public bool IsTemporary
        {
            get
            {
                // A missing entity reads as false, the same as a stored non-temporary entry.
                // IsTemporaryNullable is what tells "not chosen" apart from false.
                return Entity == null ? default(bool) : Entity.IsTemporary;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsTemporaryChanging(ref value);
                    // Both sides are boxed bools, so object.Equals compares their values.
                    // Assigning true over a stored true is not counted as a change.
                    if (!object.Equals(Entity.IsTemporary, value))
                    {
                        Entity.IsTemporary = value;
                        AddConditionalIsDirty();
                        OnIsTemporaryChanged();
                    }
                    RaisePropertyChanged(() => IsTemporary);
                }
            }
        }

        public string ObjectOfChange
        {
            get
            {
                // ObjectOfChange, NameOfChange, DetailsOfChange and ReasonForChange are required
                // only under the text rule set. With date checks on and an applicability flag set,
                // they may stay blank.
                return Entity == null ? default(string) : Entity.ObjectOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    OnObjectOfChangeChanging(ref value);
                    if (!object.Equals(Entity.ObjectOfChange, value))
                    {
                        Entity.ObjectOfChange = value;
                        AddConditionalIsDirty();
                        OnObjectOfChangeChanged();
                    }
                    RaisePropertyChanged(() => ObjectOfChange);
                }
            }
        }

        public string DetailsOfChange
        {
            get
            {
                return Entity == null ? default(string) : Entity.DetailsOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    OnDetailsOfChangeChanging(ref value);
                    if (!object.Equals(Entity.DetailsOfChange, value))
                    {
                        Entity.DetailsOfChange = value;
                        AddConditionalIsDirty();
                        OnDetailsOfChangeChanged();
                    }
                    RaisePropertyChanged(() => DetailsOfChange);
                }
            }
        }

        public string ReasonForChange
        {
            get
            {
                return Entity == null ? default(string) : Entity.ReasonForChange;
            }
            set
            {
                if (Entity != null)
                {
                    OnReasonForChangeChanging(ref value);
                    if (!object.Equals(Entity.ReasonForChange, value))
                    {
                        Entity.ReasonForChange = value;
                        AddConditionalIsDirty();
                        OnReasonForChangeChanged();
                    }
                    RaisePropertyChanged(() => ReasonForChange);
                }
            }
        }

        public String StatusId
        {
            get
            {
                // A blank value found at construction is replaced with the draft key. After that,
                // the entity's own value is shown unchanged.
                return Entity == null ? default(String) : Entity.StatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get
            {
                // This holds the description that goes with StatusId. OnInitialised writes both
                // together, but this setter does not check that they still match.
                return Entity == null ? default(string) : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string Reason
        {
            get
            {
                return Entity == null ? default(string) : Entity.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string ClosedRemark
        {
            get
            {
                return Entity == null ? default(string) : Entity.ClosedRemark;
            }
            set
            {
                if (Entity != null)
                {
                    OnClosedRemarkChanging(ref value);
                    if (!object.Equals(Entity.ClosedRemark, value))
                    {
                        Entity.ClosedRemark = value;
                        AddConditionalIsDirty();
                        OnClosedRemarkChanged();
                    }
                    RaisePropertyChanged(() => ClosedRemark);
                }
            }
        }

        public string PreviousModId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PreviousModId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPreviousModIdChanging(ref value);
                    if (!object.Equals(Entity.PreviousModId, value))
                    {
                        Entity.PreviousModId = value;
                        AddConditionalIsDirty();
                        OnPreviousModIdChanged();
                    }
                    RaisePropertyChanged(() => PreviousModId);
                }
            }
        }

        public bool IsCopyRA
        {
            get
            {
                // IsCopyRA has no validation rule here, and nothing in this class derives it.
                return Entity == null ? default(bool) : Entity.IsCopyRA;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCopyRAChanging(ref value);
                    if (!object.Equals(Entity.IsCopyRA, value))
                    {
                        Entity.IsCopyRA = value;
                        AddConditionalIsDirty();
                        OnIsCopyRAChanged();
                    }
                    RaisePropertyChanged(() => IsCopyRA);
                }
            }
        }

        public String CategoryId
        {
            get
            {
                // The category rule in AddPropertyValidation checks this key, not the Category
                // description, so a description without a key still fails.
                return Entity == null ? default(String) : Entity.CategoryId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public string Category
        {
            get
            {
                return Entity == null ? default(string) : Entity.Category;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        public string MoaIdType
        {
            get
            {
                return Entity == null ? default(string) : Entity.MoaIdType;
            }
            set
            {
                if (Entity != null)
                {
                    OnMoaIdTypeChanging(ref value);
                    if (!object.Equals(Entity.MoaIdType, value))
                    {
                        Entity.MoaIdType = value;
                        AddConditionalIsDirty();
                        OnMoaIdTypeChanged();
                    }
                    RaisePropertyChanged(() => MoaIdType);
                }
            }
        }

        public string Type
        {
            get
            {
                return Entity == null ? default(string) : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string NameOfChange
        {
            get
            {
                return Entity == null ? default(string) : Entity.NameOfChange;
            }
            set
            {
                if (Entity != null)
                {
                    OnNameOfChangeChanging(ref value);
                    if (!object.Equals(Entity.NameOfChange, value))
                    {
                        Entity.NameOfChange = value;
                        AddConditionalIsDirty();
                        OnNameOfChangeChanged();
                    }
                    RaisePropertyChanged(() => NameOfChange);
                }
            }
        }

        public bool? IsOffHireRequired
        {
            get
            {
                // This nullable bool has three states, and a missing entity reads as null, which
                // is the same as a stored "not answered".
                return Entity == null ? default(bool?) : Entity.IsOffHireRequired;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsOffHireRequiredChanging(ref value);
                    // Boxed nullables compare by value or as null, so writing null over null is no
                    // change. Writing false over null, however, is a change and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsOffHireRequired, value))
                    {
                        Entity.IsOffHireRequired = value;
                        AddConditionalIsDirty();
                        OnIsOffHireRequiredChanged();
                    }
                    RaisePropertyChanged(() => IsOffHireRequired);
                }
            }
        }

        public Int32? OffHirePeriod
        {
            get
            {
                // Reading this with no entity gives null, not zero, so a view cannot tell a
                // missing entity from an empty period.
                return Entity == null ? default(Int32?) : Entity.OffHirePeriod;
            }
            set
            {
                if (Entity != null)
                {
                    OnOffHirePeriodChanging(ref value);
                    // The value 5 over a stored 5 is equal, so nothing is marked. Zero over a
                    // stored null is unequal, so zero is written and AddConditionalIsDirty is
                    // called.
                    if (!object.Equals(Entity.OffHirePeriod, value))
                    {
                        Entity.OffHirePeriod = value;
                        AddConditionalIsDirty();
                        OnOffHirePeriodChanged();
                    }
                    RaisePropertyChanged(() => OffHirePeriod);
                }
            }
        }

        public string OffHirePeriodId
        {
            get
            {
                // The Id and Description pairs for off-hire period, impact, planned-for and
                // priority are separate entity fields. Nothing in this class keeps each pair in
                // step.
                return Entity == null ? default(string) : Entity.OffHirePeriodId;
            }
            set
            {
                if (Entity != null)
                {
                    OnOffHirePeriodIdChanging(ref value);
                    if (!object.Equals(Entity.OffHirePeriodId, value))
                    {
                        Entity.OffHirePeriodId = value;
                        AddConditionalIsDirty();
                        OnOffHirePeriodIdChanged();
                    }
                    RaisePropertyChanged(() => OffHirePeriodId);
                }
            }
        }

        public string OffHirePeriodDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.OffHirePeriodDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnOffHirePeriodDescriptionChanging(ref value);
                    if (!object.Equals(Entity.OffHirePeriodDescription, value))
                    {
                        Entity.OffHirePeriodDescription = value;
                        AddConditionalIsDirty();
                        OnOffHirePeriodDescriptionChanged();
                    }
                    RaisePropertyChanged(() => OffHirePeriodDescription);
                }
            }
        }

        public String ImpactId
        {
            get
            {
                return Entity == null ? default(String) : Entity.ImpactId;
            }
            set
            {
                if (Entity != null)
                {
                    OnImpactIdChanging(ref value);
                    if (!object.Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();
                        OnImpactIdChanged();
                    }
                    RaisePropertyChanged(() => ImpactId);
                }
            }
        }

        public string MocImpactDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.MocImpactDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnMocImpactDescriptionChanging(ref value);
                    if (!object.Equals(Entity.MocImpactDescription, value))
                    {
                        Entity.MocImpactDescription = value;
                        AddConditionalIsDirty();
                        OnMocImpactDescriptionChanged();
                    }
                    RaisePropertyChanged(() => MocImpactDescription);
                }
            }
        }

        public String PlannedForId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PlannedForId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForIdChanging(ref value);
                    if (!object.Equals(Entity.PlannedForId, value))
                    {
                        Entity.PlannedForId = value;
                        AddConditionalIsDirty();
                        OnPlannedForIdChanged();
                    }
                    RaisePropertyChanged(() => PlannedForId);
                }
            }
        }

        public string PlannedForDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.PlannedForDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForDescriptionChanging(ref value);
                    if (!object.Equals(Entity.PlannedForDescription, value))
                    {
                        Entity.PlannedForDescription = value;
                        AddConditionalIsDirty();
                        OnPlannedForDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PlannedForDescription);
                }
            }
        }

        public String PriorityId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PriorityId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPriorityIdChanging(ref value);
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                        OnPriorityIdChanged();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        public string PriorityDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.PriorityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnPriorityDescriptionChanging(ref value);
                    if (!object.Equals(Entity.PriorityDescription, value))
                    {
                        Entity.PriorityDescription = value;
                        AddConditionalIsDirty();
                        OnPriorityDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PriorityDescription);
                }
            }
        }

        public string ParentModId
        {
            get
            {
                // ParentModId, ParentMocOriginator and ParentMocReferenceNumber pass straight
                // through to the entity. No derivation or validation in this class reads them.
                return Entity == null ? default(string) : Entity.ParentModId;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentModIdChanging(ref value);
                    if (!object.Equals(Entity.ParentModId, value))
                    {
                        Entity.ParentModId = value;
                        AddConditionalIsDirty();
                        OnParentModIdChanged();
                    }
                    RaisePropertyChanged(() => ParentModId);
                }
            }
        }

        public string ParentMocOriginator
        {
            get
            {
                return Entity == null ? default(string) : Entity.ParentMocOriginator;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentMocOriginatorChanging(ref value);
                    if (!object.Equals(Entity.ParentMocOriginator, value))
                    {
                        Entity.ParentMocOriginator = value;
                        AddConditionalIsDirty();
                        OnParentMocOriginatorChanged();
                    }
                    RaisePropertyChanged(() => ParentMocOriginator);
                }
            }
        }

        public Int32? ParentMocReferenceNumber
        {
            get
            {
                // The same nullable comparison as OffHirePeriod applies here: null over null is no
                // change, while any number over null is a change.
                return Entity == null ? default(Int32?) : Entity.ParentMocReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentMocReferenceNumberChanging(ref value);
                    if (!object.Equals(Entity.ParentMocReferenceNumber, value))
                    {
                        Entity.ParentMocReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnParentMocReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => ParentMocReferenceNumber);
                }
            }
        }

        public string StatusShortCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusShortCodeChanging(ref value);
                    if (!object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                        OnStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public string ReasonForReOpen
        {
            get
            {
                return Entity == null ? default(string) : Entity.ReasonForReOpen;
            }
            set
            {
                if (Entity != null)
                {
                    OnReasonForReOpenChanging(ref value);
                    if (!object.Equals(Entity.ReasonForReOpen, value))
                    {
                        Entity.ReasonForReOpen = value;
                        AddConditionalIsDirty();
                        OnReasonForReOpenChanged();
                    }
                    RaisePropertyChanged(() => ReasonForReOpen);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                // IsActive has no rule in either rule set, and OnInitialised does not set it.
                return Entity == null ? default(bool) : Entity.IsActive;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Used for an existing entry. The third base argument is false here and true in the other
        /// constructor, where a fresh MOCLibraryDetail is passed. Date validation is off unless
        /// requested.
        /// </summary>
        public MOCLibraryDetailViewModel(MOCLibraryDetail entity, INavigationContext context, bool isStartMarkingDirty, bool _canValidateDates = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This must be set before OnInitialised, because AddPropertyValidation reads it once
            // to choose the rule set. The parameter name shadows the field of the same name, so
            // "this" refers to the property.
            this.CanValidateDates = _canValidateDates;
            // If the entity passed in is null, every setter called during initialisation does
            // nothing. In that case no status default is written, but the validation rules are
            // still registered.
            OnInitialised();
        }

        /// <summary>
        /// Used for a new entry. OnCreated runs before OnInitialised, so any values it sets are
        /// seen by the derivation and by the draft-status default.
        /// </summary>
        public MOCLibraryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MOCLibraryDetail(), context, true, isStartMarkingDirty,true)
        {
            OnCreated();
            OnInitialised();
        }
        
        /// <summary>
        /// Saving goes straight to the marine API with the wrapped entity, and the caller's
        /// cancellation token is passed through.
        /// </summary>
        protected override Task<UpdateResponse<MOCLibraryDetail>> ExecuteSave(MOCLibraryDetail entity, CancellationToken token)
        {
            // The task is returned without being awaited, so any fault from the data service
            // reaches whoever awaits ExecuteSave.
            return VMService.DataService.SSMarineAPI.SaveMOCLibraryDetail(entity, token);
        }

        /// <summary>
        /// Returns the base result unchanged. The rules it relies on are the ones passed to
        /// base.AddPropertyValidation during initialisation.
        /// </summary>
        public override bool Validate()
        {
            return base.Validate();
        }

        /// <summary>
        /// Runs after both constructors so loaded and new entries derive the same view state. It
        /// must finish before _isIntialized is set, so the setters it calls run while the flag is
        /// still false.
        /// </summary>
        void OnInitialised()
        {
            // Need to derive AffectedArea model count and areas. Hence some derivation is done
            AffectedAreaList = new List<MOCLibraryAttributeDetailResponse>();

            // With a null entity the affected-area and approval blocks are skipped. The later
            // blocks then read blank ModId, ApplicableForId and StatusId, and the draft write is
            // dropped by the StatusId setter.
            if (Entity != null)
            {
                // Both AttributeDetail filters compare MoaId with the key of an MOCAttribute
                // value. Rows with any other MoaId are ignored, and a null AttributeDetail leaves
                // the affected-area and approval fields at their defaults.
                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.AffectedArea)))
                {
                    // AffectedAreaList is replaced with a new list of the matching rows. The rows
                    // themselves are the same objects held in Entity.AttributeDetail.
                    AffectedAreaList = Entity.AttributeDetail.Where(y => y.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.AffectedArea)).Select(x => x).ToList();
                    // The backing field is written directly and the change is raised by hand, so
                    // AffectedAreaCount's setter is bypassed here. With three affected-area rows
                    // the count becomes 3.
                    _affectedAreaCount = Entity.AttributeDetail.Count(x => x.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.AffectedArea));
                    RaisePropertyChanged(() => AffectedAreaCount);
                    // Descriptions are joined with a bare comma and no space. Areas "Deck" and
                    // "Engine" give "Deck,Engine", and a null description adds an empty item
                    // between commas.
                    _affectedAreaDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.AffectedArea)).Select(x => x.AttributeDescription).ToList());
                    RaisePropertyChanged(() => AffectedAreaDetail);
                }

                // This check is independent of the affected-area block, so an entry may have
                // approval rows with no affected-area rows, or the other way round.
                if (Entity.AttributeDetail != null && Entity.AttributeDetail.Any(x => x.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.ApprovalRequired)))
                {
                    // Approval descriptions are joined the same way but through the property
                    // setter. ApprovalRequiredDetail stays null when no approval rows exist.
                    ApprovalRequiredDetail = string.Join(",", Entity.AttributeDetail.Where(y => y.MoaId == EnumsHelper.GetKeyValue(MOCAttribute.ApprovalRequired)).Select(x => x.AttributeDescription).ToList());
                }
            }

            // The Type-of-change choice is copied from IsTemporary only when ModId is set. A new
            // entry with no ModId keeps IsTemporaryNullable null, so the type-of-change rule
            // reports it blank until the user picks one.
            if (!string.IsNullOrWhiteSpace(ModId))
            {
                // The nullable setter writes the same value back into IsTemporary. The IsTemporary
                // setter finds no change and makes no dirty call, unless a Changing hook rewrites
                // the value.
                IsTemporaryNullable = IsTemporary;
            }

            // Both flags are set from the one stored ApplicableForId, and at most one of them can
            // be true. Each flag setter writes ApplicableForId back only when the flag becomes
            // true, and that write is the same key it was read from.
            if (!string.IsNullOrWhiteSpace(ApplicableForId))
            {
                // A stored key that matches neither Office nor Vessel leaves both flags false.
                // Even with date checks requested, the required-text rule set is then registered
                // instead of the date rules.
                ApplicableForOffice = ApplicableForId == EnumsHelper.GetKeyValue(MOCLibraryApplicableFor.Office);
                ApplicableForVessel = ApplicableForId == EnumsHelper.GetKeyValue(MOCLibraryApplicableFor.Vessel);
            }

            // Any entry without a status, new or loaded, is set to draft. Both the key and its
            // description are set so the two stay matched. These writes go through setters that
            // call AddConditionalIsDirty.
            if (string.IsNullOrWhiteSpace(StatusId))
            {
                // The key is written before the description, so StatusId's Changed hook runs while
                // Status still holds its earlier blank value.
                StatusId = EnumsHelper.GetKeyValue(MOCLibraryStatus.Draft);
                Status = EnumsHelper.GetDescription(MOCLibraryStatus.Draft);
            }

            // Rules are registered after ApplicableForOffice and ApplicableForVessel are derived,
            // because the choice of rule set depends on them. Changing those flags later does not
            // swap the registered rules.
            AddPropertyValidation();
            // Because this is set last, the flag is false during every property write above it and
            // true for every write made afterwards.
            _isIntialized = true;
        }

        /// <summary>
        /// Called once, from OnInitialised. Each rule is a lambda that reads the current property
        /// values whenever it is run, so its messages follow later edits, but the branch taken here
        /// stays fixed.
        /// </summary>
        void AddPropertyValidation()
        {
            // The two rule sets never apply together. With date checks on and either applicability
            // flag set, only the estimated dates are checked and the required text fields are not.
            if (CanValidateDates && (ApplicableForVessel||ApplicableForOffice))
            {
                // A blank start date is reported before ordering. Ordering is checked only when
                // both dates are present, so equal dates pass.
                base.AddPropertyValidation(() => EstStart, () => EstStart == null ? "Estimated Start Date cannot be blank" : EstEnd != null && EstStart > EstEnd ? "Estimated Start Date cannot be greater than Estimated End Date" : null);
                // This mirrors the start-date rule from the end side, so an inverted range marks
                // both fields invalid.
                base.AddPropertyValidation(() => EstEnd, () => EstEnd == null ? "Estimated End Date cannot be blank" : EstStart != null && EstEnd < EstStart ? "Estimated End Date cannot be less than Estimated Start Date" : null);
            }
            else
            {
                // Whitespace counts as blank, so "   " gives the blank message just as null or an
                // empty string does.
                base.AddPropertyValidation(() => ObjectOfChange, () => string.IsNullOrWhiteSpace(ObjectOfChange) ? "Object of change cannot be blank" : null);
                base.AddPropertyValidation(() => NameOfChange, () => string.IsNullOrWhiteSpace(NameOfChange) ? "Name of change cannot be blank." : null);
                base.AddPropertyValidation(() => DetailsOfChange, () => string.IsNullOrWhiteSpace(DetailsOfChange) ? "Details of change cannot be blank" : null);
                base.AddPropertyValidation(() => ReasonForChange, () => string.IsNullOrWhiteSpace(ReasonForChange) ? "Reason for change cannot be blank" : null);
                // This rule reads IsTemporaryNullable, not IsTemporary. A new entry whose
                // IsTemporary is false still fails it until the user makes a choice.
                base.AddPropertyValidation(() => IsTemporaryNullable, () => !IsTemporaryNullable.HasValue ? "Type of change cannot be blank" : null);
                // These two rules return string.Empty rather than null when valid. This differs
                // from the rules above, which return null when valid.
                base.AddPropertyValidation(() => CategoryId, () => string.IsNullOrWhiteSpace(CategoryId) ? "Category cannot be blank." : string.Empty);
                // Once either flag has written a key, unticking both flags does not clear it. This
                // rule then keeps passing.
                base.AddPropertyValidation(() => ApplicableForId, () => string.IsNullOrWhiteSpace(ApplicableForId) ? "Select atleast one applicable for" : string.Empty);
            }
        }

        /// <summary>
        /// These partial methods are declarations without bodies. If no implementing declaration
        /// exists, C# removes both the calls to them and the evaluation of their arguments. Each
        /// Changing hook takes the value by ref so it can rewrite it before the comparison.
        /// </summary>
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnInitiatedByChanging(ref string value);
        partial void OnInitiatedByChanged();
        /// <summary>
        /// Both applicability flag setters reach these hooks as well, through the ApplicableForId
        /// setter.
        /// </summary>
        partial void OnApplicableForIdChanging(ref String value);
        partial void OnApplicableForIdChanged();
        /// <summary>
        /// These hooks are reached both from the IsTemporary setter and, indirectly, from the
        /// IsTemporaryNullable setter.
        /// </summary>
        partial void OnIsTemporaryChanging(ref bool value);
        partial void OnIsTemporaryChanged();
        partial void OnObjectOfChangeChanging(ref string value);
        partial void OnObjectOfChangeChanged();
        partial void OnDetailsOfChangeChanging(ref string value);
        partial void OnDetailsOfChangeChanged();
        partial void OnReasonForChangeChanging(ref string value);
        partial void OnReasonForChangeChanged();
        /// <summary>
        /// During initialisation, a blank status reaches these hooks through the draft default in
        /// OnInitialised.
        /// </summary>
        partial void OnStatusIdChanging(ref String value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnReasonChanging(ref string value);
        partial void OnReasonChanged();
        partial void OnClosedRemarkChanging(ref string value);
        partial void OnClosedRemarkChanged();
        partial void OnPreviousModIdChanging(ref string value);
        partial void OnPreviousModIdChanged();
        partial void OnIsCopyRAChanging(ref bool value);
        partial void OnIsCopyRAChanged();
        partial void OnCategoryIdChanging(ref String value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnMoaIdTypeChanging(ref string value);
        partial void OnMoaIdTypeChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnNameOfChangeChanging(ref string value);
        partial void OnNameOfChangeChanged();
        partial void OnIsOffHireRequiredChanging(ref bool? value);
        partial void OnIsOffHireRequiredChanged();
        partial void OnOffHirePeriodChanging(ref Int32? value);
        partial void OnOffHirePeriodChanged();
        partial void OnOffHirePeriodIdChanging(ref string value);
        partial void OnOffHirePeriodIdChanged();
        partial void OnOffHirePeriodDescriptionChanging(ref string value);
        partial void OnOffHirePeriodDescriptionChanged();
        partial void OnImpactIdChanging(ref String value);
        partial void OnImpactIdChanged();
        partial void OnMocImpactDescriptionChanging(ref string value);
        partial void OnMocImpactDescriptionChanged();
        partial void OnPlannedForIdChanging(ref String value);
        partial void OnPlannedForIdChanged();
        partial void OnPlannedForDescriptionChanging(ref string value);
        partial void OnPlannedForDescriptionChanged();
        partial void OnPriorityIdChanging(ref String value);
        partial void OnPriorityIdChanged();
        partial void OnPriorityDescriptionChanging(ref string value);
        partial void OnPriorityDescriptionChanged();
        partial void OnParentModIdChanging(ref string value);
        partial void OnParentModIdChanged();
        partial void OnParentMocOriginatorChanging(ref string value);
        partial void OnParentMocOriginatorChanged();
        partial void OnParentMocReferenceNumberChanging(ref Int32? value);
        partial void OnParentMocReferenceNumberChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnReasonForReOpenChanging(ref string value);
        partial void OnReasonForReOpenChanged();
        /// <summary>
        /// The IsActive setter is the only caller of these hooks, and it calls them only while an
        /// entity is present.
        /// </summary>
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
    }
}

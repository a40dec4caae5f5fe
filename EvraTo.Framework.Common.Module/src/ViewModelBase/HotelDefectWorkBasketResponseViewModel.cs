/*
 * Presents one hotel defect work-basket record to bindings. Most properties read from the wrapped
 * entity and write straight through to it, while VesId and four derived display values live only
 * on the wrapper. Both constructors hand the record to the base wrapper and then run
 * OnInitialised, which builds Responsibility from a rank or crew name, sets IsResponsibilityNull,
 * flags IsOverDue from DueDate against today's date, and sets IsTemporaryFix from ReferenceHdwId.
 * Entity-backed setters report changes through AddConditionalIsDirty, whereas the derived and
 * wrapper-only properties never do. The derived values are taken from the record as it stands at
 * construction, so their inputs must already be on it before it is wrapped.
 */
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each entity-backed property below follows the same rules. The getter returns null or the
    /// type's default when no entity is wrapped. The setter does nothing at all when Entity is
    /// null, and no change notice is raised either. It marks the wrapper dirty only when the value
    /// actually differs under object.Equals, so nullable values compare by value and assigning null
    /// over null is not a change. It raises the change notice on every assignment, even an
    /// unchanged one.
    /// </summary>
    public class HotelDefectWorkBasketResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<HotelDefectWorkBasketResponse>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel(HotelDefectWorkBasketResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // OnInitialised runs right after the base has taken the entity, so Responsibility,
            // IsResponsibilityNull, IsOverDue and IsTemporaryFix reflect this record and today's
            // date as of construction.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel(HotelDefectWorkBasketResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The same derivation as the other constructor; this one passes isStartMarkingDirty
            // and two further flags to the base instead of relying on the base's defaults.
            OnInitialised();
        }

        /// <summary>
        /// A public field rather than an event. Nothing in this class invokes it, and assigning it
        /// replaces any handler set earlier.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Backing field for VesId, which has no entity counterpart, so the vessel id is neither
        /// stored on the record nor tracked as dirty.
        /// </summary>
        private string _vesId;
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The vessel the row belongs to, set by the list that loads it.
        /// </summary>
        public string VesId
        {
            get => _vesId;
            // Uses Set, so, unlike the entity-backed setters, assigning the same id again raises
            // no notice.
            set => Set(() => VesId, ref _vesId, value);
        }

        public String HdwId
        {
            get
            {
                // This is null both when no entity is wrapped and when the entity's own value is
                // null; callers cannot tell the two apart from this property.
                return this.Entity == null
                           ? null
                           : this.Entity.HdwId;
            }

            set
            {
                // Without an entity a value written here is dropped, so bindings will read back
                // null or the default.
                if (Entity != null)
                {
                    // Equality is checked before the write so that re-binding the same value
                    // leaves the dirty state alone.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised even when the value is unchanged, so bound views still
                    // refresh. It is not raised when there is no entity.
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public String PtrId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.PtrId;
            }

            set
            {
                if (Entity != null)
                {
                    // String comparison under Equals is ordinal and case-sensitive, so changing
                    // "abc" to "ABC" counts as a change, and so does replacing null with an empty
                    // string.
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public String SiteTypeId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.SiteTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteTypeId, value))
                    {
                        // Setting the id leaves SiteTypeDescription as it was. The two are
                        // separate entity fields, so a caller changing one must set the other
                        // itself.
                        Entity.SiteTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteTypeId);
                }
            }
        }

        public String SiteTypeDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.SiteTypeDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SiteTypeDescription);
                }
            }
        }

        public String HotelDefectNumber
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.HotelDefectNumber;
            }

            set
            {
                if (Entity != null)
                {
                    // Changing the number leaves HotelDefectNumberSortIndex as it was; the two are
                    // stored independently.
                    if (!Equals(Entity.HotelDefectNumber, value))
                    {
                        Entity.HotelDefectNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HotelDefectNumber);
                }
            }
        }

        public String DefectDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DefectDescription;
            }

            set
            {
                if (Entity != null)
                {
                    // Stored as given, with no blank or length check; an empty description is
                    // accepted and counts as a change from null.
                    if (!Equals(Entity.DefectDescription, value))
                    {
                        Entity.DefectDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectDescription);
                }
            }
        }

        public String CrewFirstName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CrewFirstName;
            }

            set
            {
                if (Entity != null)
                {
                    // OnInitialised reads this as the second part of Responsibility. With last
                    // name "Smith", setting first name "Anna" after construction leaves
                    // Responsibility as "Smith" until OnInitialised runs again.
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public String CrewMiddleName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CrewMiddleName;
            }

            set
            {
                if (Entity != null)
                {
                    // Stored and tracked like the other names, but never read when Responsibility
                    // is built.
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public String CrewLastName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CrewLastName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    // Only CrewLastName is announced; this setter raises no notice for
                    // Responsibility.
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public String EquipmentName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.EquipmentName;
            }

            set
            {
                if (Entity != null)
                {
                    // Display data only; no other member of this class reads it.
                    if (!Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        public String StatusId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.StatusId;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting the id leaves StatusShortCode and StatusDescription untouched; all
                    // three are separate entity fields.
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public String StatusShortCode
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.StatusShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        public String StatusDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.StatusDescription;
            }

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

        public String Priority
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.Priority;
            }

            set
            {
                if (Entity != null)
                {
                    // Independent of PriorityDescription further down; setting one does not change
                    // the other.
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        /// <summary>
        /// The due date drives IsOverDue, but changing it here does not update that flag.
        /// </summary>
        public Nullable<DateTime> DueDate
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<DateTime>)
                           : this.Entity.DueDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Nullable dates are compared by value, including the time part, so a change
                    // of time alone still marks the entry dirty.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public Nullable<decimal> HotelDefectNumberSortIndex
        {
            get
            {
                // Null both when no entity is wrapped and when the entity has no index, so a sort
                // on this value treats both cases alike.
                return this.Entity == null
                           ? default(Nullable<decimal>)
                           : this.Entity.HotelDefectNumberSortIndex;
            }

            set
            {
                if (Entity != null)
                {
                    // Decimal values compare by numeric value, not by scale, so replacing 1.0 with
                    // 1.00 is not a change and nothing is reported as dirty.
                    if (!Equals(Entity.HotelDefectNumberSortIndex, value))
                    {
                        Entity.HotelDefectNumberSortIndex = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HotelDefectNumberSortIndex);
                }
            }
        }

        public String PlannedForId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.PlannedForId;
            }

            set
            {
                if (Entity != null)
                {
                    // Separate from PlannedFor; the id and its text are set independently.
                    if (!Equals(Entity.PlannedForId, value))
                    {
                        Entity.PlannedForId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlannedForId);
                }
            }
        }

        public String PlannedFor
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.PlannedFor;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }

        public String CabinId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CabinId;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting a new CabinId leaves CabinName as it was; neither setter looks at
                    // the other field.
                    if (!Equals(Entity.CabinId, value))
                    {
                        Entity.CabinId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CabinId);
                }
            }
        }

        public String CabinName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CabinName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CabinName, value))
                    {
                        Entity.CabinName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CabinName);
                }
            }
        }

        public String DepId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DepId;
            }

            set
            {
                if (Entity != null)
                {
                    // The DepId, DepartmentShortCode and DepartmentName trio is distinct from
                    // DepartmentId and the DefectDepartment pair further down; writing one group
                    // never touches the other.
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public String DepartmentShortCode
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DepartmentShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public String DepartmentName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DepartmentName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public String PgrId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.PgrId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public Nullable<DateTime> WorkDoneDate
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<DateTime>)
                           : this.Entity.WorkDoneDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Unlike DueDate, this date is not read by OnInitialised, so recording work as
                    // done does not clear IsOverDue.
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        public String DefectFixTypeId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DefectFixTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Does not update DefectFixType; the id and its text are two separate entity
                    // fields.
                    if (!Equals(Entity.DefectFixTypeId, value))
                    {
                        Entity.DefectFixTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectFixTypeId);
                }
            }
        }

        public String DefectFixType
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DefectFixType;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectFixType, value))
                    {
                        Entity.DefectFixType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectFixType);
                }
            }
        }

        public String CrewId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CrewId;
            }

            set
            {
                if (Entity != null)
                {
                    // OnInitialised builds Responsibility from the name fields, not from this id,
                    // so changing only the id leaves the shown name as it was.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public Nullable<bool> IsCritical
        {
            get
            {
                // With an entity wrapped this has three states, true, false or null; null also
                // stands for no entity.
                return this.Entity == null
                           ? default(Nullable<bool>)
                           : this.Entity.IsCritical;
            }

            set
            {
                if (Entity != null)
                {
                    // Null and false differ here: assigning false over null counts as a change,
                    // while assigning false over false does not.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public String ReferenceDefectNumber
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.ReferenceDefectNumber;
            }

            set
            {
                if (Entity != null)
                {
                    // IsTemporaryFix looks only at ReferenceHdwId, so setting this number alone
                    // does not make the entry a temporary fix.
                    if (!Equals(Entity.ReferenceDefectNumber, value))
                    {
                        Entity.ReferenceDefectNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceDefectNumber);
                }
            }
        }

        /// <summary>
        /// Setting or clearing this makes the entry a temporary fix, but IsTemporaryFix is only
        /// recalculated when OnInitialised runs.
        /// </summary>
        public String ReferenceHdwId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.ReferenceHdwId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceHdwId, value))
                    {
                        Entity.ReferenceHdwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceHdwId);
                }
            }
        }

        public String Remark
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.Remark;
            }

            set
            {
                if (Entity != null)
                {
                    // Whitespace is significant, so "ok" and "ok " differ, and adding a trailing
                    // space reports the entry as dirty.
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public String IndicationTypeId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.IndicationTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        /// <summary>
        /// Together with RankDescription, this decides whether Responsibility shows a rank or a
        /// crew name.
        /// </summary>
        public String HjbId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.HjbId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        public String RankShortCode
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.RankShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    // Not read by OnInitialised; only RankDescription appears in Responsibility.
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public String RankDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.RankDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public Nullable<Int32> RescheduleCount
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<Int32>)
                           : this.Entity.RescheduleCount;
            }

            set
            {
                if (Entity != null)
                {
                    // Null and 0 differ under Equals, so setting 0 on an entry with no count
                    // reports a change; the wrapper never increments this value itself.
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        public String JobIntervalTypeId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.JobIntervalTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public String FrequencyTypeId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.FrequencyTypeId;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting the type leaves FrequencyValue, FrequencyShortCode and
                    // FrequencyDescription unchanged.
                    if (!Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }

        public Nullable<Int32> FrequencyValue
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<Int32>)
                           : this.Entity.FrequencyValue;
            }

            set
            {
                if (Entity != null)
                {
                    // No range check is made; any int, including zero or a negative value, is
                    // stored as given.
                    if (!Equals(Entity.FrequencyValue, value))
                    {
                        Entity.FrequencyValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyValue);
                }
            }
        }

        /// <summary>
        /// A non-nullable flag, so with no entity it reads as false.
        /// </summary>
        public Boolean IsDoNotDisturb
        {
            get
            {
                return this.Entity == null
                           ? default(Boolean)
                           : this.Entity.IsDoNotDisturb;
            }

            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed for Equals, so setting true over true is not a change
                    // and the dirty state is left alone.
                    if (!Equals(Entity.IsDoNotDisturb, value))
                    {
                        Entity.IsDoNotDisturb = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDoNotDisturb);
                }
            }
        }

        public Nullable<DateTime> FixAfter
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<DateTime>)
                           : this.Entity.FixAfter;
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime comparison uses only the tick count, so two values with the same
                    // clock reading but a different Kind, local versus UTC, count as equal and
                    // nothing is reported as dirty.
                    if (!Equals(Entity.FixAfter, value))
                    {
                        Entity.FixAfter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FixAfter);
                }
            }
        }

        public String DNDDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DNDDescription;
            }

            set
            {
                if (Entity != null)
                {
                    // Not kept in step with IsDoNotDisturb; clearing the flag leaves this text as
                    // it was.
                    if (!Equals(Entity.DNDDescription, value))
                    {
                        Entity.DNDDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DNDDescription);
                }
            }
        }

        public String FrequencyShortCode
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.FrequencyShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyShortCode, value))
                    {
                        Entity.FrequencyShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyShortCode);
                }
            }
        }

        public String FrequencyDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.FrequencyDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FrequencyDescription, value))
                    {
                        Entity.FrequencyDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FrequencyDescription);
                }
            }
        }

        public String DepartmentId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DepartmentId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public String DefectDepartmentShortCode
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DefectDepartmentShortCode;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectDepartmentShortCode, value))
                    {
                        Entity.DefectDepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectDepartmentShortCode);
                }
            }
        }

        public String DefectDepartmentName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.DefectDepartmentName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectDepartmentName, value))
                    {
                        Entity.DefectDepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DefectDepartmentName);
                }
            }
        }

        public String PriorityDescription
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.PriorityDescription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityDescription, value))
                    {
                        Entity.PriorityDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PriorityDescription);
                }
            }
        }

        public String CrewIdTp
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CrewIdTp;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        public Nullable<DateTime> DateRaised
        {
            get
            {
                return this.Entity == null
                           ? default(Nullable<DateTime>)
                           : this.Entity.DateRaised;
            }

            set
            {
                if (Entity != null)
                {
                    // Not read by OnInitialised; IsOverDue depends on DueDate only, whatever the
                    // raised date is.
                    if (!Equals(Entity.DateRaised, value))
                    {
                        Entity.DateRaised = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateRaised);
                }
            }
        }

        public String ComponentPosition
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.ComponentPosition;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        public String CreatedById
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CreatedById;
            }

            set
            {
                if (Entity != null)
                {
                    // Setting the id leaves CreatedByName, CreatedByRoleId and CreatedByRoleName
                    // as they are.
                    if (!Equals(Entity.CreatedById, value))
                    {
                        Entity.CreatedById = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedById);
                }
            }
        }

        public String CreatedByName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CreatedByName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        public String CreatedByRoleId
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CreatedByRoleId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByRoleId, value))
                    {
                        Entity.CreatedByRoleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedByRoleId);
                }
            }
        }

        public String CreatedByRoleName
        {
            get
            {
                return this.Entity == null
                           ? null
                           : this.Entity.CreatedByRoleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByRoleName, value))
                    {
                        Entity.CreatedByRoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedByRoleName);
                }
            }
        }

        /// <summary>
        /// A non-nullable count, so with no entity it reads as 0.
        /// </summary>
        public Int32 LinkedRequisitionCount
        {
            get
            {
                return this.Entity == null
                           ? default(Int32)
                           : this.Entity.LinkedRequisitionCount;
            }

            set
            {
                if (Entity != null)
                {
                    // The count is boxed for comparison, so writing the same count again is not a
                    // change; no lower bound is checked, so a negative count is stored as given.
                    if (!Equals(Entity.LinkedRequisitionCount, value))
                    {
                        Entity.LinkedRequisitionCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LinkedRequisitionCount);
                }
            }
        }


        /// <summary>
        /// Derives the display-only fields Responsibility, IsResponsibilityNull, IsOverDue and
        /// IsTemporaryFix from the wrapped entity. It reads only the wrapper properties, so with a
        /// null Entity every input is null or default and the result is an empty responsibility,
        /// not overdue and not a temporary fix. Nothing in this class calls it, and the derived
        /// fields are not refreshed when the properties they read change, so after an edit they
        /// keep the values from the last call until it runs again.
        /// </summary>
        private void OnInitialised()
        {
            // Start from an empty string rather than null so that the appends below always have
            // something to concatenate onto, and a second call never carries over text from the
            // previous one.
            Responsibility = "";
            // When the entry has an HjbId and a rank description, the rank description alone is
            // shown and the crew name is ignored. If either is blank or whitespace, the crew name
            // is used instead, even when the other value is present.
            if (!string.IsNullOrWhiteSpace(HjbId) && !string.IsNullOrWhiteSpace(RankDescription))
            {
                // The description is copied unchanged, so surrounding spaces remain; " Bosun " is
                // shown with its spaces, because the blank test does not trim.
                Responsibility = RankDescription;
            }
            else
            {
                // Builds "Last, First". With only a last name it gives "Last", with only a first
                // name "First", and with neither the result stays empty. For example, last "Smith"
                // and first "Anna" give "Smith, Anna". The middle name is never included.
                if (!string.IsNullOrWhiteSpace(CrewLastName))
                {
                    // Names are appended untrimmed, so a last name of " Smith" and a first name of
                    // "Anna" give " Smith, Anna".
                    Responsibility += CrewLastName;
                }
                // The separator is added only when both parts will be written, so a lone name
                // never gets a leading or trailing ", ".
                if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    // Each += is a separate property assignment that raises its own notice, so
                    // building "Smith, Anna" sends four Responsibility notices: "", "Smith",
                    // "Smith, " and "Smith, Anna"; the rank path sends two.
                    Responsibility += ", ";
                }
                if (!string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    Responsibility += CrewFirstName;
                }
            }
            // Set after Responsibility is fully built, so the flag matches the final text. An
            // all-whitespace rank or name never reaches Responsibility, so this is true only when
            // no usable value was found.
            IsResponsibilityNull = string.IsNullOrWhiteSpace(Responsibility);

            // Compares calendar dates only, using local time, so a defect due today is not overdue
            // until tomorrow. For example, due on the 4th at 23:00 and checked on the 4th at 23:30
            // is not overdue, while the same item checked on the 5th at 00:01 is. A null DueDate
            // never counts as overdue.
            if (DueDate.HasValue && DueDate.Value.Date < DateTime.Now.Date)
            {
                // This only ever sets the flag to true. If the method runs again after DueDate
                // moves into the future, IsOverDue keeps a true value from an earlier run.
                IsOverDue = true;
            }
            // An entry counts as a temporary fix exactly when it points at another defect through
            // ReferenceHdwId. Null, empty or whitespace ids give false.
            IsTemporaryFix = !string.IsNullOrWhiteSpace(ReferenceHdwId);
        }


        /// <summary>
        /// Defaults to false; both constructors overwrite it through OnInitialised.
        /// </summary>
        private bool _isResponsibilityNull;
        /// <summary>
        /// True when no rank or crew name was available to show. It is set only by OnInitialised or
        /// by callers, and is not tied to later changes of Responsibility.
        /// </summary>
        public bool IsResponsibilityNull
        {
            get
            {
                return _isResponsibilityNull;
            }
            // Raises a change notice on every assignment, even when the value is the same, and
            // does not mark the entry dirty because the value is derived.
            set
            {
                _isResponsibilityNull = value;
                RaisePropertyChanged(() => IsResponsibilityNull);
            }
        }

        private string _responsibility;
        /// <summary>
        /// Derived display text that is not stored on the entity. Setting it does not mark the
        /// wrapper dirty and does not update IsResponsibilityNull.
        /// </summary>
        public string Responsibility
        {
            get
            {
                return _responsibility;
            }
            set
            {
                // Any string, including null, is stored as given, and a null set here reads back
                // as null, although OnInitialised itself never leaves it null.
                _responsibility = value;
                RaisePropertyChanged(() => Responsibility);
            }
        }

        private bool _isOverDue;
        /// <summary>
        /// Set by OnInitialised when the due date lies before today. A plain setter, so callers may
        /// override it and no dirty state is recorded.
        /// </summary>
        public bool IsOverDue
        {
  		    get
            {
                return _isOverDue;
            }
            set
            {
                // The date test uses DateTime.Now at the time of the call. A wrapper built at
                // 23:59 for an item due that same day keeps false after midnight until the flag is
                // set again.
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        private bool _isTemporaryFix;
        /// <summary>
        /// Mirrors whether ReferenceHdwId was set at the last OnInitialised. It is not persisted to
        /// the entity.
        /// </summary>
        public bool IsTemporaryFix
        {
            get
            {
                return _isTemporaryFix;
            }
            set
            {
                // Assigning this leaves ReferenceHdwId unchanged, so setting it to true on an
                // entry without an id makes the flag and the id disagree.
                _isTemporaryFix = value;
                RaisePropertyChanged(() => IsTemporaryFix);
            }
        }
    }
}

/*
 * Wraps a HotelDefectMaintenanceHistoryResponse entity so a view can bind to it. Most properties
 * pass reads and writes through to the wrapped Entity, mark the wrapper dirty only when a value
 * really changes, and then raise a change notification. The entity constructor runs OnInitialised
 * once, which derives four display values from the entity's fields: Responsibility, IsOverDue,
 * IsTemporaryFix and HdmOrPmsComponentName. These derived values are held in private fields, not
 * written back to the entity, and are not recomputed when the underlying properties are later set.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectMaintenanceHistoryResponseViewModel : BaseEntityWrapper<HotelDefectMaintenanceHistoryResponse>
    {
        /// <summary>
        /// OnInitialised is not run here, so the derived display values keep their field defaults:
        /// Responsibility and HdmOrPmsComponentName stay null, and IsOverDue and IsTemporaryFix
        /// stay false.
        /// </summary>
        public HotelDefectMaintenanceHistoryResponseViewModel()
        {
        }

        /// <summary>
        /// The entity and context go to the base wrapper first, so that Entity is available when
        /// OnInitialised reads it through the property getters below.
        /// </summary>
        public HotelDefectMaintenanceHistoryResponseViewModel(HotelDefectMaintenanceHistoryResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public Action OnSelected;
        private bool _isSelected;
        /// <summary>
        /// Backing fields for the values derived in OnInitialised. They live only in the wrapper,
        /// so setting them never calls AddConditionalIsDirty or changes the entity.
        /// </summary>
        private string _responsibility;
        private bool _isOverDue;

        private bool _isTemporaryFix;
        private string _hdmOrPmsComponentName;

        #region HotelDefectMaintenanceHistoryResponse

        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter yields null (or an
        /// empty nullable) when there is no entity, and the setter silently ignores writes in that
        /// case without raising a notification. A value equal to the current one, as judged by
        /// object.Equals, skips the dirty marking, but the notification is still raised.
        /// </summary>
        public string HdwId
        {
            get => Entity?.HdwId;
            set
            {
                // Without this guard the assignment below would throw on a null Entity; returning
                // early also means bindings get no notification for the ignored write.
                if (Entity == null) return;
                if (!Equals(Entity.HdwId, value))
                {
                    Entity.HdwId = value;
                    // This is reached only when the value differs, so writing back the value just
                    // read never flags the record as changed.
                    AddConditionalIsDirty();
                }

                // Raised outside the equality check: setting HdwId to "A" when it already holds
                // "A" still notifies bindings, though nothing is marked dirty.
                RaisePropertyChanged(() => HdwId);
            }
        }

        public string HrwId
        {
            get => Entity?.HrwId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HrwId, value))
                {
                    Entity.HrwId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HrwId);
            }
        }

        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PtrId);
            }
        }

        public string HotelDefectNumber
        {
            get => Entity?.HotelDefectNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HotelDefectNumber, value))
                {
                    Entity.HotelDefectNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HotelDefectNumber);
            }
        }

        public string DefectDescription
        {
            get => Entity?.DefectDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectDescription, value))
                {
                    Entity.DefectDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectDescription);
            }
        }

        /// <summary>
        /// CrewFirstName, together with CrewLastName below, builds Responsibility in OnInitialised
        /// when no job and rank pair is present; changing either later leaves Responsibility as it
        /// was.
        /// </summary>
        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewFirstName, value))
                {
                    Entity.CrewFirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewFirstName);
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewMiddleName);
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewLastName);
            }
        }

        public string EquipmentName
        {
            get => Entity?.EquipmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EquipmentName, value))
                {
                    Entity.EquipmentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EquipmentName);
            }
        }

        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusId);
            }
        }

        public string StatusShortCode
        {
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusDescription, value))
                {
                    Entity.StatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// For DateTime? the Equals check compares by value, including the time of day, and two
        /// nulls count as equal. IsOverDue is derived from this value only at construction, so
        /// setting DueDate here does not update it.
        /// </summary>
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity == null) return;
                // Equals boxes both nullable values; an empty nullable boxes to null, so null
                // compared with null is treated as unchanged and skips the dirty marking.
                if (!Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DueDate);
            }
        }

        public string CabinId
        {
            get => Entity?.CabinId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CabinId, value))
                {
                    Entity.CabinId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CabinId);
            }
        }

        public string CabinName
        {
            get => Entity?.CabinName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CabinName, value))
                {
                    Entity.CabinName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CabinName);
            }
        }


        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepId, value))
                {
                    Entity.DepId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepId);
            }
        }

        public string DepartmentShortCode
        {
            get => Entity?.DepartmentShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentShortCode, value))
                {
                    Entity.DepartmentShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentShortCode);
            }
        }

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentName, value))
                {
                    Entity.DepartmentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentName);
            }
        }

        public string PgrId
        {
            get => Entity?.PgrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PgrId);
            }
        }

        /// <summary>
        /// A nullable flag, so the entity can hold true, false or no value, and the getter returns
        /// no value when there is no entity.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCritical);
            }
        }

        public DateTime? ClosedDate
        {
            get => Entity?.ClosedDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ClosedDate, value))
                {
                    Entity.ClosedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ClosedDate);
            }
        }

        /// <summary>
        /// IsTemporaryFix is computed from this ID once, in OnInitialised; assigning a new ID
        /// through this setter does not refresh IsTemporaryFix.
        /// </summary>
        public string DefectFixTypeId
        {
            get => Entity?.DefectFixTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectFixTypeId, value))
                {
                    Entity.DefectFixTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectFixTypeId);
            }
        }

        public string DefectFixType
        {
            get => Entity?.DefectFixType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectFixType, value))
                {
                    Entity.DefectFixType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectFixType);
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }

        public string ReferenceDefectNumber
        {
            get => Entity?.ReferenceDefectNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ReferenceDefectNumber, value))
                {
                    Entity.ReferenceDefectNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReferenceDefectNumber);
            }
        }

        public string IndicationTypeId
        {
            get => Entity?.IndicationTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IndicationTypeId, value))
                {
                    Entity.IndicationTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IndicationTypeId);
            }
        }

        /// <summary>
        /// HjbId is read in OnInitialised: a non-blank HjbId together with a non-blank
        /// RankDescription makes the rank description the Responsibility text.
        /// </summary>
        public string HjbId
        {
            get => Entity?.HjbId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HjbId, value))
                {
                    Entity.HjbId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HjbId);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankDescription);
            }
        }

        public string ReferenceHotelDefectId
        {
            get => Entity?.ReferenceHotelDefectId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ReferenceHotelDefectId, value))
                {
                    Entity.ReferenceHotelDefectId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReferenceHotelDefectId);
            }
        }

        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DepartmentId, value))
                {
                    Entity.DepartmentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentId);
            }
        }

        public string DefectDepartmentShortCode
        {
            get => Entity?.DefectDepartmentShortCode;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectDepartmentShortCode, value))
                {
                    Entity.DefectDepartmentShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectDepartmentShortCode);
            }
        }

        public string DefectDepartmentName
        {
            get => Entity?.DefectDepartmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DefectDepartmentName, value))
                {
                    Entity.DefectDepartmentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DefectDepartmentName);
            }
        }

        public string PriorityDescription
        {
            get => Entity?.PriorityDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PriorityDescription, value))
                {
                    Entity.PriorityDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PriorityDescription);
            }
        }

        public DateTime? DateRaised
        {
            get => Entity?.DateRaised;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DateRaised, value))
                {
                    Entity.DateRaised = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DateRaised);
            }
        }

        /// <summary>
        /// OnInitialised checks whether PMSPtrId is blank to decide between EquipmentName and
        /// PMSEquipmentName for HdmOrPmsComponentName.
        /// </summary>
        public string PMSPtrId
        {
            get => Entity?.PMSPtrId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PMSPtrId, value))
                {
                    Entity.PMSPtrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PMSPtrId);
            }
        }

        public string PMSEquipmentName
        {
            get => Entity?.PMSEquipmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PMSEquipmentName, value))
                {
                    Entity.PMSEquipmentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PMSEquipmentName);
            }
        }

        /// <summary>
        /// Computes the display values from the current entity fields. Responsibility prefers the
        /// rank description when both HjbId and RankDescription are non-blank; otherwise it is
        /// built as "Last, First" from the crew names. IsOverDue compares calendar dates only,
        /// IsTemporaryFix matches the fix type ID against the key for the Temporary fix type, and
        /// the component name picks the planned maintenance name when a PMS pointer exists. Each
        /// assignment through a public setter raises its own notification.
        /// </summary>
        private void OnInitialised()
        {
            // Starting from an empty string means that when neither branch adds text,
            // Responsibility ends up "" instead of keeping a previous value or null.
            Responsibility = "";
            if (!string.IsNullOrWhiteSpace(HjbId) && !string.IsNullOrWhiteSpace(RankDescription))
            {
                // Crew names are ignored in this branch. With HjbId "J" and RankDescription "R",
                // Responsibility is "R" whatever the crew names are.
                Responsibility = RankDescription;
            }
            else
            {
                // Each name part is appended on its own: last "L" and first "F" give "L, F", only
                // "L" gives "L", only "F" gives "F", and neither leaves "". Whitespace-only names
                // count as blank and are left out.
                if (!string.IsNullOrWhiteSpace(CrewLastName))
                {
                    Responsibility += CrewLastName;
                }

                // The separator is added only when both names are present, so a single name never
                // gets a stray leading or trailing comma.
                if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    Responsibility += ", ";
                }

                if (!string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    Responsibility += CrewFirstName;
                }
            }

            // Only the date parts are compared, against local today: a due date of yesterday at
            // any hour counts as overdue, and one of today at any hour does not. An empty DueDate
            // never counts as overdue.
            if (DueDate != null && DueDate.Value.Date < DateTime.Now.Date)
            {
                // This only ever sets true; the false case relies on the field's default, since
                // OnInitialised runs once from the constructor.
                IsOverDue = true;
            }
            
            // Plain string equality, so the comparison is ordinal and case-sensitive. A null
            // DefectFixTypeId is not a temporary fix unless the helper's key for Temporary is also
            // null.
            IsTemporaryFix = DefectFixTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Vessel.DefectFixType>(EvraTo.DataServices.Shared.Enumerations.Vessel.DefectFixType.Temporary);

            // The field is written directly and the notification raised by hand. A blank PMSPtrId
            // selects EquipmentName; otherwise PMSEquipmentName is used, even if that name itself
            // is null or empty.
            _hdmOrPmsComponentName = string.IsNullOrWhiteSpace(PMSPtrId) ? EquipmentName : PMSEquipmentName;
            RaisePropertyChanged(() => HdmOrPmsComponentName);
        }

        #endregion

        /// <summary>
        /// Derived display text filled by OnInitialised. The setter always notifies, with no
        /// equality check, and never touches the entity or the dirty state.
        /// </summary>
        public string Responsibility
        {
            get { return _responsibility; }
            set
            {
                _responsibility = value;
                RaisePropertyChanged(() => Responsibility);
            }
        }

        /// <summary>
        /// True only when OnInitialised found a due date before today. Callers can overwrite it,
        /// and the value is not kept in step with later DueDate changes.
        /// </summary>
        public bool IsOverDue
        {
            get { return _isOverDue; }
            set
            {
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        /// <summary>
        /// Reflects whether DefectFixTypeId matched the Temporary key at construction; the setter
        /// stores any value given and notifies without checking for a change.
        /// </summary>
        public bool IsTemporaryFix
        {
            get { return _isTemporaryFix; }
            set
            {
                _isTemporaryFix = value;
                RaisePropertyChanged(() => IsTemporaryFix);
            }
        }

        /// <summary>
        /// Holds the component name chosen in OnInitialised, either EquipmentName or
        /// PMSEquipmentName. Setting it replaces the displayed name without changing either source
        /// field on the entity.
        /// </summary>
        public string HdmOrPmsComponentName
        {
            get { return _hdmOrPmsComponentName; }
            set
            {
                _hdmOrPmsComponentName = value;
                RaisePropertyChanged(() => HdmOrPmsComponentName);
            }
        }
    }
}

/*
 * Presents one hotel defect work basket record as a bindable row. Most properties read from and
 * write through to the wrapped HotelDefectWorkBasketResponse entity, mark the wrapper dirty on a
 * real change and raise PropertyChanged. A few row-only values (VesId, IsSelected, Responsibility,
 * IsOverDue, IsTemporaryFix, HdmOrPmsComponentName, DamageFormLabel) live in fields and are never
 * written to the entity. OnInitialised derives the display values once, and only the constructor
 * that takes just a navigation context and a dirty flag calls it. Two lazily built commands open
 * the linked requisitions dialog and the technical defect form, and Cleanup drops the callback and
 * the cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Schema;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.Model.Graphics;
using Telerik.Windows.DragDrop;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HotelDefectWorkBasketResponseViewModel : BaseEntityWrapper<HotelDefectWorkBasketResponse>
    {
        /// <summary>
        /// Wraps a new, empty record without a navigation context.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel()
        {
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel(HotelDefectWorkBasketResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel(HotelDefectWorkBasketResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Properties region
        /// <summary>
        /// Called only when IsSelected actually changes value, not when the same value is set
        /// again.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Backing field for VesId. The row holds it itself, not the entity, so both commands pass
        /// whatever the owner last set here, or null if it was never set.
        /// </summary>
        string _vesId;
        /// <summary>
        /// Set compares with the current value and raises PropertyChanged only when the value
        /// differs. Unlike the entity-backed properties below, a change here does not mark the
        /// wrapper dirty.
        /// </summary>
        public string VesId
        {
            get => _vesId;
            // The lambda form of Set takes the property name from the expression, so the
            // notification name stays in step if the property is renamed.
            set => Set(() => VesId, ref _vesId, value);

        }

        /// <summary>
        /// Backing field for the selection state. It starts false, and only the IsSelected setter
        /// changes it.
        /// </summary>
        bool _isSelected;
        /// <summary>
        /// Set has already stored the field and raised PropertyChanged when OnSelected runs, so the
        /// callback reads the new selection value.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Set returns false when the new value equals the old one, which keeps OnSelected
                // from firing twice for one selection.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The null-conditional call makes the callback optional. With none assigned, a
                    // selection change only raises PropertyChanged.
                    OnSelected?.Invoke();
                }
            }
        }

        /// <summary>
        /// Backing field for IsResponsibilityNull, which OnInitialised writes once from the
        /// composed Responsibility text.
        /// </summary>
        bool _isResponsibilityNull;
        /// <summary>
        /// OnInitialised sets this together with Responsibility. It is not kept in step if
        /// Responsibility is set again later.
        /// </summary>
        public bool IsResponsibilityNull
        {
            get => _isResponsibilityNull;
            set => Set(() => IsResponsibilityNull, ref _isResponsibilityNull, value);

        }

        /// <summary>
        /// Backing field for the composed responsibility text. OnInitialised resets it to an empty
        /// string before building it.
        /// </summary>
        string _responsibility;
        /// <summary>
        /// Holds either the rank description or the crew name as "Last, First". The middle name is
        /// never included.
        /// </summary>
        public string Responsibility
        {
            get => _responsibility;
            set => Set(() => Responsibility, ref _responsibility, value);
        }
        /// <summary>
        /// Backing field for IsOverDue. It stays false until OnInitialised finds a due date before
        /// today.
        /// </summary>
        bool _isOverDue;
        /// <summary>
        /// The result depends on the local clock when the row was built. A row kept open past
        /// midnight is not re-evaluated.
        /// </summary>
        public bool IsOverDue
        {
            get => _isOverDue;
            set => Set(() => IsOverDue, ref _isOverDue, value);
        }

        /// <summary>
        /// Backing field for IsTemporaryFix, written once by OnInitialised.
        /// </summary>
        bool _isTemporaryFix;
        /// <summary>
        /// Derived only from ReferenceHdwId: any non-blank reference marks the row as a temporary
        /// fix, whatever the DefectFixType fields hold.
        /// </summary>
        public bool IsTemporaryFix
        {
            get => _isTemporaryFix;
            set => Set(() => IsTemporaryFix, ref _isTemporaryFix, value);
        }
        
        /// <summary>
        /// Backing field for the component name shown for the row.
        /// </summary>
        string _hdmOrPmsComponentName;
        /// <summary>
        /// OnInitialised chooses it once between PMSEquipmentName and EquipmentName. Later changes
        /// to either name or to PMSPtrId do not update it.
        /// </summary>
        public string HdmOrPmsComponentName
        {
            get => _hdmOrPmsComponentName;
            set => Set(() => HdmOrPmsComponentName, ref _hdmOrPmsComponentName, value);
        }

        /// <summary>
        /// Backing field for the label passed to the technical defect form.
        /// </summary>
        string _damageFormLabel;
        /// <summary>
        /// Null until the technical defect details command first runs. GetDamageFormLabel then sets
        /// it again on every run, so a changed global setting is picked up the next time.
        /// </summary>
        public string DamageFormLabel
        {
            get => _damageFormLabel;
            set => Set(() => DamageFormLabel, ref _damageFormLabel, value);
        }
        #region Hdw Related properties

        /// <summary>
        /// Id of the hotel defect work. It becomes the SourceId of the requisition link and the
        /// hdwId passed to the technical defect form.
        /// </summary>
        public string HdwId
        {
            // Every wrapped property reads from Entity and returns the type default while no
            // entity is attached. Its setter then does nothing and raises no change notification.
            get => Entity != null ? Entity.HdwId : default;
            set
            {
                if (Entity != null)
                {
                    // The partial hook may rewrite the incoming value before it is compared with
                    // the stored one.
                    OnHdwIdChanging(ref value);
                    // The entity is marked dirty and the changed hook runs only on a real change,
                    // but PropertyChanged is raised even when the value is equal.
                    if (!object.Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        // Runs after the entity holds the new value and before the changed hook,
                        // so that hook sees the stored value with the base wrapper's dirty marking
                        // already applied.
                        AddConditionalIsDirty();
                        OnHdwIdChanged();
                    }
                    // The lambda resolves to the property name, so the notification name follows
                    // the property if it is renamed.
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string PtrId
        {
            get => Entity != null ? Entity.PtrId : default;
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    // object.Equals compares strings by value, so writing an equal copy of the
                    // text is no change. Null and an empty string count as different values, and
                    // either one replacing the other marks the row dirty.
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// When non-blank, OnInitialised shows PMSEquipmentName instead of EquipmentName. It is
        /// also the ptrId passed to the technical defect form.
        /// </summary>
        public string PMSPtrId
        {
            get => Entity != null ? Entity.PMSPtrId : default;
            set
            {
                if (Entity != null)
                {
                    OnPMSPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PMSPtrId, value))
                    {
                        Entity.PMSPtrId = value;
                        AddConditionalIsDirty();
                        OnPMSPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PMSPtrId);
                }
            }
        }

        /// <summary>
        /// SiteTypeId and SiteTypeDescription are separate entity fields. Writing the id does not
        /// look up or refresh the description.
        /// </summary>
        public string SiteTypeId
        {
            get => Entity != null ? Entity.SiteTypeId : default;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison. If it maps the incoming value to the
                    // one already stored, the write changes nothing and only the PropertyChanged
                    // notification remains.
                    OnSiteTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeId, value))
                    {
                        Entity.SiteTypeId = value;
                        AddConditionalIsDirty();
                        OnSiteTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeId);
                }
            }
        }

        public string SiteTypeDescription
        {
            get => Entity != null ? Entity.SiteTypeDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                        OnSiteTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeDescription);
                }
            }
        }

        /// <summary>
        /// As a string, this number sorts as text. HotelDefectNumberSortIndex carries a decimal
        /// that sorts numerically.
        /// </summary>
        public string HotelDefectNumber
        {
            get => Entity != null ? Entity.HotelDefectNumber : default;
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectNumberChanging(ref value);
                    if (!object.Equals(Entity.HotelDefectNumber, value))
                    {
                        Entity.HotelDefectNumber = value;
                        AddConditionalIsDirty();
                        OnHotelDefectNumberChanged();
                    }
                    RaisePropertyChanged(() => HotelDefectNumber);
                }
            }
        }

        /// <summary>
        /// Free text is stored as given unless the changing hook rewrites it. No trimming or length
        /// check happens here, so whitespace-only input is kept.
        /// </summary>
        public string DefectDescription
        {
            get => Entity != null ? Entity.DefectDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnDefectDescriptionChanging(ref value);
                    if (!object.Equals(Entity.DefectDescription, value))
                    {
                        Entity.DefectDescription = value;
                        AddConditionalIsDirty();
                        OnDefectDescriptionChanged();
                    }
                    RaisePropertyChanged(() => DefectDescription);
                }
            }
        }

        /// <summary>
        /// Second part of the composed Responsibility. It is used only when it is non-blank and
        /// only when the planning job rank does not take precedence.
        /// </summary>
        public string CrewFirstName
        {
            get => Entity != null ? Entity.CrewFirstName : default;
            set
            {
                if (Entity != null)
                {
                    OnCrewFirstNameChanging(ref value);
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                        OnCrewFirstNameChanged();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        /// <summary>
        /// Not part of the composed Responsibility text, which uses only the last and first names.
        /// </summary>
        public string CrewMiddleName
        {
            get => Entity != null ? Entity.CrewMiddleName : default;
            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// First part of the composed Responsibility, followed by ", " only when a first name is
        /// also present.
        /// </summary>
        public string CrewLastName
        {
            get => Entity != null ? Entity.CrewLastName : default;
            set
            {
                if (Entity != null)
                {
                    OnCrewLastNameChanging(ref value);
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Shown as HdmOrPmsComponentName when PMSPtrId is blank at the time the row is built.
        /// </summary>
        public string EquipmentName
        {
            get => Entity != null ? Entity.EquipmentName : default;
            set
            {
                if (Entity != null)
                {
                    OnEquipmentNameChanging(ref value);
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                        OnEquipmentNameChanged();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        /// <summary>
        /// The status id, short code and description are three separate entity fields. Setting the
        /// id does not refresh the other two.
        /// </summary>
        public string StatusId
        {
            get => Entity != null ? Entity.StatusId : default;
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

        public string StatusShortCode
        {
            get => Entity != null ? Entity.StatusShortCode : default;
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

        public string StatusDescription
        {
            get => Entity != null ? Entity.StatusDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Priority and PriorityDescription are independent strings, and this class does not map
        /// one to the other.
        /// </summary>
        public string Priority
        {
            get => Entity != null ? Entity.Priority : default;
            set
            {
                if (Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this for IsOverDue. A later change marks the row dirty but leaves
        /// IsOverDue as it was.
        /// </summary>
        public DateTime? DueDate
        {
            get => Entity != null ? Entity.DueDate : default;
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    // object.Equals on boxed DateTime? values treats two nulls as equal and
                    // otherwise compares the full date and time. Moving only the time within the
                    // same day therefore still counts as a change.
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// A decimal value sorts numerically, unlike the string HotelDefectNumber, where "10"
        /// orders before "9". With no entity it reads null.
        /// </summary>
        public decimal? HotelDefectNumberSortIndex
        {
            get => Entity != null ? Entity.HotelDefectNumberSortIndex : default;
            set
            {
                if (Entity != null)
                {
                    OnHotelDefectNumberSortIndexChanging(ref value);
                    if (!object.Equals(Entity.HotelDefectNumberSortIndex, value))
                    {
                        Entity.HotelDefectNumberSortIndex = value;
                        AddConditionalIsDirty();
                        OnHotelDefectNumberSortIndexChanged();
                    }
                    RaisePropertyChanged(() => HotelDefectNumberSortIndex);
                }
            }
        }

        /// <summary>
        /// PlannedForId and PlannedFor are set independently. Changing the id leaves the PlannedFor
        /// text as it was.
        /// </summary>
        public string PlannedForId
        {
            get => Entity != null ? Entity.PlannedForId : default;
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

        public string PlannedFor
        {
            get => Entity != null ? Entity.PlannedFor : default;
            set
            {
                if (Entity != null)
                {
                    OnPlannedForChanging(ref value);
                    if (!object.Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                        OnPlannedForChanged();
                    }
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }

        public string CabinId
        {
            get => Entity != null ? Entity.CabinId : default;
            set
            {
                if (Entity != null)
                {
                    OnCabinIdChanging(ref value);
                    if (!object.Equals(Entity.CabinId, value))
                    {
                        Entity.CabinId = value;
                        AddConditionalIsDirty();
                        OnCabinIdChanged();
                    }
                    RaisePropertyChanged(() => CabinId);
                }
            }
        }

        /// <summary>
        /// Like the other name fields, CabinName is only as current as its last write; nothing here
        /// derives it from CabinId.
        /// </summary>
        public string CabinName
        {
            get => Entity != null ? Entity.CabinName : default;
            set
            {
                if (Entity != null)
                {
                    OnCabinNameChanging(ref value);
                    if (!object.Equals(Entity.CabinName, value))
                    {
                        Entity.CabinName = value;
                        AddConditionalIsDirty();
                        OnCabinNameChanged();
                    }
                    RaisePropertyChanged(() => CabinName);
                }
            }
        }

        /// <summary>
        /// DepId and DepartmentId are distinct entity fields, each set on its own. Neither setter
        /// touches the other or any department name or short code.
        /// </summary>
        public string DepId
        {
            get => Entity != null ? Entity.DepId : default;
            set
            {
                if (Entity != null)
                {
                    OnDepIdChanging(ref value);
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                        OnDepIdChanged();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentShortCode
        {
            get => Entity != null ? Entity.DepartmentShortCode : default;
            set
            {
                if (Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDepartmentShortCodeChanged();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get => Entity != null ? Entity.DepartmentName : default;
            set
            {
                if (Entity != null)
                {
                    OnDepartmentNameChanging(ref value);
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                        OnDepartmentNameChanged();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string PgrId
        {
            get => Entity != null ? Entity.PgrId : default;
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// Nullable like the other dates, so clearing a stored date is a real change that marks the
        /// row dirty.
        /// </summary>
        public DateTime? WorkDoneDate
        {
            get => Entity != null ? Entity.WorkDoneDate : default;
            set
            {
                if (Entity != null)
                {
                    OnWorkDoneDateChanging(ref value);
                    if (!object.Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                        OnWorkDoneDateChanged();
                    }
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// DefectFixTypeId and the DefectFixType text are independent. IsTemporaryFix reads neither
        /// of them and looks only at ReferenceHdwId.
        /// </summary>
        public string DefectFixTypeId
        {
            get => Entity != null ? Entity.DefectFixTypeId : default;
            set
            {
                if (Entity != null)
                {
                    OnDefectFixTypeIdChanging(ref value);
                    if (!object.Equals(Entity.DefectFixTypeId, value))
                    {
                        Entity.DefectFixTypeId = value;
                        AddConditionalIsDirty();
                        OnDefectFixTypeIdChanged();
                    }
                    RaisePropertyChanged(() => DefectFixTypeId);
                }
            }
        }

        public string DefectFixType
        {
            get => Entity != null ? Entity.DefectFixType : default;
            set
            {
                if (Entity != null)
                {
                    OnDefectFixTypeChanging(ref value);
                    if (!object.Equals(Entity.DefectFixType, value))
                    {
                        Entity.DefectFixType = value;
                        AddConditionalIsDirty();
                        OnDefectFixTypeChanged();
                    }
                    RaisePropertyChanged(() => DefectFixType);
                }
            }
        }

        /// <summary>
        /// The crew id is stored apart from the crew name parts. Changing it does not rebuild
        /// Responsibility.
        /// </summary>
        public string CrewId
        {
            get => Entity != null ? Entity.CrewId : default;
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Three-state value: null is distinct from false, so switching null to false marks the row
        /// dirty.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity != null ? Entity.IsCritical : default;
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Kept separately from ReferenceHdwId. Only ReferenceHdwId decides IsTemporaryFix.
        /// </summary>
        public string ReferenceDefectNumber
        {
            get => Entity != null ? Entity.ReferenceDefectNumber : default;
            set
            {
                if (Entity != null)
                {
                    OnReferenceDefectNumberChanging(ref value);
                    if (!object.Equals(Entity.ReferenceDefectNumber, value))
                    {
                        Entity.ReferenceDefectNumber = value;
                        AddConditionalIsDirty();
                        OnReferenceDefectNumberChanged();
                    }
                    RaisePropertyChanged(() => ReferenceDefectNumber);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once, and a non-blank value sets IsTemporaryFix. A change after
        /// construction does not update that flag.
        /// </summary>
        public string ReferenceHdwId
        {
            get => Entity != null ? Entity.ReferenceHdwId : default;
            set
            {
                if (Entity != null)
                {
                    OnReferenceHdwIdChanging(ref value);
                    if (!object.Equals(Entity.ReferenceHdwId, value))
                    {
                        Entity.ReferenceHdwId = value;
                        AddConditionalIsDirty();
                        OnReferenceHdwIdChanged();
                    }
                    RaisePropertyChanged(() => ReferenceHdwId);
                }
            }
        }

        /// <summary>
        /// An empty string and null are different values here, so replacing one with the other
        /// counts as a change.
        /// </summary>
        public string Remark
        {
            get => Entity != null ? Entity.Remark : default;
            set
            {
                if (Entity != null)
                {
                    OnRemarkChanging(ref value);
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        OnRemarkChanged();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public string IndicationTypeId
        {
            get => Entity != null ? Entity.IndicationTypeId : default;
            set
            {
                if (Entity != null)
                {
                    OnIndicationTypeIdChanging(ref value);
                    if (!object.Equals(Entity.IndicationTypeId, value))
                    {
                        Entity.IndicationTypeId = value;
                        AddConditionalIsDirty();
                        OnIndicationTypeIdChanged();
                    }
                    RaisePropertyChanged(() => IndicationTypeId);
                }
            }
        }

        /// <summary>
        /// A non-blank HjbId together with a non-blank RankDescription makes Responsibility show
        /// the rank. If HjbId is set but the rank description is blank, the crew names are used
        /// instead.
        /// </summary>
        public string HjbId
        {
            get => Entity != null ? Entity.HjbId : default;
            set
            {
                if (Entity != null)
                {
                    OnHjbIdChanging(ref value);
                    if (!object.Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                        OnHjbIdChanged();
                    }
                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity != null ? Entity.RankShortCode : default;
            set
            {
                if (Entity != null)
                {
                    OnRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Shown as Responsibility only when HjbId is also non-blank. Otherwise it has no effect on
        /// the derived fields.
        /// </summary>
        public string RankDescription
        {
            get => Entity != null ? Entity.RankDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnRankDescriptionChanging(ref value);
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                        OnRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Null and zero are different values, so writing 0 over null marks the row dirty.
        /// </summary>
        public int? RescheduleCount
        {
            get => Entity != null ? Entity.RescheduleCount : default;
            set
            {
                if (Entity != null)
                {
                    OnRescheduleCountChanging(ref value);
                    if (!object.Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                        OnRescheduleCountChanged();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get => Entity != null ? Entity.JobIntervalTypeId : default;
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if (!object.Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string FrequencyTypeId
        {
            get => Entity != null ? Entity.FrequencyTypeId : default;
            set
            {
                if (Entity != null)
                {
                    OnFrequencyTypeIdChanging(ref value);
                    if (!object.Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                        OnFrequencyTypeIdChanged();
                    }
                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }

        /// <summary>
        /// FrequencyValue is kept apart from FrequencyTypeId, FrequencyShortCode and
        /// FrequencyDescription. Nothing here combines them or checks that they agree.
        /// </summary>
        public int? FrequencyValue
        {
            get => Entity != null ? Entity.FrequencyValue : default;
            set
            {
                if (Entity != null)
                {
                    OnFrequencyValueChanging(ref value);
                    if (!object.Equals(Entity.FrequencyValue, value))
                    {
                        Entity.FrequencyValue = value;
                        AddConditionalIsDirty();
                        OnFrequencyValueChanged();
                    }
                    RaisePropertyChanged(() => FrequencyValue);
                }
            }
        }

        /// <summary>
        /// A plain flag. The getter's literal false is the same value as the bool default the other
        /// properties fall back to.
        /// </summary>
        public bool IsDoNotDisturb
        {
            get => Entity != null ? Entity.IsDoNotDisturb : false;
            set
            {
                if (Entity != null)
                {
                    OnIsDoNotDisturbChanging(ref value);
                    // Both sides are boxed to bool and compared by value, so setting the same flag
                    // again is no change.
                    if (!object.Equals(Entity.IsDoNotDisturb, value))
                    {
                        Entity.IsDoNotDisturb = value;
                        AddConditionalIsDirty();
                        OnIsDoNotDisturbChanged();
                    }
                    RaisePropertyChanged(() => IsDoNotDisturb);
                }
            }
        }

        /// <summary>
        /// Not part of IsOverDue, which reads only DueDate.
        /// </summary>
        public DateTime? FixAfter
        {
            get => Entity != null ? Entity.FixAfter : default;
            set
            {
                if (Entity != null)
                {
                    OnFixAfterChanging(ref value);
                    if (!object.Equals(Entity.FixAfter, value))
                    {
                        Entity.FixAfter = value;
                        AddConditionalIsDirty();
                        OnFixAfterChanged();
                    }
                    RaisePropertyChanged(() => FixAfter);
                }
            }
        }

        /// <summary>
        /// Text kept beside IsDoNotDisturb. Setting the flag does not change this description.
        /// </summary>
        public string DNDDescription
        {
            get => Entity != null ? Entity.DNDDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnDNDDescriptionChanging(ref value);
                    if (!object.Equals(Entity.DNDDescription, value))
                    {
                        Entity.DNDDescription = value;
                        AddConditionalIsDirty();
                        OnDNDDescriptionChanged();
                    }
                    RaisePropertyChanged(() => DNDDescription);
                }
            }
        }

        public string FrequencyShortCode
        {
            get => Entity != null ? Entity.FrequencyShortCode : default;
            set
            {
                if (Entity != null)
                {
                    OnFrequencyShortCodeChanging(ref value);
                    if (!object.Equals(Entity.FrequencyShortCode, value))
                    {
                        Entity.FrequencyShortCode = value;
                        AddConditionalIsDirty();
                        OnFrequencyShortCodeChanged();
                    }
                    RaisePropertyChanged(() => FrequencyShortCode);
                }
            }
        }

        public string FrequencyDescription
        {
            get => Entity != null ? Entity.FrequencyDescription : default;
            set
            {
                if (Entity != null)
                {
                    OnFrequencyDescriptionChanging(ref value);
                    if (!object.Equals(Entity.FrequencyDescription, value))
                    {
                        Entity.FrequencyDescription = value;
                        AddConditionalIsDirty();
                        OnFrequencyDescriptionChanged();
                    }
                    RaisePropertyChanged(() => FrequencyDescription);
                }
            }
        }

        public string DepartmentId
        {
            get => Entity != null ? Entity.DepartmentId : default;
            set
            {
                if (Entity != null)
                {
                    OnDepartmentIdChanging(ref value);
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                        OnDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string DefectDepartmentShortCode
        {
            get => Entity != null ? Entity.DefectDepartmentShortCode : default;
            set
            {
                if (Entity != null)
                {
                    OnDefectDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(Entity.DefectDepartmentShortCode, value))
                    {
                        Entity.DefectDepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDefectDepartmentShortCodeChanged();
                    }
                    RaisePropertyChanged(() => DefectDepartmentShortCode);
                }
            }
        }

        public string DefectDepartmentName
        {
            get => Entity != null ? Entity.DefectDepartmentName : default;
            set
            {
                if (Entity != null)
                {
                    OnDefectDepartmentNameChanging(ref value);
                    if (!object.Equals(Entity.DefectDepartmentName, value))
                    {
                        Entity.DefectDepartmentName = value;
                        AddConditionalIsDirty();
                        OnDefectDepartmentNameChanged();
                    }
                    RaisePropertyChanged(() => DefectDepartmentName);
                }
            }
        }

        public string PriorityDescription
        {
            get => Entity != null ? Entity.PriorityDescription : default;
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

        /// <summary>
        /// Set independently of CrewId, and neither value affects Responsibility.
        /// </summary>
        public string CrewIdTp
        {
            get => Entity != null ? Entity.CrewIdTp : default;
            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// A nullable date stored as given. Unlike DueDate, it takes no part in IsOverDue.
        /// </summary>
        public DateTime? DateRaised
        {
            get => Entity != null ? Entity.DateRaised : default;
            set
            {
                if (Entity != null)
                {
                    OnDateRaisedChanging(ref value);
                    if (!object.Equals(Entity.DateRaised, value))
                    {
                        Entity.DateRaised = value;
                        AddConditionalIsDirty();
                        OnDateRaisedChanged();
                    }
                    RaisePropertyChanged(() => DateRaised);
                }
            }
        }

        public string ComponentPosition
        {
            get => Entity != null ? Entity.ComponentPosition : default;
            set
            {
                if (Entity != null)
                {
                    OnComponentPositionChanging(ref value);
                    if (!object.Equals(Entity.ComponentPosition, value))
                    {
                        Entity.ComponentPosition = value;
                        AddConditionalIsDirty();
                        OnComponentPositionChanged();
                    }
                    RaisePropertyChanged(() => ComponentPosition);
                }
            }
        }

        /// <summary>
        /// CreatedById, CreatedByName, CreatedByRoleId and CreatedByRoleName are written
        /// independently, and nothing here keeps them consistent with one another.
        /// </summary>
        public string CreatedById
        {
            get => Entity != null ? Entity.CreatedById : default;
            set
            {
                if (Entity != null)
                {
                    OnCreatedByIdChanging(ref value);
                    if (!object.Equals(Entity.CreatedById, value))
                    {
                        Entity.CreatedById = value;
                        AddConditionalIsDirty();
                        OnCreatedByIdChanged();
                    }
                    RaisePropertyChanged(() => CreatedById);
                }
            }
        }

        public string CreatedByName
        {
            get => Entity != null ? Entity.CreatedByName : default;
            set
            {
                if (Entity != null)
                {
                    OnCreatedByNameChanging(ref value);
                    if (!object.Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                        OnCreatedByNameChanged();
                    }
                    RaisePropertyChanged(() => CreatedByName);
                }
            }
        }

        public string CreatedByRoleId
        {
            get => Entity != null ? Entity.CreatedByRoleId : default;
            set
            {
                if (Entity != null)
                {
                    OnCreatedByRoleIdChanging(ref value);
                    if (!object.Equals(Entity.CreatedByRoleId, value))
                    {
                        Entity.CreatedByRoleId = value;
                        AddConditionalIsDirty();
                        OnCreatedByRoleIdChanged();
                    }
                    RaisePropertyChanged(() => CreatedByRoleId);
                }
            }
        }

        public string CreatedByRoleName
        {
            get => Entity != null ? Entity.CreatedByRoleName : default;
            set
            {
                if (Entity != null)
                {
                    OnCreatedByRoleNameChanging(ref value);
                    if (!object.Equals(Entity.CreatedByRoleName, value))
                    {
                        Entity.CreatedByRoleName = value;
                        AddConditionalIsDirty();
                        OnCreatedByRoleNameChanged();
                    }
                    RaisePropertyChanged(() => CreatedByRoleName);
                }
            }
        }

        /// <summary>
        /// Drives CanLinkedRequisition. With no entity it reads 0, which keeps the linked
        /// requisitions command disabled.
        /// </summary>
        public int LinkedRequisitionCount
        {
            get => Entity != null ? Entity.LinkedRequisitionCount : default;
            set
            {
                if (Entity != null)
                {
                    OnLinkedRequisitionCountChanging(ref value);
                    if (!object.Equals(Entity.LinkedRequisitionCount, value))
                    {
                        Entity.LinkedRequisitionCount = value;
                        AddConditionalIsDirty();
                        OnLinkedRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedRequisitionCount);
                }
            }
        }
        /// <summary>
        /// Together with a non-blank TechnicalDefectDwoId, this flag enables
        /// ViewTechnicalDefectDetailsCommand.
        /// </summary>
        public bool RaiseTechnicalDefect
        {
            get => Entity != null ? Entity.RaiseTechnicalDefect : default;
            set
            {
                if (Entity != null)
                {
                    // This property reuses the changing and changed hook pattern of the others,
                    // but with differently named partial hooks.
                    OnIsTechnicalDefectRaised(ref value);
                    if (!object.Equals(Entity.RaiseTechnicalDefect, value))
                    {
                        Entity.RaiseTechnicalDefect = value;
                        AddConditionalIsDirty();
                        OnIsTechnicalDefectRaised();
                    }
                    RaisePropertyChanged(() => RaiseTechnicalDefect);
                }
            }
        }
        /// <summary>
        /// Passed as technicalDefectDwoId when the technical defect form opens. A blank value keeps
        /// that command disabled.
        /// </summary>
        public string TechnicalDefectDwoId
        {
            get => Entity != null ? Entity.TechnicalDefectDwoId : default;
            set
            {
                if (Entity != null)
                {
                    OnIsTechnicalDefectDwoId(ref value);
                    if (!object.Equals(Entity.TechnicalDefectDwoId, value))
                    {
                        Entity.TechnicalDefectDwoId = value;
                        AddConditionalIsDirty();
                        OnIsTechnicalDefectDwoIdRaised();
                    }
                    RaisePropertyChanged(() => TechnicalDefectDwoId);
                }
            }
        }
        /// <summary>
        /// Stored with the other technical defect fields, but the details command passes
        /// TechnicalDefectDwoId, not this number.
        /// </summary>
        public string TechnicalDefectNumber
        {
            get => Entity != null ? Entity.TechnicalDefectNumber : default;
            set
            {
                if (Entity != null)
                {
                    OnIsTechnicalDefectNumber(ref value);
                    if (!object.Equals(Entity.TechnicalDefectNumber, value))
                    {
                        Entity.TechnicalDefectNumber = value;
                        AddConditionalIsDirty();
                        OnIsTechnicalDefectNumberRaised();
                    }
                    RaisePropertyChanged(() => TechnicalDefectNumber);
                }
            }
        }

        /// <summary>
        /// Reaches the row's component name only as it was when the row was built, through
        /// HdmOrPmsComponentName.
        /// </summary>
        public string PMSEquipmentName
        {
            get => Entity != null ? Entity.PMSEquipmentName : default;
            set
            {
                if (Entity != null)
                {
                    OnPMSEquipmentNameChanging(ref value);
                    if (!object.Equals(Entity.PMSEquipmentName, value))
                    {
                        Entity.PMSEquipmentName = value;
                        AddConditionalIsDirty();
                        OnPMSEquipmentNameChanged();
                    }
                    RaisePropertyChanged(() => PMSEquipmentName);
                }
            }
        }

        /// <summary>
        /// RankId, RankShortCode and RankDescription are separate fields. Only RankDescription
        /// feeds Responsibility.
        /// </summary>
        public string RankId
        {
            get => Entity != null ? Entity.RankId : default;
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Setting it only flags the entity and marks the row dirty. This class does not remove the
        /// row or act on the flag in any other way.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null ? Entity.IsDeleted : false;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion
        /// <summary>
        /// Cache for LinkedRequisitionCommand. It is null until the property is first read, and
        /// again after Cleanup.
        /// </summary>
        RelayCommand _linkedRequisitionCommand;
        public RelayCommand LinkedRequisitionCommand
        {
            // Created lazily and cached; Cleanup clears the cache. Whether the command can run is
            // decided by CanLinkedRequisition.
            get => _linkedRequisitionCommand ?? (_linkedRequisitionCommand = new RelayCommand(LinkedRequisition, CanLinkedRequisition));
        }
        /// <summary>
        /// Cache for ViewTechnicalDefectDetailsCommand, with the same lazy creation and the same
        /// clearing in Cleanup.
        /// </summary>
        RelayCommand _viewTechnicalDefectDetailsCommand;
        public RelayCommand ViewTechnicalDefectDetailsCommand
        {
            // Created lazily and cached, and enabled through CanViewTechnicalDefectDetails.
            get => _viewTechnicalDefectDetailsCommand ?? (_viewTechnicalDefectDetailsCommand = new RelayCommand(ViewTechnicalDefectDetails, CanViewTechnicalDefectDetails));
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The wrapper always starts with a fresh, empty entity, so OnInitialised sees empty data
        /// unless OnCreated fills the entity first.
        /// </summary>
        public HotelDefectWorkBasketResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HotelDefectWorkBasketResponse(), context,true, isStartMarkingDirty, true)
        {
            // OnCreated must run before OnInitialised, because the derived fields read entity
            // values that OnCreated may set up.
            OnCreated();
            // A freshly created entity has no names or dates unless OnCreated filled them. In that
            // case Responsibility ends empty, IsResponsibilityNull is true, IsOverDue and
            // IsTemporaryFix stay false, and EquipmentName is chosen as the component name.
            OnInitialised();
        }
        #endregion

        #region OnInitialised for initialisation of data while load
        /// <summary>
        /// Runs only from the constructor, so the derived fields below reflect the entity as
        /// created there and are not recomputed when wrapped properties change later.
        /// </summary>
        private void OnInitialised()
        {
            // Reset to an empty string first because the branch below builds the value by
            // appending with +=; without it the result would start from whatever was left before.
            Responsibility = "";
            // A planning job with a rank description takes precedence: responsibility then shows
            // the rank, and the crew names are ignored even when present.
            if (!string.IsNullOrWhiteSpace(HjbId) && !string.IsNullOrWhiteSpace(RankDescription))
            {
                // Example: HjbId "X" and RankDescription "R" give "R", even when crew names are
                // also present.
                Responsibility = RankDescription;
            }
            else
            {
                // Otherwise the text is built as "Last, First". With only one name present, it
                // appears alone with no comma, and with neither present the result stays empty.
                if (!string.IsNullOrWhiteSpace(CrewLastName))
                {
                    // Names are appended as stored, without trimming, so a last name with
                    // surrounding spaces keeps them in the result.
                    Responsibility += CrewLastName;
                }

                // The separator is added only when both names exist, so a single name never gets a
                // leading or trailing ", ".
                if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    // Example: last name "B" and first name "A" give "B, A"; last name "B" alone
                    // gives "B".
                    Responsibility += ", ";
                }

                if (!string.IsNullOrWhiteSpace(CrewFirstName))
                {
                    // With only a first name "A", the result is "A" with no separator.
                    Responsibility += CrewFirstName;
                }
            }

            // True for an empty or whitespace-only result, which covers the case where no rank and
            // no crew names were available.
            IsResponsibilityNull = string.IsNullOrWhiteSpace(Responsibility) ? true : false;

            // Compares calendar dates only, so a defect due today is not overdue; it becomes
            // overdue from the next local day. A missing due date never marks it overdue.
            if (DueDate.HasValue && DueDate.Value.Date < DateTime.Now.Date)
            {
                // Only ever set to true here; it is never reset to false, and it relies on the
                // field's default when the date is not past.
                IsOverDue = true;
            }

            // A defect that points back to a reference hotel defect work is treated as a temporary
            // fix.
            IsTemporaryFix = !string.IsNullOrWhiteSpace(ReferenceHdwId) ? true : false;
            // When a PMS component is linked, its equipment name is shown instead of the hotel
            // defect equipment name, even if that PMS name is empty.
            HdmOrPmsComponentName = !string.IsNullOrWhiteSpace(PMSPtrId) ? PMSEquipmentName : EquipmentName;
        }
        #endregion

        #region Linked Requisition
        /// <summary>
        /// Opens the linked requisitions dialog for this defect work, using the parameters built by
        /// GetRequisitionParameters.
        /// </summary>
        private void LinkedRequisition()
        {   
            // The dialog gets the shared NavigationContext, so it opens within the same navigation
            // scope as this basket.
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        /// <summary>
        /// The dialog lists the requisitions linked to this defect work, so it opens only when there
        /// are some.
        /// </summary>
        private bool CanLinkedRequisition()
        {
            // A negative count leaves the command disabled, just as zero does.
            return LinkedRequisitionCount > 0;
        }
        #endregion

        #region View Technical Defect Details
        /// <summary>
        /// Opens the technical defect raised for this hotel defect; the task is not awaited.
        /// </summary>
        private void ViewTechnicalDefectDetails()
        {
            // Discarding the task lets the command return at once. An exception from the async
            // work is stored in that task rather than thrown here.
            _ = ViewTechnicalDefectDetailsAsync();
        }

        /// <summary>
        /// Only a hotel defect that has raised a technical defect has one to show.
        /// </summary>
        private bool CanViewTechnicalDefectDetails()
        {
            // Example: RaiseTechnicalDefect true with a blank TechnicalDefectDwoId keeps the
            // command disabled, and so does a set id with the flag false.
            return RaiseTechnicalDefect && !string.IsNullOrWhiteSpace(TechnicalDefectDwoId);
        }

        /// <summary>
        /// For view technical defect for the HDM details
        /// </summary>
        private async Task ViewTechnicalDefectDetailsAsync()
        {   
            // The label must be resolved before navigating, because DamageFormLabel is passed into
            // the defect form below.
            await GetDamageFormLabel();

            // Opens the technical defect form for this hotel defect, with no dwoId or taskGuid,
            // and marks the request as coming from the technical manager.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefects(
                navigationContext: NavigationContext, 
                hdmPlanninJobId: ID, 
                dwoId: null, 
                ptrId: PMSPtrId, 
                vesselId: VesId, 
                taskGuid: null,
                technicalDefectDwoId: TechnicalDefectDwoId, 
                damageFormLabel: DamageFormLabel, 
                buttonLabel: null, 
                isDocNameRequired: false, 
                isFromTechnicalManager: true,
                hdwId: HdwId);
        }

        /// <summary>
        /// Loads the defect form name from global settings. It falls back to Constant.Tec01 when
        /// the call is cancelled, returns nothing, or the name is blank.
        /// </summary>
        private async Task GetDamageFormLabel()
        {
            // Any earlier pending request is released before a new token is made, so only the
            // latest call keeps a live token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Stays null when the call is cancelled, which leads to the fallback label below.
            GlobalSettings globalSetting = null;
            // The busy counter is raised here and lowered in finally, so it stays balanced even
            // when the call throws or is cancelled.
            AddIsBusy();
            try
            {
                // Cancellation is swallowed below and leaves globalSetting null, which selects the
                // fallback label. Other exceptions propagate to the caller.
                globalSetting = await VMService.DataService.SSSharedAPI.GetGlobalSettings(token);
            }
            catch (OperationCanceledException) { /* ignore cancellations */ }
            finally
            {
                RemoveIsBusy();
            }

            // A blank configured name counts as missing, so the form label is never empty.
            if (globalSetting != null && !(string.IsNullOrWhiteSpace(globalSetting.DefectFormName)))
            {
                // A non-blank name is stored exactly as the settings return it, including any
                // surrounding whitespace.
                DamageFormLabel = globalSetting.DefectFormName;
            }
            else
            {
                DamageFormLabel = Constant.Tec01;
            }
        }
        #endregion

        #region Private Methods region
        /// <summary>
        /// For getting the requisition parameters on open the requisition popup from work basket
        /// </summary>
        /// <returns>requisition parameter</returns>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            // Describes the link from this hotel defect work (source) to vessel requisitions, with
            // the hotel-defect-to-technical-requisition association type.
            var linkedModuleDetailRequest = new LinkedModuleDetailRequest()
            {
                SourceId = HdwId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselHotelDefectWork),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselRequisition),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HotelDefectToTechnicalRequisition),
                VesselId = VesId
            };

            // The dictionary keys are read by name by the dialog's navigation, so they must keep
            // these exact spellings.
            return new Dictionary<string, object>
            {
                ["ParentId"] = ID,
                ["VesselId"] = VesId,
                ["LinkedModuleDetailRequest"] = linkedModuleDetailRequest
            };
        }
        #endregion 

        /// <summary>
        /// Drops the selection callback and the cached commands so the item holds no references to
        /// its owner once disposed. The commands would be recreated lazily if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            // The null check has no effect on the result; the field simply ends up null either
            // way.
            if (OnSelected != null)
                OnSelected = null;

            // Cleared so that this field no longer keeps the cached command, with its delegates
            // bound to this instance, alive. A later read of the property builds a new command.
            _linkedRequisitionCommand = null;
            _viewTechnicalDefectDetailsCommand = null;
            // Called last, after this class has dropped its own references, so the base wrapper's
            // teardown runs on a row that no longer holds them.
            base.Cleanup();
        }
        /// <summary>
        /// Hooks for RaiseTechnicalDefect. The ref overload runs before the comparison and may
        /// change the incoming flag, and the parameterless one runs only after a real change.
        /// Partial methods are implicitly private, and when no part implements one, its calls are
        /// removed together with their argument evaluation.
        /// </summary>
        partial void OnIsTechnicalDefectRaised(ref bool value);
        partial void OnIsTechnicalDefectRaised();
        /// <summary>
        /// Hooks for TechnicalDefectDwoId, in the same before-and-after order as the other pairs.
        /// </summary>
        partial void OnIsTechnicalDefectDwoId(ref string value);
        partial void OnIsTechnicalDefectDwoIdRaised();
        /// <summary>
        /// Hooks for TechnicalDefectNumber, following the same order.
        /// </summary>
        partial void OnIsTechnicalDefectNumber(ref string value);
        partial void OnIsTechnicalDefectNumberRaised();
        /// <summary>
        /// From here on, each wrapped property has a Changing hook that takes the incoming value by
        /// ref and a Changed hook with no arguments. The ref type matches the property type.
        /// </summary>
        partial void OnHdwIdChanging(ref string value);
        partial void OnHdwIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnPMSPtrIdChanging(ref string value);
        partial void OnPMSPtrIdChanged();
        partial void OnSiteTypeIdChanging(ref string value);
        partial void OnSiteTypeIdChanged();
        partial void OnSiteTypeDescriptionChanging(ref string value);
        partial void OnSiteTypeDescriptionChanged();
        partial void OnHotelDefectNumberChanging(ref string value);
        partial void OnHotelDefectNumberChanged();
        partial void OnDefectDescriptionChanging(ref string value);
        partial void OnDefectDescriptionChanged();
        partial void OnCrewFirstNameChanging(ref string value);
        partial void OnCrewFirstNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewLastNameChanging(ref string value);
        partial void OnCrewLastNameChanged();
        partial void OnEquipmentNameChanging(ref string value);
        partial void OnEquipmentNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnPriorityChanging(ref string value);
        partial void OnPriorityChanged();
        /// <summary>
        /// The ref parameter is DateTime?, so an implementing part can also clear the date by
        /// setting it to null before the comparison.
        /// </summary>
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnHotelDefectNumberSortIndexChanging(ref decimal? value);
        partial void OnHotelDefectNumberSortIndexChanged();
        partial void OnPlannedForIdChanging(ref string value);
        partial void OnPlannedForIdChanged();
        partial void OnPlannedForChanging(ref string value);
        partial void OnPlannedForChanged();
        partial void OnCabinIdChanging(ref string value);
        partial void OnCabinIdChanged();
        partial void OnCabinNameChanging(ref string value);
        partial void OnCabinNameChanged();
        partial void OnDepIdChanging(ref string value);
        partial void OnDepIdChanged();
        partial void OnDepartmentShortCodeChanging(ref string value);
        partial void OnDepartmentShortCodeChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnWorkDoneDateChanging(ref DateTime? value);
        partial void OnWorkDoneDateChanged();
        partial void OnDefectFixTypeIdChanging(ref string value);
        partial void OnDefectFixTypeIdChanged();
        partial void OnDefectFixTypeChanging(ref string value);
        partial void OnDefectFixTypeChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        /// <summary>
        /// Takes bool?, so an implementation may pass null through or replace it with a definite
        /// value.
        /// </summary>
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanged();
        partial void OnReferenceDefectNumberChanging(ref string value);
        partial void OnReferenceDefectNumberChanged();
        partial void OnReferenceHdwIdChanging(ref string value);
        partial void OnReferenceHdwIdChanged();
        partial void OnRemarkChanging(ref string value);
        partial void OnRemarkChanged();
        partial void OnIndicationTypeIdChanging(ref string value);
        partial void OnIndicationTypeIdChanged();
        partial void OnHjbIdChanging(ref string value);
        partial void OnHjbIdChanged();
        partial void OnRankShortCodeChanging(ref string value);
        partial void OnRankShortCodeChanged();
        partial void OnRankDescriptionChanging(ref string value);
        partial void OnRankDescriptionChanged();
        partial void OnRescheduleCountChanging(ref int? value);
        partial void OnRescheduleCountChanged();
        partial void OnJobIntervalTypeIdChanging(ref string value);
        partial void OnJobIntervalTypeIdChanged();
        partial void OnFrequencyTypeIdChanging(ref string value);
        partial void OnFrequencyTypeIdChanged();
        partial void OnFrequencyValueChanging(ref int? value);
        partial void OnFrequencyValueChanged();
        partial void OnIsDoNotDisturbChanging(ref bool value);
        partial void OnIsDoNotDisturbChanged();
        partial void OnFixAfterChanging(ref DateTime? value);
        partial void OnFixAfterChanged();
        partial void OnDNDDescriptionChanging(ref string value);
        partial void OnDNDDescriptionChanged();
        partial void OnFrequencyShortCodeChanging(ref string value);
        partial void OnFrequencyShortCodeChanged();
        partial void OnFrequencyDescriptionChanging(ref string value);
        partial void OnFrequencyDescriptionChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnDefectDepartmentShortCodeChanging(ref string value);
        partial void OnDefectDepartmentShortCodeChanged();
        partial void OnDefectDepartmentNameChanging(ref string value);
        partial void OnDefectDepartmentNameChanged();
        partial void OnPriorityDescriptionChanging(ref string value);
        partial void OnPriorityDescriptionChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnDateRaisedChanging(ref DateTime? value);
        partial void OnDateRaisedChanged();
        partial void OnComponentPositionChanging(ref string value);
        partial void OnComponentPositionChanged();
        partial void OnCreatedByIdChanging(ref string value);
        partial void OnCreatedByIdChanged();
        partial void OnCreatedByNameChanging(ref string value);
        partial void OnCreatedByNameChanged();
        partial void OnCreatedByRoleIdChanging(ref string value);
        partial void OnCreatedByRoleIdChanged();
        partial void OnCreatedByRoleNameChanging(ref string value);
        partial void OnCreatedByRoleNameChanged();
        /// <summary>
        /// This hook takes a plain int, so the value it sees can never be null.
        /// </summary>
        partial void OnLinkedRequisitionCountChanging(ref int value);
        partial void OnLinkedRequisitionCountChanged();
        partial void OnPMSEquipmentNameChanging(ref string value);
        partial void OnPMSEquipmentNameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        /// <summary>
        /// A Changing implementation that sets value back to the stored flag makes the write a
        /// no-op apart from the notification.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}

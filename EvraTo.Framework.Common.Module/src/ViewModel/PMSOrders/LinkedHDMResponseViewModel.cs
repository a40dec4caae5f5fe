/*
 * Wraps one LinkedHDMResponse entity so a list can bind to it and open the defect it refers to.
 * Every entity property goes through the wrapper. Each setter guards against a missing entity,
 * runs partial Changing and Changed hooks around the store, and marks the wrapper dirty through
 * the base only when the value really changes. VesselId is held on the wrapper rather than the
 * entity, so whoever builds the row must set it before the command runs. The single command opens
 * the hotel defect add or edit view, passing VesselId and a start parameter built from HdwId and
 * StatusId, all read at the moment the command executes.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    /// <summary>
    /// LinkedHDMResponse ViewModel
    /// </summary>
    public partial class LinkedHDMResponseViewModel : BaseEntityWrapper<LinkedHDMResponse>
    {
        /// <summary>
        /// Wraps an entity supplied by the caller, such as a loaded row. Unlike the constructor
        /// that takes isStartMarkingDirty, it does not call the OnCreated or OnInitialised hooks,
        /// so setup placed in those hooks is skipped for rows built this way.
        /// </summary>
        public LinkedHDMResponseViewModel(LinkedHDMResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Backing field for VesselId. It is not part of the entity, so its value is never written
        /// into LinkedHDMResponse and changing it never marks the wrapper dirty.
        /// </summary>
        private string _vesselId;

        #region Properties

        /// <summary>
        /// VmaId is carried for display and binding only; the defect navigation below does not pass
        /// it on.
        /// </summary>
        public string VmaId
        {
            // Every property below follows one pattern. A missing entity reads as null and ignores
            // writes. The changing hook may rewrite the value by ref. Only a real change marks
            // dirty and calls the changed hook, but notification is always raised.
            get { return Entity != null ? Entity.VmaId : null; }
            set
            {
                // Returning here also skips the hooks and the notification, so a bound control
                // keeps showing the null the getter returns.
                if (Entity == null) return;

                // The hook runs before the comparison. If it rewrites value to match the stored
                // one, nothing is stored, nothing is marked dirty and the changed hook is not
                // called.
                OnVmaIdChanging(ref value);
                // Strings compare by value here, so assigning identical text leaves the dirty
                // state untouched.
                if (!Equals(Entity.VmaId, value))
                {
                    // The value goes straight into the entity and the wrapper keeps no copy, so
                    // every later read goes back to Entity.
                    Entity.VmaId = value;
                    // The dirty step comes before the changed hook, so code in OnVmaIdChanged runs
                    // after the wrapper has already gone through its dirty marking.
                    AddConditionalIsDirty();
                    OnVmaIdChanged();
                }
                // Raised even when nothing changed, so a value rewritten by the changing hook is
                // read back and shown by the bound control.
                RaisePropertyChanged(() => VmaId);
            }
        }
        /// <summary>
        /// Gets or sets the vessel of the defect; set by the list that shows the row.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            // Set raises the notification only when the new text differs from the field. Unlike
            // the entity properties, there are no hooks and no dirty marking here.
            set { Set(() => VesselId, ref _vesselId, value); }
        }


        /// <summary>
        /// The command reads HdwId each time it runs, so changing it changes which defect opens. A
        /// null or empty value is still passed on as it stands.
        /// </summary>
        public string HdwId
        {
            get { return Entity != null ? Entity.HdwId : null; }
            set
            {
                if (Entity == null) return;

                OnHdwIdChanging(ref value);
                if (!Equals(Entity.HdwId, value))
                {
                    Entity.HdwId = value;
                    AddConditionalIsDirty();
                    OnHdwIdChanged();
                }
                RaisePropertyChanged(() => HdwId);
            }
        }

        public string SiteTypeId
        {
            get { return Entity != null ? Entity.SiteTypeId : null; }
            set
            {
                if (Entity == null) return;

                OnSiteTypeIdChanging(ref value);
                if (!Equals(Entity.SiteTypeId, value))
                {
                    Entity.SiteTypeId = value;
                    AddConditionalIsDirty();
                    OnSiteTypeIdChanged();
                }
                RaisePropertyChanged(() => SiteTypeId);
            }
        }

        /// <summary>
        /// The description is stored independently of SiteTypeId; setting one does not update the
        /// other, so callers that change the id must set the matching description themselves.
        /// </summary>
        public string SiteTypeDescription
        {
            get { return Entity != null ? Entity.SiteTypeDescription : null; }
            set
            {
                if (Entity == null) return;

                OnSiteTypeDescriptionChanging(ref value);
                if (!Equals(Entity.SiteTypeDescription, value))
                {
                    Entity.SiteTypeDescription = value;
                    AddConditionalIsDirty();
                    OnSiteTypeDescriptionChanged();
                }
                RaisePropertyChanged(() => SiteTypeDescription);
            }
        }

        public string HotelDefectNumber
        {
            get { return Entity != null ? Entity.HotelDefectNumber : null; }
            set
            {
                if (Entity == null) return;

                OnHotelDefectNumberChanging(ref value);
                if (!Equals(Entity.HotelDefectNumber, value))
                {
                    Entity.HotelDefectNumber = value;
                    AddConditionalIsDirty();
                    OnHotelDefectNumberChanged();
                }
                RaisePropertyChanged(() => HotelDefectNumber);
            }
        }

        public string DefectDescription
        {
            get { return Entity != null ? Entity.DefectDescription : null; }
            set
            {
                if (Entity == null) return;

                OnDefectDescriptionChanging(ref value);
                if (!Equals(Entity.DefectDescription, value))
                {
                    Entity.DefectDescription = value;
                    AddConditionalIsDirty();
                    OnDefectDescriptionChanged();
                }
                RaisePropertyChanged(() => DefectDescription);
            }
        }

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity == null) return;

                OnCrewIdChanging(ref value);
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                    OnCrewIdChanged();
                }
                RaisePropertyChanged(() => CrewId);
            }
        }

        /// <summary>
        /// This is kept as a separate field beside CrewId. Both are forwarded unchanged.
        /// </summary>
        public string CrewIdTp
        {
            get { return Entity != null ? Entity.CrewIdTp : null; }
            set
            {
                if (Entity == null) return;

                OnCrewIdTpChanging(ref value);
                if (!Equals(Entity.CrewIdTp, value))
                {
                    Entity.CrewIdTp = value;
                    AddConditionalIsDirty();
                    OnCrewIdTpChanged();
                }
                RaisePropertyChanged(() => CrewIdTp);
            }
        }

        /// <summary>
        /// First, middle and last names are three separate entity fields and the wrapper never
        /// combines them, so any full name shown must be built from all three.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity == null) return;

                OnCrewFirstNameChanging(ref value);
                if (!Equals(Entity.CrewFirstName, value))
                {
                    Entity.CrewFirstName = value;
                    AddConditionalIsDirty();
                    OnCrewFirstNameChanged();
                }
                RaisePropertyChanged(() => CrewFirstName);
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity == null) return;

                OnCrewMiddleNameChanging(ref value);
                if (!Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                    OnCrewMiddleNameChanged();
                }
                RaisePropertyChanged(() => CrewMiddleName);
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity == null) return;

                OnCrewLastNameChanging(ref value);
                if (!Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                    OnCrewLastNameChanged();
                }
                RaisePropertyChanged(() => CrewLastName);
            }
        }

        /// <summary>
        /// StatusId is the value passed on when the defect details are opened. Changing it changes
        /// which status the detail view starts with.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity == null) return;

                OnStatusIdChanging(ref value);
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                    OnStatusIdChanged();
                }
                RaisePropertyChanged(() => StatusId);
            }
        }

        /// <summary>
        /// StatusShortCode and StatusDescription are not derived from StatusId; setting StatusId
        /// leaves both untouched, so they can drift apart unless every caller sets all three.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity == null) return;

                OnStatusShortCodeChanging(ref value);
                if (!Equals(Entity.StatusShortCode, value))
                {
                    Entity.StatusShortCode = value;
                    AddConditionalIsDirty();
                    OnStatusShortCodeChanged();
                }
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity == null) return;

                OnStatusDescriptionChanging(ref value);
                if (!Equals(Entity.StatusDescription, value))
                {
                    Entity.StatusDescription = value;
                    AddConditionalIsDirty();
                    OnStatusDescriptionChanged();
                }
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        /// <summary>
        /// A missing entity and an entity with no due date both read as null here, so this property
        /// alone cannot tell the two apart.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity == null) return;

                OnDueDateChanging(ref value);
                // Two nulls compare equal, so clearing an already empty due date does not mark the
                // wrapper dirty.
                if (!Equals(Entity.DueDate, value))
                {
                    Entity.DueDate = value;
                    AddConditionalIsDirty();
                    OnDueDateChanged();
                }
                RaisePropertyChanged(() => DueDate);
            }
        }

        /// <summary>
        /// This is stored apart from HdwId. Only HdwId is used to open the defect.
        /// </summary>
        public string ReferenceHdwId
        {
            get { return Entity != null ? Entity.ReferenceHdwId : null; }
            set
            {
                if (Entity == null) return;

                OnReferenceHdwIdChanging(ref value);
                if (!Equals(Entity.ReferenceHdwId, value))
                {
                    Entity.ReferenceHdwId = value;
                    AddConditionalIsDirty();
                    OnReferenceHdwIdChanged();
                }
                RaisePropertyChanged(() => ReferenceHdwId);
            }
        }

        /// <summary>
        /// CabinName and EquipmentName are free text on the entity with no tie to the site type
        /// fields, and nothing here keeps them consistent.
        /// </summary>
        public string CabinName
        {
            get { return Entity != null ? Entity.CabinName : null; }
            set
            {
                if (Entity == null) return;

                OnCabinNameChanging(ref value);
                if (!Equals(Entity.CabinName, value))
                {
                    Entity.CabinName = value;
                    AddConditionalIsDirty();
                    OnCabinNameChanged();
                }
                RaisePropertyChanged(() => CabinName);
            }
        }

        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : null; }
            set
            {
                if (Entity == null) return;

                OnEquipmentNameChanging(ref value);
                if (!Equals(Entity.EquipmentName, value))
                {
                    Entity.EquipmentName = value;
                    AddConditionalIsDirty();
                    OnEquipmentNameChanged();
                }
                RaisePropertyChanged(() => EquipmentName);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for LinkedHDMResponse class
        /// </summary>
        /// <param name="context">INavigation context</param>
        /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
        public LinkedHDMResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedHDMResponse(),
                   context, true, isStartMarkingDirty, true)
        {
            // The partial hooks run after the base constructor has attached a new, empty
            // LinkedHDMResponse. Properties keep their default values until the entity is filled.
            OnCreated();
            // OnInitialised runs after OnCreated, so an implementation of it can rely on anything
            // OnCreated has already set up.
            OnInitialised();
        }
        #endregion



        #region Relay Commands/Events

        /// <summary>
        /// Null until ViewHotelDefectDetailsCommand is first read. Nothing in this class sets it
        /// back to null, so one instance serves for the wrapper's whole life.
        /// </summary>
        private RelayCommand _viewHotelDefectDetailsCommand;
        /// <returns>RelayCommand</returns>
        public RelayCommand ViewHotelDefectDetailsCommand
        {
            // The command is created on first read and reused afterwards. It captures this
            // wrapper, so it reads current property values each time it runs.
            get { return _viewHotelDefectDetailsCommand ?? (_viewHotelDefectDetailsCommand = new RelayCommand(ViewHotelDefectDetails)); }
        }


        #endregion

        #region Methods
        /// <summary>
        /// The RelayCommand is built without a can-execute check, so this runs whenever the command
        /// is invoked, whatever values the row holds at that moment.
        /// </summary>
        private void ViewHotelDefectDetails()
        {
            // VesselId is not declared in this class, so it comes from the base or another part.
            // The defect is identified only by HdwId and StatusId in the start parameter. The two
            // nulls and the boolean flags are passed as fixed values on every call. Nothing checks
            // for an empty HdwId before navigating.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectNavigationView(NavigationContext, VesselId, null, null ,new HotelDefectManagerStartParameter()
            {
                HdwId = HdwId,
                StatusId = StatusId
            },true,false);
        }

        #endregion


        /// <summary>
        /// These hook declarations have no bodies here. When no other part of the class implements
        /// one, the language removes every call to it, so a Changing hook leaves value as passed
        /// and a Changed hook does nothing.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnHdwIdChanging(ref string value);
        partial void OnHdwIdChanged();
        partial void OnSiteTypeIdChanging(ref string value);
        partial void OnSiteTypeIdChanged();
        partial void OnSiteTypeDescriptionChanging(ref string value);
        partial void OnSiteTypeDescriptionChanged();
        partial void OnHotelDefectNumberChanging(ref string value);
        partial void OnHotelDefectNumberChanged();
        partial void OnDefectDescriptionChanging(ref string value);
        partial void OnDefectDescriptionChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnCrewFirstNameChanging(ref string value);
        partial void OnCrewFirstNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewLastNameChanging(ref string value);
        partial void OnCrewLastNameChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusShortCodeChanging(ref string value);
        partial void OnStatusShortCodeChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        /// <summary>
        /// This is the only hook on a nullable value type. It receives DateTime? by ref, so an
        /// implementation may replace a date with null, or null with a date, before the comparison
        /// runs.
        /// </summary>
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnReferenceHdwIdChanging(ref string value);
        partial void OnReferenceHdwIdChanged();
        partial void OnCabinNameChanging(ref string value);
        partial void OnCabinNameChanged();
        partial void OnEquipmentNameChanging(ref string value);
        partial void OnEquipmentNameChanged();
    }
}

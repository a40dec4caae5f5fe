using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View.Common;
using EvraTo.Framework.Common.Utilities;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Interface;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one PcInventoryDetails entity for binding. The proxy properties read and write
    /// straight through to Entity, so changes land on the entity itself rather than on a copy held
    /// here. The Status, Age and WindowsUpdates members are derived once, in OnInitialised.
    /// </summary>
    public class
        PcInventoryDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PcInventory.PcInventoryDetails>
    {
        #region Private Fields
        private UserMenuItem _selectedVessel;
        private InventoryStatus? _status;
        private KPI _statusColor;
        private string _statusDescription;
        private string _statusCode;
        private string _age;
        private bool _isPcScanned;
        private bool _isNet;
        private bool _isInViewMode;
        private SpecialisedObservableCollection<PcInventoryCriticalUpdate> _windowsUpdates;
        #endregion



        #region Proxies

        /// <summary>
        /// Proxy pattern shared by every entity-backed property below. With no Entity, the getter
        /// returns null and the setter does nothing at all: no dirty mark and no change
        /// notification.
        /// </summary>
        public System.Nullable<System.DateTime> AuditDate
        {
            get {
                return
                    (this.Entity == null
                    ? (System.Nullable<System.DateTime>)null
                    : this.Entity.AuditDate);
            }
            set {
                if (this.Entity != null) {
                    // The entity is marked dirty only when the value really differs. object.Equals
                    // treats two nulls as equal, and compares boxed nullable values by value.
                    if (!object.Equals(this.Entity.AuditDate, value)) {
                        this.Entity.AuditDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised even when the value was unchanged, so a binding that re-sends
                    // the same value still gets a notification.
                    this.RaisePropertyChanged(() => this.AuditDate);
                }
            }
        }

        public string Comments
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Comments);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Comments, value)) {
                        this.Entity.Comments = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        public string Cpu
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Cpu);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Cpu, value)) {
                        this.Entity.Cpu = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Cpu);
                }
            }
        }

        public string DisplAdapt
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.DisplAdapt);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DisplAdapt, value)) {
                        this.Entity.DisplAdapt = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DisplAdapt);
                }
            }
        }

        public string File
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.File);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.File, value)) {
                        this.Entity.File = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.File);
                }
            }
        }

        public string GuId
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.GuId);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.GuId, value)) {
                        this.Entity.GuId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GuId);
                }
            }
        }

        /// <summary>
        /// A null value counts as not deleted wherever the status is derived. Status, StatusCode,
        /// StatusDescription and StatusColor are read from this only in OnInitialised, so setting
        /// it later does not refresh them.
        /// </summary>
        public System.Nullable<bool> IsDeleted
        {
            get {
                return
                    (this.Entity == null
                    ? (System.Nullable<bool>)null
                    : this.Entity.IsDeleted);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.IsDeleted, value)) {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string Keyboard
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Keyboard);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Keyboard, value)) {
                        this.Entity.Keyboard = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Keyboard);
                }
            }
        }

        public string Location
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Location);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Location, value)) {
                        this.Entity.Location = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Location);
                }
            }
        }

        public string Manufact
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Manufact);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Manufact, value)) {
                        this.Entity.Manufact = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Manufact);
                }
            }
        }

        public string Model
        {
            get {
                return (Entity == null
                    ? null
                    : Entity.Model);
            }
            set {
                if (Entity != null)
                {
                    // The unqualified Equals resolves to the static object.Equals, which behaves
                    // the same as in the other proxies.
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public string Monitor
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Monitor);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Monitor, value)) {
                        this.Entity.Monitor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Monitor);
                }
            }
        }

        /// <summary>
        /// Age is worked out from this only in OnInitialised. Assigning a new date afterwards
        /// leaves Age unchanged.
        /// </summary>
        public System.Nullable<System.DateTime> InstalledDate
        {
            get {
                return
                    (this.Entity == null
                    ? (System.Nullable<System.DateTime>)null
                    : this.Entity.InstalledDate);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.InstalledDate, value)) {
                        this.Entity.InstalledDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InstalledDate);
                }
            }
        }

        public string Name
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Name);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Name, value)) {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Nullable on the entity, but IsNet writes only true or false into it and never null.
        /// </summary>
        public System.Nullable<bool> Net
        {
            get {
                return
                    (this.Entity == null
                    ? (System.Nullable<bool>)null
                    : this.Entity.Net);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Net, value)) {
                        this.Entity.Net = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Net);
                }
            }
        }

        public string NetCard1
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetCard1);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetCard1, value)) {
                        this.Entity.NetCard1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetCard1);
                }
            }
        }

        public string NetCard2
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetCard2);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetCard2, value)) {
                        this.Entity.NetCard2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetCard2);
                }
            }
        }

        public string NetIp
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetIp);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetIp, value)) {
                        this.Entity.NetIp = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetIp);
                }
            }
        }

        public string NetMac
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetMac);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetMac, value)) {
                        this.Entity.NetMac = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetMac);
                }
            }
        }

        public string NetName
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetName);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetName, value)) {
                        this.Entity.NetName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetName);
                }
            }
        }

        public string NetUser
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.NetUser);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.NetUser, value)) {
                        this.Entity.NetUser = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NetUser);
                }
            }
        }

        public string Os
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Os);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Os, value)) {
                        this.Entity.Os = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Os);
                }
            }
        }

        public string OsProdId
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.OsProdId);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OsProdId, value)) {
                        this.Entity.OsProdId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OsProdId);
                }
            }
        }

        public string OsServPack
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.OsServPack);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OsServPack, value)) {
                        this.Entity.OsServPack = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OsServPack);
                }
            }
        }

        public string OsVers
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.OsVers);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.OsVers, value)) {
                        this.Entity.OsVers = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OsVers);
                }
            }
        }

        public string PciId
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.PciId);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PciId, value)) {
                        this.Entity.PciId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PciId);
                }
            }
        }

        public string Ram
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Ram);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Ram, value)) {
                        this.Entity.Ram = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Ram);
                }
            }
        }

        public string SerNo
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.SerNo);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SerNo, value)) {
                        this.Entity.SerNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SerNo);
                }
            }
        }

        public string UpdatedBy
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.UpdatedBy);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.UpdatedBy, value)) {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Not nullable, so with no Entity the getter returns default(DateTime), which is
        /// DateTime.MinValue, rather than null.
        /// </summary>
        public System.DateTime UpdatedOn
        {
            get {
                return
                    (this.Entity == null
                    ? default(System.DateTime)
                    : this.Entity.UpdatedOn);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.UpdatedOn, value)) {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public string VesId
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.VesId);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.VesId, value)) {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }



        #endregion


        #region Public Properties

        public UserMenuItem SelectedVessel
        {
            get {
                return _selectedVessel;
            }
            set {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Set once in OnInitialised from IsDeleted: Deleted when IsDeleted is true, otherwise
        /// Active, including when IsDeleted is null.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.InventoryStatus? Status
        {
            get {
                return _status;
            }
            set {
                Set(() => Status, ref _status, value);
            }
        }

        public KPI StatusColor
        {
            get {
                return _statusColor;
            }
            set {
                Set(() => StatusColor, ref _statusColor, value);
            }
        }

        public string StatusDescription
        {
            get {
                return _statusDescription;
            }
            set {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        public string StatusCode
        {
            get {
                return _statusCode;
            }
            set {
                Set(() => StatusCode, ref _statusCode, value);
            }
        }

        /// <summary>
        /// Display text such as "2 Yr. 1 M" or "10 Day(s)". It stays null when there is no usable
        /// InstalledDate.
        /// </summary>
        public string Age
        {
            get {
                return _age;
            }
            set {
                Set(() => Age, ref _age, value);
            }
        }

        public bool IsPcScanned
        {
            get {
                return _isPcScanned;
            }
            set {
                Set(() => IsPcScanned, ref _isPcScanned, value);
            }
        }

        public bool IsNet
        {
            get {
                return _isNet;
            }
            set {
                // Set returns true only when the value changed, so Net is written, and the entity
                // marked dirty, only on a real change. Assigning the same value is a no-op.
                if (Set(() => IsNet, ref _isNet, value)) {
                    Net = IsNet;
                }
            }
        }

        public bool IsInViewMode
        {
            get {
                return _isInViewMode;
            }
            set {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// Stays null when the entity has no critical updates, because OnInitialised creates the
        /// collection only when there is something to add.
        /// </summary>
        public SpecialisedObservableCollection<PcInventoryCriticalUpdate> WindowsUpdates
        {
            get {
                return _windowsUpdates;
            }
            set {
                Set(() => WindowsUpdates, ref _windowsUpdates, value);
            }
        }



        #endregion


        #region Validation for Wrapper

        /// <summary>
        /// Each rule returns string.Empty when the value is valid, and otherwise returns the
        /// message to show.
        /// </summary>
        private void CreateValidations()
        {
            // IsNullOrWhiteSpace means a name made only of spaces is rejected, the same as null or
            // empty.
            AddPropertyValidation(() => Name, () => string.IsNullOrWhiteSpace(Name) ? "Name cannot be blank." : string.Empty);
            // Only presence is checked. Any date, including a future one, passes.
            AddPropertyValidation(() => AuditDate, () => !AuditDate.HasValue ? "Audit date cannot be blank." : string.Empty);
            AddPropertyValidation(() => Location, () => string.IsNullOrWhiteSpace(Location) ? "Location cannot be blank." : string.Empty);
        }



        #endregion

        #region Properties

        public override void Cleanup()
        {
            base.Cleanup();
        }


        /// <summary>
        /// <see cref="Hardware"/>
        /// </summary>
        public string Hardware
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.Hardware);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Hardware, value)) {
                        this.Entity.Hardware = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Hardware);
                }
            }
        }

        /// <summary>
        /// <see cref="DefaultGateway"/>
        /// </summary>
        public string DefaultGateway
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.DefaultGateway);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DefaultGateway, value)) {
                        this.Entity.DefaultGateway = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DefaultGateway);
                }
            }
        }

        /// <summary>
        /// <see cref="SystemType"/>
        /// </summary>
        public string SystemType
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.SystemType);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SystemType, value)) {
                        this.Entity.SystemType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemType);
                }
            }
        }

        /// <summary>
        /// <see cref="BiosVers"/>
        /// </summary>
        public string BiosVers
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.BiosVers);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.BiosVers, value)) {
                        this.Entity.BiosVers = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BiosVers);
                }
            }
        }

        /// <summary>
        /// <see cref="SubnetMask"/>
        /// </summary>
        public string SubnetMask
        {
            get {
                return
                    (this.Entity == null
                    ? (string)null
                    : this.Entity.SubnetMask);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SubnetMask, value)) {
                        this.Entity.SubnetMask = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SubnetMask);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PcInventoryDetailsViewModel class that 
        /// represents the specified PcInventoryDetails entity.
        /// </summary>
        /// <param name="entity">The PcInventoryDetails entity to be represented by 
        /// the PcInventoryDetailsViewModel object.</param>
        public PcInventoryDetailsViewModel(PcInventoryDetails entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the PcInventoryDetailsViewModel class that 
        /// represents the specified PcInventoryDetails entity.
        /// </summary>
        /// <param name="entity">The PcInventoryDetails entity to be represented by 
        /// the PcInventoryDetailsViewModel object.</param>
        /// <param name="isStartMarkingDirty">Flag that shows whether the Model needs to start marking dirty</param>
        public PcInventoryDetailsViewModel(PcInventoryDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already the passed-in entity when
            // status, age, updates and validations are derived.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the PcInventoryDetailsViewModel class.
        /// </summary>
        public PcInventoryDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the PcInventoryDetailsViewModel class.
        /// </summary>
        /// <param name="isStartMarkingDirty">Flag that shows whether the Model needs to start marking dirty</param>
        public PcInventoryDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PcInventoryDetails(), context, true, isStartMarkingDirty, true)
        {
            // Same initialisation as the entity constructor, but over a freshly created
            // PcInventoryDetails. IsDeleted and InstalledDate are then whatever that new object
            // holds, so status, age and updates follow from those values.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised. An instance built this way has no validations, no Status,
        /// StatusCode or StatusColor, no Age and no WindowsUpdates.
        /// </summary>
        public PcInventoryDetailsViewModel()
        {
        }
        #endregion

        /// <summary>
        /// Derives the read-only display state from the entity and then registers validations.
        /// Every constructor that takes a navigation context calls it exactly once.
        /// </summary>
        private void OnInitialised()
        {
            // IsDeleted == true is false for null, so a record with no deleted flag shows as
            // Active.
            Status = IsDeleted == true
                           ? InventoryStatus.Deleted
                           : InventoryStatus.Active;
            // The description comes from the enum value chosen by the same test as Status, so the
            // two always agree.
            StatusDescription = EnumsHelper.GetDescription(IsDeleted == true
                                                                        ? InventoryStatus.Deleted
                                                                        : InventoryStatus.Active);
            // Short codes: "DL" for a deleted record and "A" for an active one.
            StatusCode = IsDeleted == true
                              ? "DL"
                              : "A";
            // Red marks a deleted record and Green an active one.
            StatusColor = IsDeleted == true
                               ? KPI.Red
                               : KPI.Green;

            // A null date and DateTime.MinValue are both treated as "no install date", and Age is
            // then left null.
            if (InstalledDate.HasValue && InstalledDate != default(DateTime)) {
                //Calculate year month day
                int monthDifference = ((DateTime.Now.Year - InstalledDate.Value.Year) * 12
                    + DateTime.Now.Month)
                    - InstalledDate.Value.Month;
                // A month counts only once the current day of month reaches the install day.
                // Example: installed on day 20 of month 3, and now it is day 10 of month 5 two
                // years later. That gives 2*12 + 5 - 3 = 26 months, minus 1 for the day, so 25
                // months.
                monthDifference += DateTime.Now.Day >= InstalledDate.Value.Day ? 0 : -1;
                // Integer division gives whole years. For 25 months that is 2 years with 25 - 24 =
                // 1 month left, so Age becomes "2 Yr. 1 M".
                int year = monthDifference / 12;
                //need year but no months so reduce the months by the number of months of the years
                int months = monthDifference - (year * 12);
                // Zero parts are left out, so exactly 12 months gives "1 Yr. " and 5 months gives
                // "5 M". If InstalledDate falls in a later month than now, monthDifference is
                // negative, neither part is added, and Age stays empty.
                Age = (year > 0 ? year + " Yr. " : "") +
                      (months > 0 ? months + " M" : "");
                // Reached only when less than one full month has passed, so the age is shown in
                // days instead.
                if (string.IsNullOrWhiteSpace(Age) && year == 0 && months == 0) {
                    // The +1 counts the install day itself. A date 9 days before today at midnight
                    // gives 9 + 1 = "10 Day(s)", and installing today gives "1 Day(s)".
                    int nViewAge = (DateTime.Now.Date - InstalledDate).Value.Days + 1;
                    //added +1 to include the installation day also in the age count 
                    Age = nViewAge + " Day(s)";
                }
            }
            // Entity is checked again here because the proxies return null rather than throwing
            // when there is no entity.
            if (Entity != null && Entity.CriticalUpdates != null && Entity.CriticalUpdates.Any()) {
                if (WindowsUpdates == null) {
                    // The collection is created lazily and bound to the same NavigationContext as
                    // this view model.
                    WindowsUpdates = new SpecialisedObservableCollection<PcInventoryCriticalUpdate>(NavigationContext);
                }
                // AddRange appends to any collection that is already present. ToList takes a
                // snapshot of the entity's list at this moment.
                WindowsUpdates.AddRange(Entity.CriticalUpdates.ToList());
            }
            // Registered last, after all derived properties have been assigned.
            CreateValidations();
        }
    }
}

/*
 * Exposes the text fields of a PC inventory record as bindable properties that read from and write
 * to the wrapped entity. It also carries two properties kept only on the view model: a selected
 * vessel menu item and a collection of critical updates. Every proxy getter yields null while no
 * entity is attached, and every proxy setter then does nothing. With an entity attached, a setter
 * writes the value only when it differs, calls AddConditionalIsDirty after that write, and raises
 * a change notification for the property on every call. The constructors pass either a given
 * entity or a new PcInventoryDetails to the base wrapper and then run OnInitialised.
 */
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
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Interface;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one PcInventoryDetails entity for binding. The proxy properties read and write
    /// straight through to Entity, so changes land on the entity itself rather than on a copy held
    /// here. The Status, Age and WindowsUpdates members are derived once, in OnInitialised.
    /// </summary>
    public partial class
        PcInventoryDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PcInventory.PcInventoryDetails>
    {

        #region Private Fields
        #endregion
        #region Proxies

        public string Comments
        {
            // With Entity null the binding receives null instead of hitting a
            // NullReferenceException, so a detached view model can still be bound safely.
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Comments);
            }
            set {
                // When Entity is null the assignment is discarded and no PropertyChanged is
                // raised, so nothing tells a binding that the value was dropped.
                if (this.Entity != null) {
                    // object.Equals on two strings compares contents ordinally and
                    // case-sensitively, and treats two nulls as equal. Example: stored "Desk 4"
                    // and new "desk 4" counts as a change; stored null and new null does not;
                    // stored null and new "" does.
                    if (!object.Equals(this.Entity.Comments, value)) {
                        this.Entity.Comments = value;
                        // Dirty marking sits inside the inequality check, so typing the same text
                        // again does not reach AddConditionalIsDirty a second time.
                        this.AddConditionalIsDirty();
                    }
                    // The notification is outside the inequality check. Assigning "Desk 4" over
                    // "Desk 4" writes nothing but still raises PropertyChanged for Comments.
                    this.RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        /// <summary>
        /// Cpu is kept as free text. Nothing on the way in parses or checks its format, so any
        /// string, including an empty one, is accepted and stored.
        /// </summary>
        public string Cpu
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Cpu);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.Cpu, value)) {
                        // The entity is updated before the dirty call, so AddConditionalIsDirty
                        // runs when the entity already holds the new value.
                        this.Entity.Cpu = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Cpu);
                }
            }
        }

        public string DisplAdapt
        {
            // Reads the live entity value on every call and caches nothing here. A change made
            // directly on the entity shows up on the next read, but no notification announces it.
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.DisplAdapt);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.DisplAdapt, value)) {
                        this.Entity.DisplAdapt = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda names this view model property, so the notified name is checked
                    // at compile time and follows a rename of the property.
                    this.RaisePropertyChanged(() => this.DisplAdapt);
                }
            }
        }

        public string File
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.File);
            }
            set {
                if (this.Entity != null) {
                    // Example: stored "report.txt" and new "report.txt" skips the write and the
                    // dirty call but still notifies. New null over "report.txt" writes null and
                    // marks dirty.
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
            // GuId is a string, not a System.Guid, so no parsing happens when it is read or
            // written.
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.GuId);
            }
            set {
                if (this.Entity != null) {
                    // Because comparison is ordinal text, "ABC-1" and "abc-1" count as different
                    // values here, even if both spell the same identifier.
                    if (!object.Equals(this.Entity.GuId, value)) {
                        this.Entity.GuId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GuId);
                }
            }
        }

        public string Keyboard
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Keyboard);
            }
            set {
                if (this.Entity != null) {
                    // The same compare, write, mark dirty, notify order as the other proxies. A
                    // redundant assignment still costs one PropertyChanged event but causes no
                    // write.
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
                    ? null
                    : this.Entity.Location);
            }
            set {
                // Location has no lookup or validation in this setter; whatever text arrives is
                // written as long as an entity is attached.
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
                    ? null
                    : this.Entity.Manufact);
            }
            set {
                if (this.Entity != null) {
                    // Manufact is compared and stored as given, with no trimming, so "Acme " with
                    // a trailing space differs from "Acme" and marks the wrapper dirty.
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
                // Unlike its neighbours this proxy omits the this. qualifier. That changes
                // nothing, because Entity, AddConditionalIsDirty and RaisePropertyChanged resolve
                // to the same members.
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
                    // Model in the lambda is this property, declared in this class, so the
                    // notification carries this property's name.
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public string Monitor
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Monitor);
            }
            set {
                if (this.Entity != null) {
                    // The null check on Entity guards both the comparison and the write, so there
                    // is no path that reads Entity.Monitor on a detached view model.
                    if (!object.Equals(this.Entity.Monitor, value)) {
                        this.Entity.Monitor = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Monitor);
                }
            }
        }

        public string Name
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Name);
            }
            set {
                if (this.Entity != null) {
                    // Example: with Entity attached and Name null, setting "PC-12" writes it,
                    // marks dirty and notifies. Setting "PC-12" again only notifies.
                    if (!object.Equals(this.Entity.Name, value)) {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string NetCard1
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.NetCard1);
            }
            set {
                if (this.Entity != null) {
                    // NetCard1 and NetCard2 are independent fields. Writing one never touches or
                    // notifies the other.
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
                    ? null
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
                    ? null
                    : this.Entity.NetIp);
            }
            set {
                if (this.Entity != null) {
                    // NetIp is plain text. No address parsing happens here, so malformed or empty
                    // input is stored as given.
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
                    ? null
                    : this.Entity.NetMac);
            }
            set {
                if (this.Entity != null) {
                    // NetMac is compared as text, so "00-1A" and "00:1a" count as different values
                    // and the second assignment marks the wrapper dirty.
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
                    ? null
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
                    ? null
                    : this.Entity.NetUser);
            }
            set {
                if (this.Entity != null) {
                    // Setting NetUser affects only this field and the dirty state; nothing here
                    // updates UpdatedBy or any other proxy in response.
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
                    ? null
                    : this.Entity.Os);
            }
            set {
                if (this.Entity != null) {
                    // Os, OsVers, OsServPack and OsProdId are stored separately. Changing one
                    // leaves the others untouched, and no consistency between them is enforced
                    // here.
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
                    ? null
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
                    ? null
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
                    ? null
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
                    ? null
                    : this.Entity.PciId);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.PciId, value)) {
                        // PciId is text with no format check. An empty string replaces a null
                        // value and counts as a change.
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
                    ? null
                    : this.Entity.Ram);
            }
            set {
                if (this.Entity != null) {
                    // Ram is a string, not a number, so "8192" and "8192 MB" are different values
                    // and no unit conversion is applied.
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
                    ? null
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

        /// <summary>
        /// UpdatedBy is written only when a caller sets it. No proxy in this class stamps it
        /// automatically when other fields change.
        /// </summary>
        public string UpdatedBy
        {
            get {
                return
                    (this.Entity == null
                    ? null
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

        public string VesId
        {
            get {
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.VesId);
            }
            set {
                if (this.Entity != null) {
                    // VesId is independent of SelectedVessel. Changing the selected vessel does
                    // not write VesId anywhere in this class.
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
            // Backed by a field on the view model, not by the entity, so its value is not part of
            // the wrapped PcInventoryDetails.
            get {
                return _selectedVessel;
            }
            set {
                // Goes through the base Set helper rather than the proxy pattern, and makes no
                // AddConditionalIsDirty call, so choosing a vessel does not take the dirty path
                // the entity proxies use.
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Stays null when the entity has no critical updates, because OnInitialised creates the
        /// collection only when there is something to add.
        /// </summary>
        public SpecialisedObservableCollection<PcInventoryCriticalUpdate> WindowsUpdates
        {
            get {
                // Returns the current collection reference. Callers that add to it change the
                // shared instance held here, not a copy.
                return _windowsUpdates;
            }
            set {
                // Assigning a new collection replaces the reference through the base Set helper.
                // No AddConditionalIsDirty call happens, so swapping the list does not take the
                // entity dirty path.
                Set(() => WindowsUpdates, ref _windowsUpdates, value);
            }
        }

        #endregion
        #region Validation for Wrapper



        #endregion

        #region Properties

        public override void Cleanup()
        {
            // Only delegates to the base. SelectedVessel and WindowsUpdates are not cleared here,
            // so they keep their references after Cleanup unless the base releases them.
            base.Cleanup();
        }


        /// <summary>
        /// <see cref="Hardware"/>
        /// </summary>
        public string Hardware
        {
            get {
                // Like the proxies above, it reads Entity.Hardware live and returns null while no
                // entity is attached.
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.Hardware);
            }
            set {
                if (this.Entity != null) {
                    // Example: stored "Desktop" and new "Laptop" writes, marks dirty and notifies.
                    // A later "Laptop" only notifies.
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
                    ? null
                    : this.Entity.DefaultGateway);
            }
            set {
                if (this.Entity != null) {
                    // DefaultGateway is text with no address validation, so any string, including
                    // an empty one, is accepted.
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
                    ? null
                    : this.Entity.SystemType);
            }
            set {
                if (this.Entity != null) {
                    // Example: stored null and new "x64" counts as a change, because
                    // object.Equals(null, "x64") is false.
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
                    ? null
                    : this.Entity.BiosVers);
            }
            set {
                if (this.Entity != null) {
                    // BiosVers is compared as an ordinal string, so version text is not
                    // interpreted. "1.10" and "1.1" are different values even though they may name
                    // the same release.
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
                // Returns null while no entity is attached. The mask is plain text, and no parsing
                // or network check happens here.
                return
                    (this.Entity == null
                    ? null
                    : this.Entity.SubnetMask);
            }
            set {
                if (this.Entity != null) {
                    if (!object.Equals(this.Entity.SubnetMask, value)) {
                        this.Entity.SubnetMask = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised whenever an entity is attached, even if the mask was unchanged,
                    // matching every other proxy in this class.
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
    }
}

/*
 * Wraps a CountryPortResponse as a bindable row for one country's ports. Entity-backed properties
 * pass reads and writes through to the wrapped entity, mark the row dirty on real changes and
 * always raise PropertyChanged. Selection, view mode, the port list and the alert flag are held in
 * fields of this wrapper instead. Both constructors that take a context end in OnInitialised,
 * which subscribes for port lists addressed to this row; each list that arrives replaces
 * PortList's field and rebuilds NoOfPortText. Cleanup must unregister with that same token, and a
 * real change of IsSelected fires SelectionChanged.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Message;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance.AlertMaintainer
{
    /// <summary>
    /// Row for one country and its ports. It tracks which ports are chosen and shows the count as
    /// "chosen/total", for example "3/12". It receives the chosen ports through the Messenger,
    /// using this row's ID as the token.
    /// </summary>
    public partial class CountryPortResponseViewModel : BaseEntityWrapper<CountryPortResponse>
    {
        #region Constructors


        /// <summary>
        /// Wraps an existing entity with dirty marking started, by passing true to the
        /// three-argument constructor.
        /// </summary>
        public CountryPortResponseViewModel(CountryPortResponse entity, INavigationContext context) : this(entity, context, true)
        {

        }

        /// <summary>
        /// Hands the given entity to the base with false as the third argument, where the
        /// new-entity constructor passes true; the hook runs only after the base constructor has
        /// finished.
        /// </summary>
        public CountryPortResponseViewModel(CountryPortResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated is skipped here, so any setup placed there applies to new entities only.
            OnInitialised();
        }

        /// <summary>
        /// Builds a row over a fresh entity with dirty marking started.
        /// </summary>
        public CountryPortResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new empty entity. Only this path runs OnCreated.
        /// </summary>
        public CountryPortResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CountryPortResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so its setup is in place before the Messenger
            // registration and the first count text.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs no hooks, so it never registers with the Messenger. OnPortsSelected never reaches
        /// an instance built this way.
        /// </summary>
        public CountryPortResponseViewModel() { }

        #endregion

        #region Partial class methods

        /// <summary>
        /// Empty; called only from the new-entity constructor.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Called last from both constructors that take a context, after the base constructor has
        /// run. When no entity is wrapped, SetNoOfPorts does nothing and the count text stays null.
        /// </summary>
        private void OnInitialised()
        {
            // Only List<string> messages sent with this row's ID as the token reach
            // OnPortsSelected. Cleanup must unregister with the same token.
            Messenger.Default.Register<List<string>>(this, ID, OnPortsSelected);
            // _portList is still null here, so the text starts as all ports, for example "12/12".
            SetNoOfPorts();
        }

        #endregion
        #region Fields

        
        #endregion

        #region Properties

        #region IsInViewMode

        /// <summary>
        /// Decides which dialog OpenSelectPortDialog opens: the view dialog when true, the select
        /// dialog when false.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // Held in a field of this wrapper, not on the entity, so switching mode never
                // marks the row dirty.
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        #endregion

        #region IsSelected
        /// <summary>
        /// UI selection flag kept in a field; it is not stored on the entity and does not mark the
        /// row dirty.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;

            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the current
                // value again raises no SelectionChanged. SelectCountry writes the field directly
                // and raises PropertyChanged without going through here, so it never fires
                // SelectionChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        #endregion

        #region PortList
        /// <summary>
        /// Null or empty means no subset was picked, and the text then counts every port as chosen.
        /// Setting this does not rebuild NoOfPortText.
        /// </summary>
        public List<string> PortList
        {
            get
            {
                return _portList;
            }
            set
            {
                // Set compares list references, so assigning a new list with the same items still
                // counts as a change and raises PropertyChanged.
                Set(() => PortList, ref _portList, value);
            }
        }
        #endregion
        #region HasPortAlert
        /// <summary>
        /// Nullable, so null serves as a third state beside true and false; like the other
        /// field-backed flags it is never written to the entity.
        /// </summary>
        public bool? HasPortAlert
        {
            get
            {
                return _hasPortAlert;
            }
            set
            {
                Set(() => HasPortAlert, ref _hasPortAlert, value);
            }
        }

        #endregion
        #region MmaId

        /// <summary>
        /// First of the entity-backed properties; the ones after it repeat its pattern. Reads give
        /// null while no entity is wrapped.
        /// </summary>
        public string MmaId
        {
            get
            {
                return this.Entity==null? null : this.Entity.MmaId;
            }
            set
            {
                // With no entity the write is dropped and no PropertyChanged is raised.
                if (this.Entity != null)
                {
                    // The empty hook leaves value unchanged; code placed in it could rewrite the
                    // value before it is compared and stored.
                    OnMmaIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so clearing an MmaId that is
                    // already null does not mark the row dirty.
                    if (!object.Equals(this.Entity.MmaId, value))
                    {
                        this.Entity.MmaId = value;
                        
                        // Dirty marking happens only after the entity holds the new value and
                        // before the changed hook runs.
                        this.AddConditionalIsDirty();
                        OnMmaIdChanged();
                    }
                    // Raised on every write that reaches an entity, changed or not.
                    RaisePropertyChanged(() => MmaId);
                }
            }
        }
        
        private void OnMmaIdChanging(ref string value) { }
        private void OnMmaIdChanged() { }
        
        #endregion
        #region CountryId

        /// <summary>
        /// Same pass-through pattern as MmaId; its value is also sent to the port dialogs as the
        /// CountryId parameter.
        /// </summary>
        public string CountryId
        {
            get
            {
                return this.Entity==null? null : this.Entity.CountryId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCountryIdChanging(ref value);
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        
                        this.AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        
        private void OnCountryIdChanging(ref string value) { }
        private void OnCountryIdChanged() { }
        
        #endregion
        #region CountryName

        /// <summary>
        /// Also sent to the port dialogs as CountryName, together with this row's ID and the
        /// current port list.
        /// </summary>
        public string CountryName
        {
            get
            {
                return this.Entity==null? null : this.Entity.CountryName;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCountryNameChanging(ref value);
                    if (!object.Equals(this.Entity.CountryName, value))
                    {
                        this.Entity.CountryName = value;
                        
                        this.AddConditionalIsDirty();
                        OnCountryNameChanged();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }
        
        private void OnCountryNameChanging(ref string value) { }
        private void OnCountryNameChanged() { }
        
        #endregion
        #region Continent

        /// <summary>
        /// Plain pass-through with empty hooks; a change only marks the row dirty.
        /// </summary>
        public string Continent
        {
            get
            {
                return this.Entity==null? null : this.Entity.Continent;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnContinentChanging(ref value);
                    if (!object.Equals(this.Entity.Continent, value))
                    {
                        this.Entity.Continent = value;
                        
                        this.AddConditionalIsDirty();
                        OnContinentChanged();
                    }
                    RaisePropertyChanged(() => Continent);
                }
            }
        }
        
        private void OnContinentChanging(ref string value) { }
        private void OnContinentChanged() { }
        
        #endregion
        #region WorldRegion

        /// <summary>
        /// Same pattern as Continent; its changed hook is empty.
        /// </summary>
        public string WorldRegion
        {
            get
            {
                return this.Entity==null? null : this.Entity.WorldRegion;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnWorldRegionChanging(ref value);
                    if (!object.Equals(this.Entity.WorldRegion, value))
                    {
                        this.Entity.WorldRegion = value;
                        
                        this.AddConditionalIsDirty();
                        OnWorldRegionChanged();
                    }
                    RaisePropertyChanged(() => WorldRegion);
                }
            }
        }
        
        private void OnWorldRegionChanging(ref string value) { }
        private void OnWorldRegionChanged() { }
        
        #endregion
        #region NumberOfPorts

        /// <summary>
        /// Total used as the denominator of NoOfPortText and as the limit in HasPortIds. Changing
        /// it does not rebuild NoOfPortText; the text is rebuilt only in OnInitialised and
        /// OnPortsSelected.
        /// </summary>
        public int NumberOfPorts
        {
            get
            {
                // Reads 0 without an entity, and HasPortIds then returns false for any list, since
                // no item count is below 0.
                return this.Entity==null? 0 : this.Entity.NumberOfPorts;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnNumberOfPortsChanging(ref value);
                    // For an int, object.Equals boxes both sides and compares the numbers, so
                    // writing 12 over 12 leaves the row clean.
                    if (!object.Equals(this.Entity.NumberOfPorts, value))
                    {
                        this.Entity.NumberOfPorts = value;
                        
                        this.AddConditionalIsDirty();
                        OnNumberOfPortsChanged();
                    }
                    RaisePropertyChanged(() => NumberOfPorts);
                }
            }
        }
        
        private void OnNumberOfPortsChanging(ref int value) { }
        private void OnNumberOfPortsChanged() { }
        
        #endregion
        #region IsCountry

        /// <summary>
        /// Stored flag on the entity; none of this wrapper's own logic branches on it.
        /// </summary>
        public bool IsCountry
        {
            get
            {
                return this.Entity==null? false : this.Entity.IsCountry;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsCountryChanging(ref value);
                    if (!object.Equals(this.Entity.IsCountry, value))
                    {
                        this.Entity.IsCountry = value;
                        
                        this.AddConditionalIsDirty();
                        OnIsCountryChanged();
                    }
                    RaisePropertyChanged(() => IsCountry);
                }
            }
        }
        
        private void OnIsCountryChanging(ref bool value) { }
        private void OnIsCountryChanged() { }
        
        #endregion
        #region PortId

        /// <summary>
        /// Separate from PortList: OnPortsSelected and SetNoOfPorts never read or write it.
        /// </summary>
        public string PortId
        {
            get
            {
                return this.Entity==null? null : this.Entity.PortId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        
                        this.AddConditionalIsDirty();
                        OnPortIdChanged();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        
        private void OnPortIdChanging(ref string value) { }
        private void OnPortIdChanged() { }
        
        #endregion
        #region PortName

        /// <summary>
        /// Pass-through to the entity with empty hooks.
        /// </summary>
        public string PortName
        {
            get
            {
                return this.Entity==null? null : this.Entity.PortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        
                        this.AddConditionalIsDirty();
                        OnPortNameChanged();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        
        private void OnPortNameChanging(ref string value) { }
        private void OnPortNameChanged() { }
        
        #endregion
        #region IsPort

        /// <summary>
        /// Entity flag with false as the no-entity default; like IsCountry, no logic here reads it.
        /// </summary>
        public bool IsPort
        {
            get
            {
                return this.Entity==null? false : this.Entity.IsPort;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsPortChanging(ref value);
                    if (!object.Equals(this.Entity.IsPort, value))
                    {
                        this.Entity.IsPort = value;
                        
                        this.AddConditionalIsDirty();
                        OnIsPortChanged();
                    }
                    RaisePropertyChanged(() => IsPort);
                }
            }
        }
        
        private void OnIsPortChanging(ref bool value) { }
        private void OnIsPortChanged() { }
        
        #endregion
        #region NoOfPortText

        /// <summary>
        /// Usually filled by SetNoOfPorts, which writes Entity.NoOfPortText directly. That path
        /// does not mark the row dirty, unlike this setter.
        /// </summary>
        public string NoOfPortText
        {
            get
            {
                return this.Entity==null? null : this.Entity.NoOfPortText;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnNoOfPortTextChanging(ref value);
                    // Strings compare by value, so writing "3/12" over "3/12" does nothing but
                    // raise PropertyChanged.
                    if (!object.Equals(this.Entity.NoOfPortText, value))
                    {
                        this.Entity.NoOfPortText = value;
                        
                        this.AddConditionalIsDirty();
                        OnNoOfPortTextChanged();
                    }
                    RaisePropertyChanged(() => NoOfPortText);
                }
            }
        }
        
        private void OnNoOfPortTextChanging(ref string value) { }
        private void OnNoOfPortTextChanged() { }
        
        #endregion
        #region IsDeleted

        /// <summary>
        /// Marks the row dirty like any other entity field; nothing in this class filters or hides
        /// rows by it.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity==null? false : this.Entity.IsDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        
                        this.AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        private void OnIsDeletedChanging(ref bool value) { }
        private void OnIsDeletedChanged() { }

        #endregion
        #endregion
        #region Commands
        #region OpenSelectPortDialogCommand
        #endregion
        #endregion
        #region Methods

        #region Event handlers

        /// <summary>
        /// Stores the received list object itself and writes the field, so no PortList change is
        /// raised. Only NoOfPortText is notified, through SetNoOfPorts.
        /// </summary>
        private void OnPortsSelected(List<string> selectedPorts)
        {
            // The next SetNoOfPorts reads this list: with 5 items and NumberOfPorts 40 the text
            // becomes "5/40", while an empty list gives "40/40".
            _portList = selectedPorts;
            // Runs after the field is set so the count uses the new list.
            SetNoOfPorts();
        }


        #endregion

        #region Private methods
        /// <summary>
        /// Reached only through the IsSelected setter when the value changes.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            // Does nothing when no handler is attached.
            RaiseSelectionChanged();
        }

        /// <summary>
        /// The command is always enabled.
        /// </summary>
        private bool CanOpenSelectPortDialog()
        {
            return true;
        }

        #endregion


        #endregion
    }
}

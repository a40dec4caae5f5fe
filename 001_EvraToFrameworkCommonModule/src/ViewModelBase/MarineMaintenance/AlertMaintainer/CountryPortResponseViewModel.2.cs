using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Factories;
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
    public class CountryPortResponseViewModel : BaseEntityWrapper<CountryPortResponse>
    {
        #region Constructors


        public CountryPortResponseViewModel(CountryPortResponse entity, INavigationContext context) : this(entity, context, true)
        {

        }

        public CountryPortResponseViewModel(CountryPortResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CountryPortResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new empty entity. Only this path runs OnCreated.
        /// </summary>
        public CountryPortResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CountryPortResponse(), context, true, isStartMarkingDirty, true)
        {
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

        private void OnCreated()
        {
        }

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
        private bool _isInViewMode;
        private bool _isSelected;
        public System.Action SelectionChanged;
        /// <summary>
        /// Invoked after the port dialog navigation call returns, in both view and select modes.
        /// </summary>
        public System.Action OnSelectionPortOpen;
        private List<string> _portList;
       
        private bool? _hasPortAlert;

        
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
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        #endregion

        #region IsSelected
        public bool IsSelected
        {
            get
            {
                return _isSelected;

            }
            set
            {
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
                Set(() => PortList, ref _portList, value);
            }
        }
        #endregion
        #region HasPortAlert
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

        public string MmaId
        {
            get
            {
                return this.Entity==null? null : this.Entity.MmaId;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnMmaIdChanging(ref value);
                    if (!object.Equals(this.Entity.MmaId, value))
                    {
                        this.Entity.MmaId = value;
                        
                        this.AddConditionalIsDirty();
                        OnMmaIdChanged();
                    }
                    RaisePropertyChanged(() => MmaId);
                }
            }
        }
        
        private void OnMmaIdChanging(ref string value) { }
        private void OnMmaIdChanged() { }
        
        #endregion
        #region CountryId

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
                return this.Entity==null? 0 : this.Entity.NumberOfPorts;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnNumberOfPortsChanging(ref value);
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

        private RelayCommand _openSelectPortDialogCommand;
        public RelayCommand OpenSelectPortDialogCommand
        {
            get
            {
                return _openSelectPortDialogCommand ?? (_openSelectPortDialogCommand = new RelayCommand(OpenSelectPortDialog, CanOpenSelectPortDialog));
            }
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// True only for a non-empty list with fewer entries than NumberOfPorts. Examples: 3 of 12
        /// gives true, 12 of 12 gives false. A null or empty list gives false.
        /// </summary>
        public bool HasPortIds()
        {
            if (_portList != null && _portList.Any())
            {
                return _portList.Count() < NumberOfPorts;
            }
            else return false;
        }

        #region Event handlers

        /// <summary>
        /// Stores the received list object itself and writes the field, so no PortList change is
        /// raised. Only NoOfPortText is notified, through SetNoOfPorts.
        /// </summary>
        private void OnPortsSelected(List<string> selectedPorts)
        {
            _portList = selectedPorts;
            SetNoOfPorts();
        }

        /// <summary>
        /// Writes the field and raises PropertyChanged without going through the setter. Selecting
        /// this way never invokes SelectionChanged, and it raises even if the row was already
        /// selected.
        /// </summary>
        public void SelectCountry()
        {
            _isSelected = true;
            RaisePropertyChanged(() => IsSelected);
        }


        #endregion

        #region Private methods
        private void OnIsSelectedChanged()
        {
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// The command is always enabled.
        /// </summary>
        private bool CanOpenSelectPortDialog()
        {
            return true;
        }

        private void OpenSelectPortDialog()
        {
            // Both dialogs receive the same parameters; only the target differs.
            if (_isInViewMode)
            {
                VMService.ModuleNavigationService.PortPlanning.NavigateViewPortDialog(NavigationContext,
                    GetSelectPortParameters());
            }
            else
            {
                VMService.ModuleNavigationService.PortPlanning.NavigateSelectPortDialog(NavigationContext,
                    GetSelectPortParameters());
            }

            RaiseOnSelectionPortOpen();
        }

        /// <summary>
        /// ParentId carries the same ID that OnInitialised uses as the Messenger token.
        /// SelectedPorts passes the current list reference, which may be null.
        /// </summary>
        private Dictionary<string, object> GetSelectPortParameters()
        {
            return new Dictionary<string, object>()
            {
                {"ParentId", ID},
                {"CountryId", CountryId},
                {"CountryName", CountryName},
                {"SelectedPorts", _portList}
            };
        }

        /// <summary>
        /// Builds "chosen/total". Examples: 3 chosen of 12 gives "3/12"; a null or empty list gives
        /// "12/12". When Entity is null it neither writes the text nor raises a notification.
        /// </summary>
        private void SetNoOfPorts()
        {
            if (Entity != null)
            {
                if (_portList != null && _portList.Any())
                {
                    // The concatenation starts with an int, but it still yields a string because
                    // "/" is a string operand.
                    Entity.NoOfPortText = _portList.Count() + "/" + NumberOfPorts;
                }
                else
                {
                    Entity.NoOfPortText = NumberOfPorts + "/" + NumberOfPorts;
                }

                RaisePropertyChanged(() => NoOfPortText);
            }

        }

        private void RaiseOnSelectionPortOpen()
        {
            OnSelectionPortOpen?.Invoke();
        }
        #endregion

        public override void Cleanup()
        {
            // Uses the same ID token as the registration in OnInitialised.
            Messenger.Default.Unregister<List<string>>(this, ID, OnPortsSelected);
            SelectionChanged = null;
            _openSelectPortDialogCommand = null;
            OnSelectionPortOpen = null;
            if (_portList != null)
            {
                // Clear empties the list object itself. This is the same object received in
                // OnPortsSelected or assigned through PortList, so any other holder sees it
                // emptied.
                _portList.Clear();
                _portList = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}

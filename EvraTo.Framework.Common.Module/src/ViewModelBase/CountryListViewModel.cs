/*
 * Shows one country row in a port planning list by wrapping a CountryList entity with
 * change-notifying, write-through properties. The entity constructor subscribes to the MvvmLight
 * default Messenger for List<string> messages under this row's ID, then sets the port count text.
 * OpenSelectPortDialogCommand opens a view or a select port dialog and passes ID as ParentId
 * together with the country and the current port list. A list sent back under that ID token lands
 * in OnPortsSelected, which stores it, rewrites NoOfPortText and raises SelectionChanged. Cleanup
 * removes that subscription and drops the delegates and the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CountryListViewModel : BaseEntityWrapper<CountryList>
    {
        #region Constructors
        /// <summary>
        /// Skips OnInitialised, so an instance built this way never subscribes to port selections
        /// and leaves NoOfPortText as it is.
        /// </summary>
        public CountryListViewModel()
        {
        }

        /// <summary>
        /// ID and Entity are read only after the base constructor has run, when OnInitialised
        /// subscribes under ID and computes the count text.
        /// </summary>
        public CountryListViewModel(CountryList entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Invoked by OnPortsSelected after the list and the count text are updated. Assigning it
        /// replaces any earlier handler.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// Invoked right after either port dialog navigation call.
        /// </summary>
        public Action OnSelectionPortOpen;
        private bool _isInViewMode = false;
        private bool _isSelected = false;
        /// <summary>
        /// Null and empty are treated alike: SetNoOfPorts shows N/N and HasPortIds returns false.
        /// </summary>
        private List<string> _portList;
        private KPI _priorityKPI;
        #endregion

        #region Methods
        /// <summary>
        /// Created on first access with CanOpenSelectPortDialog as its guard. Cleanup nulls it, so
        /// a later access builds a new one.
        /// </summary>
        private RelayCommand _openSelectPortDialogCommand;

        public RelayCommand OpenSelectPortDialogCommand => _openSelectPortDialogCommand ?? (_openSelectPortDialogCommand = new RelayCommand(OpenSelectPortDialog, CanOpenSelectPortDialog));

        /// <summary>
        /// True only for a partial selection, meaning a non-empty list with fewer entries than
        /// NumberOfPorts. For example, 3 picked of 5 gives true, 5 of 5 gives false, and a null or
        /// empty list gives false. Duplicate entries are each counted.
        /// </summary>
        public bool HasPortIds()
        {
            if (_portList != null && _portList.Any())
                return _portList.Count() < this.NumberOfPorts;
            return false;
        }

        /// <summary>
        /// Sets the flag directly and notifies IsSelected. No entity field changes and
        /// AddConditionalIsDirty is not called.
        /// </summary>
        public void SelectCountry()
        {
            _isSelected = true;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Raises the selection changed.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Opens the select port dialog.
        /// </summary>
        private void OpenSelectPortDialog()
        {
            // IsInViewMode picks the view dialog over the select dialog. Both get a parameter
            // dictionary built fresh on each call.
            if (_isInViewMode)
                VMService.ModuleNavigationService.PortPlanning.NavigateViewPortDialog(NavigationContext, GetSelectPortParameters());
            else
                VMService.ModuleNavigationService.PortPlanning.NavigateSelectPortDialog(NavigationContext, GetSelectPortParameters());
            // Raised once the navigation call returns, not when ports are chosen. Chosen ports
            // reach this row separately through OnPortsSelected.
            RaiseOnSelectionPortOpen();
        }

        /// <summary>
        /// Gets the select port parameters.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetSelectPortParameters()
        {
            // ParentId is this wrapper's ID, the same token OnInitialised subscribes under.
            // SelectedPorts passes the current list instance itself, which may be null.
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "CountryId", CountryId },
                { "CountryName", CountryName },
                { "SelectedPorts", _portList }
            };
        }

        /// <summary>
        /// The port dialog opens only for a country that has ports.
        /// </summary>
        private bool CanOpenSelectPortDialog()
        {
            // A country with zero ports, or a row with no entity, disables the command.
            return Entity != null && NumberOfPorts > 0;
        }

        /// <summary>
        /// Takes the ports picked in the dialog for this country and refreshes the count text.
        /// </summary>
        private void OnPortsSelected(List<string> selectedPorts)
        {
            // Stores the received instance by reference, so Cleanup later clears that same list.
            // Unlike the PortList setter, this path also refreshes NoOfPortText.
            _portList = selectedPorts;
            SetNoOfPorts();
            // No PropertyChanged is raised for PortList here, so bindings to PortList are not told
            // about the new list.
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Writes Entity.NoOfPortText directly instead of through its setter, so this refresh never
        /// calls AddConditionalIsDirty. For example, NumberOfPorts 7 with 2 picked gives "2/7", and
        /// a null or empty list gives "7/7". With no entity nothing is written or raised.
        /// </summary>
        private void SetNoOfPorts()
        {
            if (Entity != null)
            {
                if (_portList != null && _portList.Any())
                    Entity.NoOfPortText = _portList.Count().ToString() + "/" + this.NumberOfPorts.ToString();
                else
                    Entity.NoOfPortText = this.NumberOfPorts.ToString() + "/" + this.NumberOfPorts.ToString();
                RaisePropertyChanged(() => NoOfPortText);
            }
        }

        private void RaiseOnSelectionPortOpen()
        {
            if (OnSelectionPortOpen != null)
            {
                OnSelectionPortOpen();
            }
        }

        private KPI GetKPIForPriority()
        {
            // A blank PriorityId gives a null priority. Otherwise EnumsHelper maps the id to an
            // AlertPriority value.
            var priority = !string.IsNullOrWhiteSpace(PriorityId) ? EnumsHelper.GetEnumById<AlertPriority>(PriorityId) : (AlertPriority?)null;
            // Fills the Priority text from the enum description only when it is blank. Because
            // this goes through the setter, reading the KPI can call AddConditionalIsDirty as a
            // side effect.
            if (string.IsNullOrWhiteSpace(Priority) && priority.HasValue)
                Priority = EnumsHelper.GetDescription(priority.Value);

            // Critical and Major give Red, Minor and Low give Amber, and a null priority or any
            // other value gives Green.
            switch (priority)
            {
                case AlertPriority.Critical:
                case AlertPriority.Major:
                    return KPI.Red;
                case AlertPriority.Minor:
                case AlertPriority.Low:
                    return KPI.Amber;
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// <see cref="BaseEntityWrapper.Cleanup()"/>
        /// </summary>
        public override void Cleanup()
        {
            // The token and handler match the registration in OnInitialised; both have to match
            // for that subscription to be removed.
            Messenger.Default.Unregister<List<string>>(this, ID, OnPortsSelected);
            SelectionChanged = null;
            _openSelectPortDialogCommand = null;
            OnSelectionPortOpen = null;
            // Clear empties the instance received through the Messenger, so any other holder of
            // that same list sees it emptied too.
            if (_portList != null)
            {
                _portList.Clear();
                _portList = null;
            }
            base.Cleanup();
        }
        #endregion

        #region Properties
        public string CountryId
        {
            get { return Entity?.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string CountryName
        {
            get { return Entity?.CountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryName);
                }
            }
        }

        public string Continent
        {
            get { return Entity?.Continent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Continent, value))
                    {
                        Entity.Continent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Continent);
                }
            }
        }

        public string WorldRegion
        {
            get { return Entity?.WorldRegion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorldRegion, value))
                    {
                        Entity.WorldRegion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorldRegion);
                }
            }
        }

        /// <summary>
        /// Returns 0 with no entity. CanOpenSelectPortDialog then stays false, and SetNoOfPorts and
        /// HasPortIds compare against 0.
        /// </summary>
        public int NumberOfPorts
        {
            get { return Entity != null ? Entity.NumberOfPorts : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfPorts, value))
                    {
                        Entity.NumberOfPorts = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfPorts);
                }
            }
        }

        public bool IsCountrySelected
        {
            get { return Entity != null ? Entity.IsCountrySelected : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCountrySelected, value))
                    {
                        Entity.IsCountrySelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCountrySelected);
                }
            }
        }

        public string PortId
        {
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public bool IsPort
        {
            get { return Entity != null ? Entity.IsPort : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPort, value))
                    {
                        Entity.IsPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPort);
                }
            }
        }

        /// <summary>
        /// Usually written by SetNoOfPorts, which bypasses this setter. A direct set here marks
        /// dirty, and the next port selection overwrites it.
        /// </summary>
        public string NoOfPortText
        {
            get { return Entity?.NoOfPortText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfPortText, value))
                    {
                        Entity.NoOfPortText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfPortText);
                }
            }
        }

        public bool? HasCountryAlert
        {
            get { return Entity?.HasCountryAlert; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasCountryAlert, value))
                    {
                        Entity.HasCountryAlert = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCountryAlert);
                }
            }
        }

        public bool? HasPortAlert
        {
            get { return Entity?.HasPortAlert; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasPortAlert, value))
                    {
                        Entity.HasPortAlert = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasPortAlert);
                }
            }
        }

        public string Priority
        {
            get { return Entity?.Priority; }
            set
            {
                if (Entity != null)
                {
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
        /// GetKPIForPriority looks this id up as an AlertPriority, and a blank value maps to Green.
        /// </summary>
        public string PriorityId
        {
            get { return Entity?.PriorityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Subscribes with the ID token, so only lists sent under this row's ID reach
            // OnPortsSelected. SetNoOfPorts then shows N/N because _portList is still null at this
            // point.
            Messenger.Default.Register<List<string>>(this, ID, OnPortsSelected);
            SetNoOfPorts();
        }

        #endregion
        /// <summary>
        /// Read each time the port dialog command executes, so a change only affects the next
        /// opening.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                _isInViewMode = value;
                RaisePropertyChanged(() => IsInViewMode);
            }
        }

        /// <summary>
        /// Setting replaces the list without calling SetNoOfPorts or SelectionChanged, so
        /// NoOfPortText keeps its old value until the next OnPortsSelected.
        /// </summary>
        public List<string> PortList
        {
            get { return _portList; }
            set
            {
                _portList = value;
                RaisePropertyChanged(() => PortList);
            }
        }
    }
}

/*
 * Keeps a list of country rows and port rows for a port-planning screen and fills it from two
 * messenger channels keyed by this view model's ID. The add commands open dialogs through the
 * navigation service and pass that ID as "ParentId". Lists of CountryList or PortDetail sent on
 * that token are turned into CountryListViewModel rows, and rows already present are skipped.
 * Removal asks for confirmation first and then drops the selected rows. Each row's
 * SelectionChanged refreshes command state, and OnItemAdded tells the owner after contents change;
 * Cleanup must run to end the messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Dialog;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortCountriesCollectionViewModel : BaseEntityCollection<CountryListViewModel>
    {
        #region Properties

        /// <summary>
        /// Invoked after either message handler adds rows and also after a confirmed removal, so a
        /// subscriber hears about any change in contents, not only additions.
        /// </summary>
        public Action OnItemAdded;

        private RelayCommand _addCountriesCommand;
        public RelayCommand AddCountriesCommand
        {
            get
            {
                // Built once on first access and cached; CanAddCountries always returns true, so
                // the command is always enabled.
                return _addCountriesCommand ?? (_addCountriesCommand = new RelayCommand(AddCountries, CanAddCountries));
            }
        }

        private RelayCommand _addPortsCommand;
        public RelayCommand AddPortsCommand
        {
            get
            {
                return _addPortsCommand ?? (_addPortsCommand = new RelayCommand(AddPorts, CanAddPorts));
            }
        }

        private RelayCommand _removeCountriesCommand;
        public RelayCommand RemoveCountriesCommand
        {
            get
            {
                return _removeCountriesCommand ?? (_removeCountriesCommand = new RelayCommand(RemoveCountries, CanRemoveCountries));
            }
        }

        #endregion

        #region Constructor

        public PortCountriesCollectionViewModel(INavigationContext context) : base(context)
        {
            // The ID token limits delivery to messages sent with the same token, which is the
            // ParentId handed to the dialogs; the method groups resolve to the list-taking
            // overloads AddCountries(List<CountryList>) and AddPorts(List<PortDetail>).
            Messenger.Default.Register<List<CountryList>>(this, ID, AddCountries);
            Messenger.Default.Register<List<DataServices.Shared.Contracts.Common.PortDetail>>(this, ID, AddPorts);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the remove command depends on state, so only its CanExecute is re-raised. The field
        /// is checked instead of the property so that raising does not create a command nobody has
        /// bound yet.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_removeCountriesCommand != null)
            {
                RemoveCountriesCommand.RaiseCanExecuteChanged();
            } 
            base.RaiseCommandChanges();
        }

        private void RaiseOnItemAdded()
        {
            if (OnItemAdded != null)
            {
                OnItemAdded();
            }
        }

        /// <summary>
        /// Assigned to every row's SelectionChanged, so toggling a row's IsSelected re-evaluates
        /// CanRemoveCountries.
        /// </summary>
        private void OnSelectionChanged()
        {
            RaiseCommandChanges();
        }

        #region Port

        private bool CanAddPorts()
        {
            return true;
        }

        private void AddPorts()
        {
            // The ID passed as ParentId is the same token the constructor registered for port
            // lists.
            VMService.ModuleNavigationService.PortPlanning.NavigateAddPortsDialog(NavigationContext, GetAddPortParameters());
        }

        private Dictionary<string, object> GetAddPortParameters()
        {
            return new Dictionary<string,object>
            {
                {"ParentId", ID}
            };
        }

        #endregion


        #region Countries

        private bool CanAddCountries()
        {
            return true;
        }

        private void AddCountries()
        {
            VMService.ModuleNavigationService.PortPlanning.NavigateAddCountriesDialog(NavigationContext, GetAddCountriesParameters());
        }

        private Dictionary<string, object> GetAddCountriesParameters()
        {
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"SelectedCountries", GetSelectedCountries()}
            };
        }

        private List<string> GetSelectedCountries()
        {
            return Items != null && Items.Any() ? new List<string>() : null;
        }

        /// <summary>
        /// Enabled only when at least one row, whether a country or a port, has IsSelected set.
        /// </summary>
        private bool CanRemoveCountries()
        {
            return Items != null && Items.Any(country => country.IsSelected);
        }

        private void RemoveCountries()
        {
            VMService.DialogService.Confirm(GetRemoveCountriesDialog());
        }

        private Common.Model.DialogParameters GetRemoveCountriesDialog()
        {
            return new Common.Model.DialogParameters
            {
                CancelButtonContent = Common.CommonResources.No,
                Closed = OnConfirmationClosed,
                Content = Common.CommonResources.Are_you_sure_you_want_to_remove_selected_records,
                OkButtonContent = Common.CommonResources.Yes
            };
        }

        /// <summary>
        /// Only an explicit true removes rows; false and null both leave the list unchanged. The
        /// selected rows are copied with ToList before RemoveRange, so the collection is not
        /// changed while it is being enumerated.
        /// </summary>
        private void OnConfirmationClosed(bool? shouldRemove)
        {
            if (shouldRemove == true)
            {
                var countries = Items.Where(country => country.IsSelected).ToList();
                if (countries != null && countries.Any())
                {
                    RemoveRange(countries);
                    RaiseOnItemAdded();
                }
            }
        }

        /// <summary>
        /// Null or empty input is ignored. Otherwise OnItemAdded is raised once after the loop,
        /// even when every port was already present.
        /// </summary>
        private void AddPorts(List<DataServices.Shared.Contracts.Common.PortDetail> selectedPorts)
        {
            if (selectedPorts != null && selectedPorts.Any())
            {
                foreach (var selectedPort in selectedPorts)
                {
                    // Ports are de-duplicated by PortId against port rows only. Because the check
                    // runs against the live collection, a port repeated in the incoming list is
                    // added once. For example, with A already present, the input A, B, B adds only
                    // one B.
                    if (!this.Any(port => port.IsPort && port.PortId == selectedPort.PortIdentifier))
                    {
                        var port = new CountryListViewModel(new CountryList
                        {
                            CountryId = selectedPort.CountryCode,
                            CountryName = selectedPort.CountryName,
                            Continent = selectedPort.Continent,
                            WorldRegion = selectedPort.WorldRegion,
                            PortId = selectedPort.PortIdentifier,
                            IsPort = true,
                            PortName = selectedPort.PortName,
                            HasPortAlert = selectedPort.PortAlertAdded,
                            PriorityId = selectedPort.PriorityId
                        }, NavigationContext, false)
                        {
                            // Lets a selection change on the new row refresh the remove command.
                            SelectionChanged = OnSelectionChanged
                        };

                        Add(port);
                    }
                }

                RaiseOnItemAdded();
            }
        }

        /// <summary>
        /// Null or empty input is ignored; otherwise OnItemAdded fires even when no country turned
        /// out to be new.
        /// </summary>
        private void AddCountries(List<CountryList> selectedCountries)
        {
            if (selectedCountries != null && selectedCountries.Any())
            {
                AddNewCountries(selectedCountries);
                RaiseOnItemAdded();
            }
        }

        /// <summary>
        /// Countries are matched by CountryId against non-port rows only, so a port row in the same
        /// country does not block adding the country row. When Items is null, nothing is added.
        /// </summary>
        private void AddNewCountries(List<CountryList> selectedCountries)
        {
            if (Items != null && 
                selectedCountries != null && 
                selectedCountries.Any(selectedCountry => !Items.Any(country => !country.IsPort && country.CountryId == selectedCountry.CountryId)))
            {
                // The outer condition only guards against an empty result; this filter repeats the
                // same test to collect the countries that are not yet present.
                var newCountries = selectedCountries.Where(selectedCountry => 
                    !Items.Any(country => !country.IsPort && country.CountryId == selectedCountry.CountryId)).ToList();

                AddRange(newCountries.Select(nc => new CountryListViewModel(nc, NavigationContext, false)
                {
                    SelectionChanged = OnSelectionChanged
                }));
            }
        }

        private void RemoveAllCountries()
        {
            if (Items != null && Items.Any())
            {
                var countries = Items.Where(country => !country.IsPort).ToList();
                RemoveRange(countries);
            }
        }

        private void RemoveUnselectedCountries(List<CountryList> selectedCountries)
        {
            if (selectedCountries != null && selectedCountries.Any() && 
                Items != null && Items.Any(country => !country.IsPort && !selectedCountries.Any(selectedCountry => selectedCountry.CountryId == country.CountryId)))
            {
                var countries = Items.Where(country => !country.IsPort && !selectedCountries.Any(selectedCountry => selectedCountry.CountryId == country.CountryId)).ToList();
                RemoveRange(countries);
            }
        }

        #endregion

        /// <summary>
        /// Unregistering with the same token and method groups used in the constructor stops the
        /// messenger from delivering to this instance. Because the command fields are nulled, the
        /// getters would build new commands if they were read again.
        /// </summary>
        public override void Cleanup()
        {
            _addCountriesCommand = null;
            _removeCountriesCommand = null;
            _addPortsCommand = null;
            OnItemAdded = null;
            Messenger.Default.Unregister<List<CountryList>>(this, ID, AddCountries);
            Messenger.Default.Unregister<List<DataServices.Shared.Contracts.Common.PortDetail>>(this, ID, AddPorts);
            base.Cleanup();
        }
        
        #endregion
    }
}

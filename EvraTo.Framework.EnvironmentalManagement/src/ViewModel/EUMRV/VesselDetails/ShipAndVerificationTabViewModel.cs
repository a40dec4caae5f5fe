/*
 * Edits a vessel's ship details and verifier details on one tab, with a country picker. The
 * constructor wraps the supplied verifier details, or an empty verifier model when none are
 * supplied, in a child view model. It then registers a country validation rule and starts a
 * background load. The load fetches the ship details for the vessel id, then the country lookup,
 * then preselects the country that matches the verifier's country code. Edits in the verifier
 * model come back through RaiseExternalChanges, which revalidates once a save has been attempted
 * and forwards the notice to the ExternalChanges callback set by the owner. Picking a country
 * copies its identifier and description into the verifier model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.VesselDetails
{
    public class ShipAndVerificationTabViewModel : TabItemViewModel
    {
        #region Public Members

        /// <summary>
        /// Callback the owning dialog sets to hear about edits made inside the verifier details; it
        /// is invoked from RaiseExternalChanges and cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Private Members

        private string _vesselId;
        private ShipInformationDetailViewModel _shipInformation;
        private VerifierInformationViewModel _verifierDetails;
        private List<Lookup> _countries;
        private Lookup _selectedCountry;
        /// <summary>
        /// Set by the owner when the user presses save; until then, edits do not trigger validation
        /// in RaiseExternalChanges.
        /// </summary>
        private bool _hasHittedSaveButton;
        #endregion

        #region Public Properties
        public ShipInformationDetailViewModel ShipInformation
        {
            get => _shipInformation;
            set => Set(() => ShipInformation, ref _shipInformation, value);
        }

        public VerifierInformationViewModel VerifierDetails
        {
            get => _verifierDetails;
            set => Set(() => VerifierDetails, ref _verifierDetails, value);
        }
        public List<Lookup> Countries
        {
            get => _countries;
            set => Set(() => Countries, ref _countries, value);
        }

        public Lookup SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // OnSelectedCountryChanged runs only when Set reports a real change, so assigning
                // the same lookup again does not rewrite the verifier's country fields.
                if (Set(() => SelectedCountry, ref _selectedCountry, value))
                {
                    OnSelectedCountryChanged();
                }
            }
        }

        public bool HasHittedSaveButton
        {
            get => _hasHittedSaveButton;
            set => Set(() => HasHittedSaveButton, ref _hasHittedSaveButton, value);
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Runtime constructor; ShipInformation and Countries are still null when it returns,
        /// because they are filled in later by the background load.
        /// </summary>
        public ShipAndVerificationTabViewModel(INavigationContext context, string vesselId, VerifierInformation verifierDetails)
            : base(context, "SHIP AND VERIFICATION INFORMATION", true, true) 
        {
            _vesselId = vesselId;
            if (verifierDetails != null)
            {
                // Both branches hook RaiseExternalChanges into the verifier model, so edits reach
                // this tab whether or not verifier data existed.
                VerifierDetails = new VerifierInformationViewModel(verifierDetails, this.NavigationContext) { ExternalChanges = RaiseExternalChanges };
            }
            else
            {
                VerifierDetails = new VerifierInformationViewModel(this.NavigationContext) { ExternalChanges = RaiseExternalChanges };
            }
            // Runs last so that the validation rule and the load start only after VerifierDetails
            // exists, because SetSelectedCountry reads it.
            OnInitialised();
        }
        
        /// <summary>
        /// Parameterless constructor used by the designer: sample ship data is built only in design
        /// mode, and at runtime every member stays null.
        /// </summary>
        public ShipAndVerificationTabViewModel()
        {
            if(IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.ShipInformation = new ShipInformationDetailViewModel(new ShipInformationDetail()
                {
                    Category = "Chemical Vessel",
                    CompanyInformation = new ShipCompanyInformation()
                    {
                        Address = "1 Harbour Road, Third Floor",
                        City = "New York",
                        CompanyName = "Example Shipping Ltd",
                        Country = "USA",
                        CountryCode = "USA123",
                        PostalCode = "232-232-23",
                        State = "New York",
                        WelnerenId = "22323123"
                    },
                    ContactPersonDetail = new ShipContactPersonDetail()
                    {
                        EmailAddress = "jane.doe@shipco.example",
                        JobTitle = "Chief Engineer",
                        Name = "Jane Doe",
                        Telephone = "(555) 0100-00000"
                    },
                    IceClass = true,
                    ImoNumber = "223234",
                    PortOfRegistry = "Bhayander",
                    ShipName = "Artania",
                    TechEfficiency = 12
                }, designContext);

            }
        }

        #endregion

        #region Public Methods
        public override bool Validate()
        {
            // A missing verifier model counts as invalid; IsTabValid is stored before the base
            // check runs, so it reflects only the verifier result.
            this.IsTabValid = this.VerifierDetails != null && this.VerifierDetails.Validate();
            // base.Validate is evaluated first and always runs, so property rules such as the
            // country rule are checked even when the verifier is invalid.
            return base.Validate() && IsTabValid;
        }
        #endregion
        #region Private Methods
        private void OnInitialised()
        {
            // An empty string means valid; a null selection, including one left null because no
            // country matched, yields the blank-country message.
            this.AddPropertyValidation(() => SelectedCountry, () => SelectedCountry == null ? "Country cannot be blank." : string.Empty);
            // Fire-and-forget: the constructor does not wait, and the busy indicator covers the
            // load.
            _ = GetShipInformation();
        }

        /// <summary>
        /// Load sequence: ship details, then countries, then the country selection. The steps are
        /// sequential because the selection needs the country list to have arrived.
        /// </summary>
        private async Task GetShipInformation()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            ShipInformationDetail shipInformation = null;
            try
            {
                // An empty or whitespace vessel id skips the service call, which leaves
                // shipInformation null.
                if(!string.IsNullOrWhiteSpace(_vesselId))
                {
                    shipInformation = await this.VMService.DataService.VesselEUMRVService.GetVesselDetailForEUMRV(this._vesselId, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null result, whether from a cancelled call or no vessel id, still gives a usable
            // empty ship model, so bindings never see null after the load.
            if (shipInformation != null)
            {
                this.ShipInformation = new ShipInformationDetailViewModel(shipInformation, NavigationContext);
            }
            else
            {
                this.ShipInformation = new ShipInformationDetailViewModel(NavigationContext);
            }
            // Awaited so that SetSelectedCountry runs only after Countries has been populated.
            await GetCountries();
            SetSelectedCountry();
        }

        /// <summary>
        /// Swaps in a fresh cancellation token because the previous load has already finished by
        /// this point.
        /// </summary>
        private async Task GetCountries()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // The lookup is fetched only once; a later call keeps the cached list.
                if (Countries == null)
                {
                    Countries = await this.VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false,  token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Nothing happens when the list is null or empty, for example after a cancelled lookup, so
        /// the selection stays null.
        /// </summary>
        private void SetSelectedCountry()
        {
            if(_verifierDetails != null && _countries != null && _countries.Any())
            {
                // Writes the field rather than the property so that OnSelectedCountryChanged is
                // not triggered, since the code and description would only be copied back into the
                // verifier they came from.
                this._selectedCountry = _countries.FirstOrDefault(country => country.Identifier == _verifierDetails.CountryCode);
                // Raised by hand because the field assignment above bypasses Set.
                this.RaisePropertyChanged(() => SelectedCountry);
            }
        }
        /// <summary>
        /// Entry point for change notices from the verifier model.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // Validation is deferred until the first save attempt, so errors appear only after the
            // user has tried to save.
            if(_hasHittedSaveButton)
            {
                this.Validate();
            }
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }
        /// <summary>
        /// Keeps the verifier's code and description in step with the picker; a null selection
        /// leaves the verifier's previous values unchanged.
        /// </summary>
        private void OnSelectedCountryChanged() 
        {
            if (SelectedCountry != null && VerifierDetails != null)
            {
                VerifierDetails.CountryCode = SelectedCountry.Identifier;
                VerifierDetails.Country = SelectedCountry.Description;
            }
            
        }

        #endregion
        /// <summary>
        /// Disposes the child models and the lookup list, then clears the callback so that no
        /// notices reach the owner after teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_shipInformation != null)
            {
                _shipInformation.Cleanup();
                _shipInformation = null;
            }

            if (_verifierDetails != null)
            {
                _verifierDetails.Cleanup();
                _verifierDetails = null;
            }
            if(_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }

            if(_selectedCountry != null)
            {
                _selectedCountry = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }
    }
}

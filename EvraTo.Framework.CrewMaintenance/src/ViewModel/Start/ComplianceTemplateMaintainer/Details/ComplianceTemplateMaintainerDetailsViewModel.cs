using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Details
{
    /// <summary>
    /// Details tab for one compliance template. Lookups are loaded first and the template second,
    /// because the template's stored vessel type and management type ids are mapped onto the
    /// already loaded lookup items.
    /// </summary>
    public class ComplianceTemplateMaintainerDetailsViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Denotes if any initialisation operation is happening (to prevent triggering the "IsDirty" flags in some cases)
        /// </summary>
        private bool _isIntialising = false;
        /// <summary>
        /// Backer for VesselTypes
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselTypes;
        /// <summary>
        /// Backer for VesselManOffTypes
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselManOffTypes;
        /// <summary>
        /// Backer for TemplateDetails
        /// </summary>
        private ComplianceTemplateMaintainerDetailsEntityViewModel _templateDetails;
        /// <summary>
        /// Backer for the countries list
        /// </summary>
        private List<Lookup> _countries;        
        /// <summary>
        /// Backer for SelectedFlag
        /// </summary>
        private Lookup _selectedFlag;
        /// <summary>
        /// Backer for ISViewOnly
        /// </summary>
        private bool _isViewOnly;     
        /// <summary>
        /// Backer for IsCoreTemplate 
        /// </summary>
        private bool _isCoreTemplate;
        /// <summary>
        /// Backer for the IsVTYAll header select
        /// </summary>
        private bool _isVTYAll;
        /// <summary>
        /// Backer for the IsVMOAll header select
        /// </summary>
        private bool _isVMOAll;
        /// <summary>
        /// Source for the token of the latest Refresh
        /// </summary>
        private CancellationTokenSource _refreshTokenSource;

        #endregion

        #region Public Properties

        /// <summary>
        /// Binding Source for Vessel Types
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselTypes
        {
            get { return _vesselTypes; }
            set { Set(() => VesselTypes, ref _vesselTypes, value); }
        }
        /// <summary>
        /// Binding Source for Vessel Man Off Types
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselManOffTypes
        {
            get { return _vesselManOffTypes; }
            set { Set(() => VesselManOffTypes, ref _vesselManOffTypes, value); }
        }
        /// <summary>
        /// Binding source for the template details
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel TemplateDetails
        {
            get { return _templateDetails; }
            set { Set(() => TemplateDetails, ref _templateDetails, value); }
        }
        /// <summary>
        /// Backer for the countries list
        /// </summary>
        public List<Lookup> Countries
        {
            get {return _countries;}
            set { Set(() => Countries, ref _countries, value); }
        }

        /// <summary>
        /// Backer for the SelectedFlag property
        /// </summary>
        public Lookup SelectedFlag
        {
            get { return _selectedFlag; }
            set
            {
                if (Set(() => SelectedFlag, ref _selectedFlag, value))
                {
                    if (TemplateDetails != null)
                    {
                        TemplateDetails.TemplateFlag = value?.Identifier;
                        RaisePropertyChanged(nameof(SelectedFlag));
                    }
                }
            }
        }

        /// <summary>
        /// Backer for IsViewOnly
        /// </summary>
        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { Set(() => IsViewOnly, ref _isViewOnly, value); }
        }

        /// <summary>
        /// Public access to the core template flag that is set by the entity, so that we know which view to show
        /// </summary>
        public bool IsCoreTemplate
        {
            get { return _isCoreTemplate; }
            set { Set(() => IsCoreTemplate, ref _isCoreTemplate, value);}
        }
        /// <summary>
        /// Property for the VTY association select all in the header
        /// </summary>
        public bool IsVTYAll
        {
            get {return _isVTYAll;}
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again does not overwrite the individual item selections.
                if (Set(() => IsVTYAll, ref _isVTYAll, value))
                {
                    //Set all VTY to be the same as this value if valid
                    if (VesselTypes != null && VesselTypes.Any())
                        VesselTypes.ToList().ForEach(x => x.IsSelected = value);
                }
            }
        }

        /// <summary>
        /// Property for VMO association to be toggled in the header
        /// </summary>
        public bool IsVMOAll
        {
            get { return _isVMOAll; }
            set
            {
                if (Set(() => IsVMOAll, ref _isVMOAll, value))
                {
                    //Set all VMO to be the same as this value
                    if (VesselManOffTypes != null && VesselManOffTypes.Any())
                        VesselManOffTypes.ToList().ForEach(x => x.IsSelected = value);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public ComplianceTemplateMaintainerDetailsViewModel(INavigationContext navigationContext) : base(navigationContext, "DETAILS", true, true)
        {

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Set the template details
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task SetComplianceTemplateDetailsAsync(string templateId, CancellationToken token)
        {
            // Cleared before the fetch so the view never shows the previous template. If the fetch
            // is cancelled or returns null, the tab stays empty.
            TemplateDetails = null;
            AddIsBusy();
            ComplianceTemplateMaintainerDetails templateMaintainerDetails = null;
            try
            {
                templateMaintainerDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateDetailsById(templateId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs even when the call throws, so every AddIsBusy is matched by a RemoveIsBusy.
                RemoveIsBusy();

            }

            if (templateMaintainerDetails != null && !token.IsCancellationRequested)
            {
                //Set the flag to show we are initialising, to prevent IsDirty setting
                this._isIntialising = true;
                //Set any internal values
                InitialiseMappedValues(templateMaintainerDetails);
                this._isIntialising = false;
                //Set the template
                TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(templateMaintainerDetails, NavigationContext);
                //Resolve the flag if we need to
                if (Countries != null && Countries.Any() && TemplateDetails != null && !string.IsNullOrWhiteSpace(TemplateDetails.TemplateFlag))
                {
                    // This goes through the SelectedFlag setter, which writes the identifier back
                    // to TemplateFlag. If no country matches, the result is null.
                    SelectedFlag = Countries.FirstOrDefault(x => x.Identifier == TemplateDetails.TemplateFlag);
                }
            }
        }

        /// <summary>
        /// Initialise any necessary values internally 
        /// </summary>
        /// <param name="templateDetails"></param>
        private void InitialiseMappedValues(ComplianceTemplateMaintainerDetails templateDetails)
        {
            //Set the IsVMOAll and IsVTYAll values as appropriate
            IsVMOAll = templateDetails.AutoAssociation != null && templateDetails.AutoAssociation.IsVMOAll;
            IsVTYAll = templateDetails.AutoAssociation != null && templateDetails.AutoAssociation.IsVTYAll;
            //Selecte all VTY if necessary
            if (IsVTYAll)
            {
               VesselTypes?.ToList().ForEach(x => x.IsSelected = true); //Handle VTY all
            }
            //If not, then update the selections as appropriate (in the case of loading an existing template only)
            else
            {
                // Items whose id is not in VtyIds are deselected. For example, with 4 vessel types
                // and VtyIds holding 2 of them, 2 items end up selected. An empty or null list
                // clears all selections.
                VesselTypes?.ToList().ForEach(x => x.IsSelected = templateDetails.AutoAssociation?.VtyIds?.Contains(x.Identifier) == true); //Handle VTY selections if relevant
            }
            //Selecte all VMO if necessary
            if (IsVMOAll)
            {
                VesselManOffTypes?.ToList().ForEach(x => x.IsSelected = true); //Handle VMO all
            }
            //If not, then update the selections as appropriate (in the case of loading an existing template only)
            else
            {
                // This follows the same rule as the vessel types above: a non-matching item is
                // cleared, and an empty list clears every item.
                VesselManOffTypes?.ToList().ForEach(x => x.IsSelected = templateDetails.AutoAssociation?.VmoIds?.Contains(x.Identifier) == true); //Handle VMO selections if relevant
            }

        }

        /// <summary>
        /// Populate any necessary lookup values for the view
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private Task InitLookupsAsync(CancellationToken token)
        {
            // The three fetches run at the same time. Each one skips its call when its collection
            // is already set, so only the first Refresh hits the services.
            return Task.WhenAll(new List<Task>()
            {
                 FetchVesselTypesAsync(token), //fetch vessel types
                 FetchVesselManOffTypesAsync(token), //fetch vesse lman off types
                 GetCountries(token) //Fetch flags
            });
        }

        /// <summary>
        /// Get the Vessel Types for this view
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task FetchVesselTypesAsync(CancellationToken token)
        {
            if (VesselTypes == null)
            {
                List<Lookup> response = null;
                AddIsBusy();

                try
                {
                    // Resumes on the captured context because the result replaces a collection
                    // that the view binds to.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // If the response is empty, VesselTypes stays null, so the next Refresh tries the
                // fetch again.
                if (response != null && response.Any())
                {
                    //Set the vessel types
                    VesselTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged)
                    {
                        Identifier = x.Identifier,
                        Description = x.Description,
                        LongDescription = x.LongDescription,
                    }).ToList());
                }
            }
        }

        /// <summary>
        /// Get the Vessel man off types
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task FetchVesselManOffTypesAsync(CancellationToken token)
        {
            if (VesselManOffTypes == null)
            {
                List<EvraTo.Contracts.Custom.Vessel.VesselManagementType> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetManagementType(token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    //Set the vessel types
                    VesselManOffTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged)
                    {
                        Identifier = x.ManagementTypeId,
                        Description = x.ManagementType,
                    }).ToList());
                }
            }
        }

        /// <summary>
        /// Get the Countries
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private  async Task GetCountries(CancellationToken cancelToken)
        {
            if (Countries == null) //Just Retrieve once
            {

                try
                {
                    // This call is not tracked by the busy indicator. On cancellation Countries
                    // stays null, and it is retried on the next Refresh.
                    Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {

                }
            }
        }

        /// <summary>
        /// Update the selected item count in the VTY collection
        /// </summary>
        private void OnItemSelectionChanged()
        {
            //If not initialising and the TemplateDetails is not null, the items are coming from the selection (not setting)
            if(!_isIntialising && TemplateDetails != null)
            {
                // Dirty is raised only for selections the user makes after a template has loaded.
                TemplateDetails.AddIsDirty();
            }

            //update VTY item count
            if(VesselTypes != null && VesselTypes.Any())
            {
                // Both counts are recomputed on every callback, whichever collection raised it, so
                // they never drift from the actual selections.
                VesselTypes.SelectedItemCount = VesselTypes.Count(x => x.IsSelected);
            }
            //update VMO item count
            if (VesselManOffTypes != null && VesselManOffTypes.Any())
            {
                VesselManOffTypes.SelectedItemCount = VesselManOffTypes.Count(x => x.IsSelected);
            }
        }

        /// <summary>
        /// Unwrap the entity model to return for saving
        /// </summary>
        /// <returns></returns>
        public ComplianceTemplateMaintainerDetails GetComplianceTemplateDetailsForSave()
        {
            //No dirty so return null
            if (!TemplateDetails.IsDirty)
                return null;
            
            //Set any references for the working objects
            if(TemplateDetails.AutoAssociation != null)
            {
                TemplateDetails.AutoAssociation = null;
            }

            //Set the entity as required before sending it back
            TemplateDetails.AutoAssociation = new ComplianceTemplateMaintainerAutoAssociationDetails();
            TemplateDetails.AutoAssociation.IsVTYAll = IsVTYAll;
            TemplateDetails.AutoAssociation.IsVMOAll = IsVMOAll;
            // Null means the lookups never loaded. An empty list means they loaded but none is
            // selected.
            TemplateDetails.AutoAssociation.VtyIds = VesselTypes != null && VesselTypes.Any() ? VesselTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
            TemplateDetails.AutoAssociation.VmoIds = VesselManOffTypes != null && VesselManOffTypes.Any() ? VesselManOffTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;

            // The wrapped entity is returned, carrying the association just written.
            return TemplateDetails.Entity;
        }

        /// <summary>
        /// Get the update mapped values based on the type selected
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<ComplianceTemplateMaintainerValueDetails> GetUpdateMappedValues(string templateId,List<SearchableDropDownItem> dropDownItems, CrewTrainingMatrixTemplateValueType type)
        {
            // Only selected items produce rows, all marked not cancelled and tied to the given
            // template and match type.
            var mappedValues = dropDownItems.Where(x => x.IsSelected)
                                            .Select(x => new ComplianceTemplateMaintainerValueDetails()
                                            {
                                                FKMatchId = x.Identifier,
                                                FKMatchType = type,
                                                TemplateId = templateId,
                                                IsCancelled = false
                                            }).ToList();

            return mappedValues;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Refresh implementation
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            if (parameter != null)
            {
                // Set before loading so the view can pick its layout while the data is still
                // arriving.
                IsCoreTemplate = parameter.IsCore;
                //Release the cancelation token so that we don't overload the call chain (this is too slow for the DB)
                ReleaseCurrentCancelationToken();
                //init a local token for the reptitive queries
                _refreshTokenSource?.Cancel();
                _refreshTokenSource = new CancellationTokenSource();
                CancellationToken token = _refreshTokenSource.Token;

                //Flag that we are initialising
                _isIntialising = true;
                //Init the lookups
                await InitLookupsAsync(token);
                //Finished Initialising
                _isIntialising = false;

                #region Core Content
                //Set the template details
                if (!token.IsCancellationRequested)
                    await SetComplianceTemplateDetailsAsync(parameter.TemplateId, token);
                #endregion

            }
            // Runs even when parameter is null.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The backing field is cleared directly, because the setter would write the flag back
            // into TemplateDetails.
            _selectedFlag = null;
            _refreshTokenSource?.Cancel();

            if (VesselTypes != null)
            {
                VesselTypes.Clear();
                VesselTypes = null;
            }

            if(VesselManOffTypes != null)
            {
                VesselManOffTypes.Clear();
                VesselManOffTypes = null;
            }
            //Clear countries
            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }
            //Reset the details
            if(TemplateDetails != null)
            {
                // The wrapper is cleaned up before the reference is dropped.
                TemplateDetails.Cleanup();
                TemplateDetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Backs a details tab for a compliance template: a caller stores the template record through
 * SetComplianceTemplateDetails, and a later Refresh loads the vessel type, vessel management type
 * and country lookups in parallel, then maps the record's auto-association choices and flag onto
 * them. Dropdown items are built with OnItemSelectionChanged as their callback, which marks the
 * wrapped template dirty outside initialisation and recounts the selections. For saving, the
 * current selections are rebuilt into a new auto-association object on the wrapper, and its entity
 * is returned only when dirty. SetComplianceTemplateDetails must run before Refresh, because
 * Refresh reads the stored record only after the lookups finish.
 */
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Details
{
    using EvraTo.Framework.Common.Model.CrewCompliance;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
    using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using System.Linq;
    using System;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using Microsoft.Practices.ObjectBuilder2;
    using static EvraTo.Framework.Common.Module.Constant;
    using GalaSoft.MvvmLight.Command;
    using Microsoft.Practices.Prism.Commands;
    using System.Collections.Generic;
    public class NewComplianceTemplateMaintainerDetailsViewModel : TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        /// <summary>
        /// True while selections are being pushed in code, during lookup loading and mapping, so
        /// OnItemSelectionChanged does not mark the template dirty.
        /// </summary>
        private bool _isIntialising;
        /// <summary>
        /// Raw record from SetComplianceTemplateDetails; each refresh rebuilds TemplateDetails from
        /// it.
        /// </summary>
        private ComplianceTemplateMaintainerDetails _templateMaintainerDetails;
        /// <summary>
        /// Null until a lookup call returns data; the fetch methods load only while null, so a
        /// loaded list is reused on later refreshes until Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselTypes;
        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselManOffTypes;
        private ComplianceTemplateMaintainerDetailsEntityViewModel _templateDetails;
        private List<Lookup> _countries;
        private Lookup _selectedFlag;
        private bool _isViewOnly;
        private bool _isCoreTemplate;

        /// <summary>
        /// Gets or sets vessel Type
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselTypes
        {
            get => _vesselTypes;
            set
            {
                this.Set(() => this.VesselTypes, ref this._vesselTypes, value);
            }
        }

        public SpecialisedObservableCollection<SearchableDropDownItem> VesselManOffTypes
        {
            get => _vesselManOffTypes;
            set
            {
                this.Set(() => this.VesselManOffTypes, ref this._vesselManOffTypes, value);
            }
        }

        /// <summary>
        /// Gets or sets the compliance template da
        /// </summary>
        public ComplianceTemplateMaintainerDetailsEntityViewModel TemplateDetails
        {
            get => this._templateDetails;
            set
            {
                this.Set(() => this.TemplateDetails, ref this._templateDetails, value);
            }
        }

        public List<Lookup> Countries
        {
            get => _countries;
            set
            {
                this.Set(() => this.Countries, ref this._countries, value);
            }
        }

        public Lookup SelectedFlag
        {
            get => _selectedFlag;
            set
            {
                // Set returns true only on a real change, and the flag identifier is copied to the
                // template only then. If TemplateDetails is null, the selection is kept but not
                // written through.
                if (this.Set(() => this.SelectedFlag, ref _selectedFlag, value))
                {
                    if (TemplateDetails != null)
                    {
                        TemplateDetails.TemplateFlag = value?.Identifier;
                        this.RaisePropertyChanged("SelectedFlag");
                    }
                }
            }
        }

        /// <summary>
        /// Property will help in deciding wheather View button to be visible or not
        /// </summary>
        public bool IsViewOnly
        {
            get => _isViewOnly;
            set
            {
                this.Set(() => this.IsViewOnly, ref _isViewOnly, value);
            }
        }

        /// <summary>
        /// Property will help in deciding wheather we are opening Core Template flow or not
        /// </summary>
        public bool IsCoreTemplate
        {
            get => _isCoreTemplate;
            set
            {
                this.Set(() => this.IsCoreTemplate, ref _isCoreTemplate, value);
            }
        }

        /// <summary>
        /// Select-all flags for the two lookups; they are also copied into the saved
        /// auto-association.
        /// </summary>
        private bool _isVTYAll;
        private bool _isVMOAll;
        public bool IsVTYAll
        {
            get => this._isVTYAll;
            set
            {
                // Only a change pushes the value to every loaded item. For example, setting true
                // selects all items, and setting false clears all of them, including items that
                // were picked one by one.
                if (this.Set(() => this.IsVTYAll, ref this._isVTYAll, value))
                {
                    if (VesselTypes != null && VesselTypes.Any())
                    {
                        VesselTypes.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }
        public bool IsVMOAll
        {
            get => this._isVMOAll;
            set
            {
                if (this.Set(() => this.IsVMOAll, ref this._isVMOAll, value))
                {
                    if (VesselManOffTypes != null && VesselManOffTypes.Any())
                    {
                        VesselManOffTypes.ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewComplianceTemplateMaintainerDetailsViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public NewComplianceTemplateMaintainerDetailsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "DETAILS", true, true)
        {
        }

        /// <summary>
        /// Only stores the record; nothing is mapped until Refresh calls
        /// UpdateComplianceTemplateDetails.
        /// </summary>
        public void SetComplianceTemplateDetails(ComplianceTemplateMaintainerDetails templateMaintainerDetails)
        {
            this._templateMaintainerDetails = templateMaintainerDetails;
        }

        /// <summary>
        /// Update Compliance Template Details Info.
        /// </summary>
        private void UpdateComplianceTemplateDetails()
        {
            // Cleared first, so when no record has been stored the tab ends up with no details.
            this.TemplateDetails = null;
            if (this._templateMaintainerDetails is not null)
            {
                this._isIntialising = true;
                this.InitialiseMappedValues(this._templateMaintainerDetails);
                this._isIntialising = false;
                this.TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(this._templateMaintainerDetails, this.NavigationContext);
                if (this.TemplateDetails == null) return;
                // Crew association is editable only when the tab is not view-only and the template
                // is a recruitment template.
                this.TemplateDetails.IsCrewAssociationEnable = !this._isViewOnly && this.TemplateDetails.IsRecruitment;
                // The flag is matched by identifier. If no country matches, SelectedFlag becomes
                // null, and when it was set before, the setter also writes a null TemplateFlag.
                if (this.Countries != null && this.Countries.Any() && !string.IsNullOrWhiteSpace(this.TemplateDetails.TemplateFlag))
                {
                    this.SelectedFlag = this.Countries.FirstOrDefault(x => x.Identifier == this.TemplateDetails.TemplateFlag);
                }
            }
        }

        private void InitialiseMappedValues(ComplianceTemplateMaintainerDetails templateDetails)
        {
            var autoAssociationSelectedItems = templateDetails.AutoAssociation;
            var crewAssociationSelectedItems = templateDetails.CrewAutoAssociation;

            // The all-flags are set first, which may select or clear every item; SetSelection then
            // applies the final state. This also covers the case where a flag did not change, so
            // its setter did nothing. A record with no AutoAssociation clears both flags and every
            // item.
            this.IsVMOAll = autoAssociationSelectedItems != null && autoAssociationSelectedItems.IsVMOAll;
            this.IsVTYAll = autoAssociationSelectedItems != null && autoAssociationSelectedItems.IsVTYAll;
            // SetSelection skips a collection that is null, which happens when a lookup call
            // returned no data.
            this.SetSelection(this.VesselTypes, this.IsVTYAll, autoAssociationSelectedItems?.VtyIds);
            this.SetSelection(this.VesselManOffTypes, this.IsVMOAll, autoAssociationSelectedItems?.VmoIds);
        }

        private void SetSelection(IEnumerable<SearchableDropDownItem> items, bool selectAll, IEnumerable<string> selectedIds)
        {
            // An item is selected when selectAll is true or its identifier is in selectedIds. For
            // example, with selectAll false, selectedIds A and C, and items A, B and C, A and C
            // become selected and B is cleared. Null selectedIds clears every item unless
            // selectAll is true.
            items?.ForEach(x => x.IsSelected = selectAll || (selectedIds != null && selectedIds.Contains(x.Identifier)));
        }

        /// <summary>
        /// Initializes the lookups
        /// </summary>
        /// <returns></returns>
        private Task InitLookupsAsync(System.Threading.CancellationToken token)
        {
            // The three fetches run at the same time. The combined task faults if any fetch throws
            // something other than cancellation, and Refresh swallows that fault.
            return Task.WhenAll(
                FetchVesselTypesAsync(token),
                FetchVesselManOffTypesAsync(token),
                GetCountries(token)
                );
        }

        /// <summary>
        /// Fetches the Vessel Types
        /// </summary>
        /// <returns></returns>
        private async Task FetchVesselTypesAsync(System.Threading.CancellationToken token)
        {
            if (this.VesselTypes == null)
            {
                List<Lookup> response = null;
                // Paired with RemoveIsBusy in the finally block, so the busy count drops even when
                // the call throws.
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A cancelled or empty response leaves VesselTypes null, so the next refresh tries
                // the call again.
                if (response != null && response.Any())
                {
                    // Each item gets OnItemSelectionChanged as its callback. Only vessel types
                    // carry a LongDescription.
                    this.VesselTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged) { Identifier = x.Identifier, Description = x.Description, LongDescription = x.LongDescription }).ToList());
                }
            }
        }

        /// <summary>
        /// Fetches the Vessel manOff Types
        /// </summary>
        /// <returns></returns>
        private async Task FetchVesselManOffTypesAsync(System.Threading.CancellationToken token)
        {
            if (this.VesselManOffTypes == null)
            {
                List<VesselManagementType> response = null;
                this.AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetManagementType(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (response != null && response.Any())
                {
                    // Management type id and name become the item's identifier and description.
                    this.VesselManOffTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x => new SearchableDropDownItem(OnItemSelectionChanged) { Identifier = x.ManagementTypeId, Description = x.ManagementType }).ToList());
                }
            }
        }

        /// <summary>
        /// Get country list from provider
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetCountries(System.Threading.CancellationToken cancelToken)
        {
            // Unlike the other two fetches, this one does not touch the busy count. A cancelled
            // call leaves Countries null, so it is fetched again later.
            if (this.Countries == null)
            {
                try
                {
                    // ConfigureAwait(true) resumes on the captured context before assigning
                    // Countries.
                    this.Countries = await this.VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Handle changes selected item events
        /// </summary>
        private void OnItemSelectionChanged()
        {
            // Dirty marking is skipped during initialisation, or while no wrapper exists yet; the
            // counts below are updated in every case.
            if (!this._isIntialising && this.TemplateDetails != null)
            {
                this.TemplateDetails.AddIsDirty();
            }
            if (this.VesselTypes != null && this.VesselTypes.Any())
            {
                // Both counts are recomputed whichever collection raised the callback.
                this.VesselTypes.SelectedItemCount = this.VesselTypes.Count(x => x.IsSelected);
            }
            if (this.VesselManOffTypes != null && this.VesselManOffTypes.Any())
            {
                this.VesselManOffTypes.SelectedItemCount = this.VesselManOffTypes.Count(x => x.IsSelected);
            }
        }

        /// <summary>
        /// Gets the compliance template details.
        /// </summary>
        /// <returns></returns>
        public ComplianceTemplateMaintainerDetails GetComplianceTemplateDetailsForSave()
        {
            // An unchanged template returns null, so nothing is built.
            if (!this.TemplateDetails.IsDirty)
            {
                return default;
            }
            if (TemplateDetails.AutoAssociation != null)
            {
                TemplateDetails.AutoAssociation = null;
            }
            // A fresh object replaces any earlier auto-association, so the values come only from
            // the current selections.
            TemplateDetails.AutoAssociation = new ComplianceTemplateMaintainerAutoAssociationDetails();
            TemplateDetails.AutoAssociation.IsVTYAll = this.IsVTYAll;
            TemplateDetails.AutoAssociation.IsVMOAll = this.IsVMOAll;
            // The list holds the identifiers of the selected items. It is null, not empty, when
            // the lookup is missing or has no items. For example, with IsVTYAll true and three
            // types, it holds all three ids.
            TemplateDetails.AutoAssociation.VtyIds = this.VesselTypes != null && this.VesselTypes.Any() ? this.VesselTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
            TemplateDetails.AutoAssociation.VmoIds = this.VesselManOffTypes != null && this.VesselManOffTypes.Any() ? this.VesselManOffTypes.Where(x => x.IsSelected).Select(x => x.Identifier).ToList() : null;
            // Returns the wrapper's underlying entity rather than the wrapper.
            return this.TemplateDetails.Entity;
        }

        /// <summary>
        /// Gets the selected list as list of Template Mapped values.
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="dropDownItems"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private List<ComplianceTemplateMaintainerValueDetails> GetUpdateMappedValues(string templateId, List<SearchableDropDownItem> dropDownItems, CrewTrainingMatrixTemplateValueType type)
        {
            // Builds one uncancelled value record per selected item, tagged with the template id
            // and the given match type. For example, two selected items give two records.
            return dropDownItems.Where(x => x.IsSelected)
                .Select(x => new ComplianceTemplateMaintainerValueDetails()
                {
                    FKMatchId = x.Identifier,
                    FKMatchType = type,
                    TemplateId = templateId,
                    IsCancelled = false
                }).ToList();
        }

        /// <summary>
        /// Refresh the tab.
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            // A null parameter skips loading and mapping; only the base refresh runs.
            if (parameter != null)
            {
                this.IsCoreTemplate = parameter.IsCore;
                this.ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = new();
                // Held true across lookup loading, so callbacks from newly built items do not
                // dirty the template.
                this._isIntialising = true;
                try
                {
                    // Exceptions are swallowed so that mapping still runs with whatever lookups
                    // did load.
                    await this.InitLookupsAsync(token);
                }
                catch (Exception)
                {
                }
                finally
                {
                    this._isIntialising = false;
                }
                // Runs after the lookups so the record's selections land on loaded items.
                this.UpdateComplianceTemplateDetails();
            }
            // Called whether or not the parameter was null.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleanup the tab.
        /// </summary>
        public override void Cleanup()
        {
            // Backing fields are cleared directly, so no change notifications are raised. Each
            // collection is cleaned up before it is released, and nulling the lookups makes the
            // next Refresh fetch them again.
            _selectedFlag = null;
            if (this._vesselTypes != null)
            {
                this._vesselTypes.Cleanup();
                this._vesselTypes = null;
            }
            if (this._vesselManOffTypes != null)
            {
                this._vesselManOffTypes.Cleanup();
                this._vesselManOffTypes = null;
            }
            if (this._countries != null)
            {
                this._countries.Clear();
                this._countries = null;
            }
            if (this._templateDetails != null)
            {
                this._templateDetails.Cleanup();
                this._templateDetails = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Loads and edits one compliance template's details inside a tab. Refresh first loads three lookup
 * lists in parallel: vessel types, vessel management types and countries. It then either loads a
 * stored template by id or creates a blank one. In edit mode the stored auto-association is mapped
 * onto the checkable vessel-type and management-type items. In copy mode the template's id and
 * text fields are cleared instead. Selection changes and edits to the details all end in the
 * owner-supplied callback, and Cleanup unhooks that wiring and drops the lists.
 */
using GalaSoft.MvvmLight;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Details
{
    /// <summary>
    /// Tab view model whose Refresh parameter is a template summary row; a row with a template id
    /// loads that template, while null or no id gives a blank template.
    /// </summary>
    public class AddEditComplianceTemplateDetailsViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Private Members
        /// <summary>
        /// Owner-supplied callback that lets the owner re-evaluate its commands after a selection
        /// or detail change; it is nulled in Cleanup.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// True while lookups load or saved selections are mapped, so OnItemSelectionChanged does
        /// not mark the tab dirty for changes the code made itself.
        /// </summary>
        private bool _isIntialising;
        #endregion

        #region Public Properties
        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselTypes;
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselTypes
        {
            get { return _vesselTypes; }
            set { Set(() => VesselTypes, ref _vesselTypes, value); }
        }

        private SpecialisedObservableCollection<SearchableDropDownItem> _vesselManOffTypes;
        public SpecialisedObservableCollection<SearchableDropDownItem> VesselManOffTypes
        {
            get { return _vesselManOffTypes; }
            set { Set(() => VesselManOffTypes, ref _vesselManOffTypes, value); }
        }

        private ComplianceTemplateMaintainerDetailsEntityViewModel _templateDetails;
        public ComplianceTemplateMaintainerDetailsEntityViewModel TemplateDetails
        {
            get { return _templateDetails; }
            set { Set(() => TemplateDetails, ref _templateDetails, value); }
        }

        private List<Lookup> _countries;
        public List<Lookup> Countries
        {
            get { return _countries; }
            set { Set(() => Countries, ref _countries, value); }
        }

        private Lookup _selectedFlag;
        public Lookup SelectedFlag
        {
            get { return _selectedFlag; }
            set
            {
                // Set returns true only on a real change, so the flag identifier is copied to the
                // details only then and only once details exist; a null flag clears TemplateFlag.
                if (Set(() => SelectedFlag, ref _selectedFlag, value) && TemplateDetails != null)
                {
                    TemplateDetails.TemplateFlag = value?.Identifier;
                    RaisePropertyChanged("SelectedFlag");
                }
            }
        }

        private bool _isForCopy;
        public bool IsForCopy
        {
            get { return _isForCopy; }
            set { Set(() => IsForCopy, ref _isForCopy, value); }
        }

        private string _templateName;
        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                Set(() => TemplateName, ref _templateName, value);
            }
        }

        private bool _isVTYAll;
        public bool IsVTYAll
        {
            get
            {
                return _isVTYAll;
            }
            set
            {
                // Runs only on a real change and only with a non-empty list: true checks every
                // vessel type, false unchecks every one. ToList iterates a snapshot of the
                // collection.
                if (Set(() => IsVTYAll, ref _isVTYAll, value) && VesselTypes != null && VesselTypes.Any())
                {
                    VesselTypes.ToList().ForEach(x => x.IsSelected = value);
                }
            }
        }

        private bool _isVMOAll;
        public bool IsVMOAll
        {
            get
            {
                return _isVMOAll;
            }
            set
            {
                // Same all-or-none rule as IsVTYAll, applied to the management-type items.
                if (Set(() => IsVMOAll, ref _isVMOAll, value) && VesselManOffTypes != null && VesselManOffTypes.Any())
                {
                    VesselManOffTypes.ToList().ForEach(x => x.IsSelected = value);
                }
            }
        }
        #endregion

        #region Initialiser
        /// <summary>
        /// isForCopy is fixed here for the view model's lifetime and decides how
        /// SetComplianceTemplateDetailsAsync treats a loaded template.
        /// </summary>
        public AddEditComplianceTemplateDetailsViewModel(INavigationContext navigation, bool isForCopy, Action raiseCommandChanges) : base(navigation, "DETAILS", true, false)
        {
            IsForCopy = isForCopy;
            _raiseCommandChanges = raiseCommandChanges;
        }

        private async Task SetComplianceTemplateDetailsAsync(string templateId, CancellationToken token)
        {
            // Clearing first leaves bindings empty while the fetch runs, and also when the fetch
            // fails or is cancelled.
            TemplateDetails = null;
            AddIsBusy();
            ComplianceTemplateMaintainerDetails templateMaintainerDetails = null;
            try
            {
                // On cancellation the result stays null and no details are built; other exceptions
                // still propagate, after the busy marker is removed in finally.
                templateMaintainerDetails = await VMService.DataService.SSCrewingAPI.GetComplianceTemplateDetailsById(templateId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (templateMaintainerDetails != null)
            {
                if (!_isForCopy)
                {
                    // Mapping runs only for edits; a copy keeps the checkbox state the lookups
                    // already had.
                    _isIntialising = true;
                    InitialiseMappedValues(templateMaintainerDetails);
                    _isIntialising = false;
                }
                else
                {
                    // The source name is kept in TemplateName before id, name, description and
                    // notes are cleared, so the new entity starts without them.
                    TemplateName = templateMaintainerDetails.TemplateName;
                    templateMaintainerDetails.TemplateId = null;
                    templateMaintainerDetails.TemplateName = null;
                    templateMaintainerDetails.TemplateDescription = null;
                    templateMaintainerDetails.TemplateNotes = null;
                }

                // Subscribing makes every detail edit call the owner callback; Cleanup removes
                // this handler.
                TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(templateMaintainerDetails, NavigationContext);
                TemplateDetails.PropertyChanged += TemplateDetails_PropertyChanged;
            }
        }

        /// <summary>
        /// Example: VtyIds holding "A" with items A and B checks A and unchecks B; a null
        /// AutoAssociation makes both flags false and unchecks every item.
        /// </summary>
        private void InitialiseMappedValues(ComplianceTemplateMaintainerDetails templateDetails)
        {
            // The flag setters act only when the value changes, so the explicit loops below still
            // apply the state when a flag already held that value.
            IsVMOAll = templateDetails.AutoAssociation != null && templateDetails.AutoAssociation.IsVMOAll;
            IsVTYAll = templateDetails.AutoAssociation != null && templateDetails.AutoAssociation.IsVTYAll;

            if (IsVTYAll)
            {
                VesselTypes?.ToList().ForEach(x => x.IsSelected = true);
            }
            else
            {
                VesselTypes?.ToList().ForEach(x => x.IsSelected = templateDetails.AutoAssociation?.VtyIds != null && templateDetails.AutoAssociation.VtyIds.Contains(x.Identifier));
            }

            if (IsVMOAll)
            {
                VesselManOffTypes?.ToList().ForEach(x => x.IsSelected = true);
            }
            else
            {
                VesselManOffTypes?.ToList().ForEach(x => x.IsSelected = templateDetails.AutoAssociation?.VmoIds != null && templateDetails.AutoAssociation.VmoIds.Contains(x.Identifier));
            }
        }

        private void TemplateDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The three fetches run together and the task ends when all finish; each fetch skips a
        /// list that is already loaded, so a later Refresh fetches only what is missing.
        /// </summary>
        private Task InitLookupsAsync(CancellationToken token)
        {
            return Task.WhenAll(new[] { FetchVesselTypesAsync(token), FetchVesselManOffTypesAsync(token), GetCountries(token) });
        }

        private async Task FetchVesselTypesAsync(CancellationToken token)
        {
            if (VesselTypes == null)
            {
                List<Lookup> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty or failed response leaves VesselTypes null, so the next Refresh tries
                // the fetch again. InitialiseMappedValues then skips the null list.
                if (response != null && response.Any())
                {
                    // Each item gets OnItemSelectionChanged as its callback, which ties item
                    // selection to dirty tracking and the counts.
                    VesselTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x =>
                    new SearchableDropDownItem(OnItemSelectionChanged) { Identifier = x.Identifier, Description = x.Description, LongDescription = x.LongDescription }).ToList());
                }
            }
        }

        private async Task FetchVesselManOffTypesAsync(CancellationToken token)
        {
            if (VesselManOffTypes == null)
            {
                List<Contracts.Custom.Vessel.VesselManagementType> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetManagementType(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    // Management types map ManagementTypeId and ManagementType and carry no long
                    // description.
                    VesselManOffTypes = new SpecialisedObservableCollection<SearchableDropDownItem>(response.Select(x =>
                    new SearchableDropDownItem(OnItemSelectionChanged) { Identifier = x.ManagementTypeId, Description = x.ManagementType }).ToList());
                }
            }
        }

        /// <summary>
        /// Unlike the other fetches this one shows no busy marker. Any non-null result, even an
        /// empty one, is stored and is not fetched again.
        /// </summary>
        private async Task GetCountries(CancellationToken cancelToken)
        {
            if (Countries == null)
            {
                try
                {
                    Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Order: mark dirty unless initialising, then recount both lists, then notify the owner.
        /// </summary>
        private void OnItemSelectionChanged()
        {
            if (!_isIntialising)
            {
                AddIsDirty();
            }

            if (VesselTypes != null && VesselTypes.Any())
            {
                // The count is recomputed from scratch, so three checked items out of five gives
                // 3.
                VesselTypes.SelectedItemCount = VesselTypes.Count(x => x.IsSelected);
            }
            if (VesselManOffTypes != null && VesselManOffTypes.Any())
            {
                VesselManOffTypes.SelectedItemCount = VesselManOffTypes.Count(x => x.IsSelected);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The null check covers calls that arrive after Cleanup has nulled the callback.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Lookups load before the template, so InitialiseMappedValues has items to check.
        /// base.Refresh runs last, after TemplateDetails is in place.
        /// </summary>
        public override async void Refresh(ComplianceTemplateSummaryViewModel parameter)
        {
            ReleaseCurrentCancelationToken();
            var token = new CancellationToken();

            // Covers the lookup load so that item creation and selection during it are not counted
            // as user edits.
            _isIntialising = true;
            await InitLookupsAsync(token);
            _isIntialising = false;

            // A missing parameter or a blank id starts a new, empty template instead.
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.TemplateId))
            {
                await SetComplianceTemplateDetailsAsync(parameter.TemplateId, token);
            }
            else
            {
                TemplateDetails = new ComplianceTemplateMaintainerDetailsEntityViewModel(NavigationContext);
                TemplateDetails.PropertyChanged += TemplateDetails_PropertyChanged;
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // The field is cleared directly so that the setter's side effects on TemplateDetails
            // do not run.
            _selectedFlag = null;
            if (VesselTypes != null)
            {
                VesselTypes.Clear();
                // Nulling the lists as well as clearing them makes the next Refresh fetch them
                // again.
                VesselTypes = null;
            }

            if (VesselManOffTypes != null)
            {
                VesselManOffTypes.Clear();
                VesselManOffTypes = null;
            }

            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }

            if (TemplateDetails != null)
            {
                // The handler is removed before the entity is cleaned up, so teardown changes do
                // not reach the owner callback.
                TemplateDetails.PropertyChanged -= TemplateDetails_PropertyChanged;
                TemplateDetails.Cleanup();
                TemplateDetails = null;
            }
            _raiseCommandChanges = null;

            // The base cleanup runs after this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}

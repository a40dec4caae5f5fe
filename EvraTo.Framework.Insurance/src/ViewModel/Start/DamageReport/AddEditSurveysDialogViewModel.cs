/*
 * Backs a dialog that either creates a new survey entry or edits one passed in. The user picks a
 * survey type from a looked-up list and a company from a company lookup control. Refresh wraps the
 * incoming entity, or a blank one, in a view model and then loads the company lookup and the
 * survey-type list, preselecting entries that match the survey's stored company id and attribute.
 * Changing either selection marks the dialog dirty and re-evaluates whether Add can run. Add
 * copies the selections onto the survey, hands it back through the delegate taken from the
 * caller's parameter and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    /// <summary>
    /// Dialog for adding or editing a survey
    /// </summary>
    public class AddEditSurveysDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Wrapper around the survey being edited; created in Refresh and passed back to the caller
        /// on Add.
        /// </summary>
        private InsuranceClaimUserDetailslistResponseViewModel _survey;
        private List<Lookup> _surveyList;
        private Lookup _selectedSurvey;
        private CompanyLookupControlViewModel _companyList;
        private CompanySearchResponse _selectedCompany;

        // Relay Commands
        private RelayCommand _addCommand;

        #endregion

        public InsuranceClaimUserDetailslistResponseViewModel Survey { get => _survey; set => Set(() => Survey, ref _survey, value); }

        public List<Lookup> SurveyList { get => _surveyList; set => Set(() => SurveyList, ref _surveyList, value); }

        /// <summary>
        /// Setting through this property rather than the field marks the dialog dirty and refreshes
        /// Add's can-execute state, but only when the value actually changes.
        /// </summary>
        public Lookup SelectedSurvey { get => _selectedSurvey; set { if (Set(() => SelectedSurvey, ref _selectedSurvey, value)) { AddIsDirty(); RaiseCommandChanges(); } } }
        public CompanyLookupControlViewModel CompanyList { get => _companyList; set => Set(() => CompanyList, ref _companyList, value); }

        public CompanySearchResponse SelectedCompany { get => _selectedCompany; set { if (Set(() => SelectedCompany, ref _selectedCompany, value)) { AddIsDirty(); RaiseCommandChanges(); } } }


        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access; its CanAdd check is re-queried each time
                // RaiseCommandChanges runs.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        /// <summary>
        /// Switched to "Edit" in Refresh when an existing entity is supplied.
        /// </summary>
        private string ButtonName = "Add";

        #region Constructors   

        /// <summary>
        /// Default constructor to call other base constructors and set defaults
        /// </summary>
        public AddEditSurveysDialogViewModel()
            : base("Add Survey", "Add Survey", null)
        {
        }

        #endregion

        /// <summary>
        /// A parameter carrying an entity puts the dialog in edit mode and wraps that same entity
        /// object; otherwise a blank entity is created. Either way the wrapper reports its property
        /// changes to RaiseCommandChanges so Add tracks edits, and it carries the caller's delegate
        /// that Add later invokes.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var param = parameter as InsuranceClaimUserDetailslistResponseViewModel;
            EvraTo.Framework.Common.Model.Marine.InsuranceClaim.InsuranceClaimUserDetailslistResponse survey = null;

            if (param!=null && param.Entity!=null)
            {
                Title = "Edit Survey";
                Description = "Edit Survey";
                ButtonName = "Edit";
                survey = param.Entity;
            }
            else
            {
                survey = new EvraTo.Framework.Common.Model.Marine.InsuranceClaim.InsuranceClaimUserDetailslistResponse();
            }

            Survey = new InsuranceClaimUserDetailslistResponseViewModel(survey, NavigationContext) { PropertyChangedAction = RaiseCommandChanges, PropertyChangedDelegate = param?.PropertyChangedDelegate };

            // Started without awaiting, so Refresh returns before the lookups finish; Survey must
            // already be assigned because both loaders read its CompanyId and Attribute.
            InitialiseValues();

        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Close()
        {
            // Only a live, dirty survey has its flag cleared; a null survey or entity goes
            // straight to the base close.
            if (Survey != null && Survey.Entity != null && Survey.IsDirty)
            {
                Survey.ClearIsDirty();
            }

            base.Close();
        }

        private async Task InitialiseValues()
        {
            // Runs in sequence, so the company preselection finishes before the survey-type list
            // is requested.
            await InitialiseCompanyLookup();
            await GetVesAttributeLookUp();
        }

        private async Task InitialiseCompanyLookup()
        {
            CompanyList = new CompanyLookupControlViewModel
                (NavigationContext, new CompanyLookupParameters()
                { CompanyType = null, SelectedItem = null, CompanyTypes = null, ShowCurrency = false }, SelectedCompanyChanged, false);

            // For a new survey CompanyId is null and no company is preselected.
            if (Survey.CompanyId != null)
            {
                await CompanyList.UpdateSelectionFromId(Survey.CompanyId);
            }
        }

        /// <summary>
        /// Callback given to the company lookup control; a null selection is ignored, so the
        /// previous SelectedCompany stays in place.
        /// </summary>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null)
                SelectedCompany = selectedItem.Entity;
        }

        public async Task GetVesAttributeLookUp()
        {
            AddIsBusy();
            // Drops any earlier token and creates a fresh one for this load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // A cancelled load is swallowed and SurveyList keeps its previous value; the busy flag
            // is released either way.
            try
            {
                SurveyList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.ClassSocieties,token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Writes the backing field and raises the change by hand, so preselecting an edited
            // survey's existing type neither marks the dialog dirty nor enables Add. An Attribute
            // that matches no Identifier leaves SelectedSurvey null.
            if (Survey.Attribute != null)
            {
                _selectedSurvey = SurveyList.FirstOrDefault(x => x.Identifier == Survey.Attribute);
                RaisePropertyChanged(() => SelectedSurvey);
            }
        }

        private bool CanAdd()
        {
            // Add is enabled when either the survey wrapper or the navigation context is dirty.
            // For example, a clean survey in a dirty context returns true, while a null survey
            // with a null or clean context returns false.
            if ((Survey == null || Survey.Entity == null || !Survey.IsDirty) && (NavigationContext == null || !NavigationContext.IsDirty))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Add
        /// </summary>
        private void Add()
        {
            // When validation fails nothing is copied or returned and the dialog stays open.
            if (Survey.Validate())
            {
                // Each selection is copied only when present, so an unset selection keeps the
                // survey's existing Attribute or company values.
                if (SelectedSurvey != null)
                {
                    Survey.Attribute = SelectedSurvey.Identifier;
                    Survey.SurveyIdentifierDescription = SelectedSurvey.Description;
                }

                if (SelectedCompany!=null)
                {
                    Survey.CompanyId = SelectedCompany.CompanyId;
                    Survey.CompanyName = SelectedCompany.CompanyName;
                }
                

                // Returns the filled survey to the caller through the delegate taken from the
                // Refresh parameter.
                Survey.PropertyChangedDelegate(Survey);

                // The dialog closes only when validation passes, so failed input can be corrected.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Nulls the command first, so any RaiseCommandChanges triggered by the setters below skips
        /// it. The survey and company lookup view models are cleaned before their references are
        /// dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_addCommand != null)
            {
                _addCommand = null;
            }

            if (Survey != null)
            {
                Survey.Cleanup();
                Survey = null;
            }

            if (SurveyList!=null)
            {
                SurveyList = null;
            }

            if (SelectedSurvey!=null)
            {
                SelectedSurvey = null;
            }

            if (CompanyList!=null)
            {
                CompanyList.Cleanup();
                CompanyList = null;
            }

            if (SelectedCompany!=null)
            {
                SelectedCompany = null;
            }

            base.Cleanup();
        }
    }
}

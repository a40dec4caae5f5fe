/*
 * Loads a fixed set of vessel-specific attributes for one vessel, shows them in a configuration
 * tab and an HTML tab, and saves the edits from both tabs back to the vessel service. RefreshAsync
 * fetches the attributes when it gets a vessel id, then builds the two tabs and passes the fetched
 * list to the tab collection. Both tabs receive AddConditionalDirty as a callback, so their edits
 * can mark the view dirty and re-evaluate the Save command. Save validates, lets each tab add its
 * attributes to one request list, and sends that list only when it is non-empty.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.VesselDetails;
using VesselSpecificAttribute = EvraTo.Contracts.Custom.Common.VesselSpecificAttribute;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class COBConfigurationNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// True only while RefreshAsync runs, so tab callbacks fired during loading and tab setup
        /// do not mark the view dirty.
        /// </summary>
        private bool _isInitialLoad;
        private string _vesselId;
        /// <summary>
        /// Result of the last fetch; set to null at the start of each fetch and left null if that
        /// fetch is cancelled.
        /// </summary>
        private List<VesselSpecificAttribute> _configDetails;
        /// <summary>
        /// Rebuilt on every Save; each tab in turn receives the list and returns the list to keep.
        /// </summary>
        private List<VesselSpecificAttribute> _saveRequest;

        private COBConfigurationTabViewModel _configTabVM;
        private COBConfigurationHtmlTabViewModel _htmlTabVM;


        private TabCollectionViewModel _items;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }
        #endregion

        #region Command Properties
        /// <summary>
        /// Created lazily; Cleanup nulls the field, so a later access builds a new command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructor
        public COBConfigurationNavigationViewModel()
            : base("COB Configuration", "COB Configuration")
        {
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Raised before the fetch so that any callbacks during loading and InitialiseItems are
            // ignored by AddConditionalDirty.
            _isInitialLoad = true;
            // With a null parameter nothing is fetched, and the tabs are rebuilt from whatever
            // _configDetails already holds. A non-string parameter sets _vesselId to null through
            // the as cast, and the fetch still runs.
            if (parameter != null)
            {
                _vesselId = parameter as string;
                await GetConfigurationDetails();
            }
            InitialiseItems();
            _isInitialLoad = false;
        }
        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Only the configuration tab takes part; before it is created the view counts as valid.
        /// </summary>
        public override bool Validate()
        {
            if (_configTabVM != null)
            {
                return _configTabVM.Validate();
            }
            return true;
        }
        private void InitialiseItems()
        {
            // The tab view models are created once and reused on later refreshes, so they keep the
            // vessel id they were built with.
            if (_configTabVM == null)
            {
                _configTabVM = new COBConfigurationTabViewModel(NavigationContext, _vesselId, AddConditionalDirty);
            }
            
            if (_htmlTabVM == null)
            {
                _htmlTabVM = new COBConfigurationHtmlTabViewModel(NavigationContext, _vesselId, AddConditionalDirty);
            }
            // A new collection is built on every refresh, always in the same order: configuration
            // tab, then HTML tab.
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                _configTabVM, _htmlTabVM
            });
            Items.Refresh(_configDetails);

            // The HTML tab is selected and then deselected, leaving the configuration tab as the
            // selected one.
            _htmlTabVM.IsSelected = true;
            _htmlTabVM.IsSelected = false;
            _configTabVM.IsSelected = true;
        }
        private bool CanSave()
        {
            // Save is enabled only after AddConditionalDirty has marked the context dirty.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        private void Save()
        {
            if (Validate())
            {
                _saveRequest = new List<VesselSpecificAttribute>();
                SetConfigurationDetailsForSave();
                // An empty request is not sent, and in that case no message is shown.
                if (_saveRequest != null && _saveRequest.Any())
                {
                    Task savetask = SaveAsync();
                }
            }
        }
        private async Task SaveAsync()
        {
            // The same token field is shared with GetConfigurationDetails, so each save replaces
            // the token left by an earlier load or save.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The response stays null on cancellation or on any exception, which leads to the
            // failure message below.
            DataServices.Shared.Contracts.UpdateResponse<List<VesselSpecificAttribute>> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselSpecificAttributesV2(_saveRequest, true, token);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { response = null; }
            finally
            {
                RemoveIsBusy();
            }
            // Success needs a non-null response with a non-empty Result. For example, a response
            // with an empty Result list counts as a failure and the view stays open.
            if (response != null && response.Result != null && response.Result.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "COB configuration updated successfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "COB configuration update failure.");
            }
        }
        private void SetConfigurationDetailsForSave()
        {
            if (_configTabVM != null)
            {
                // The configuration tab runs first, and the HTML tab then gets the list it
                // returned.
                _saveRequest = _configTabVM.SetConfigurationDetailsForSave(_saveRequest);
            }

            if (_htmlTabVM != null)
            {
                _saveRequest = _htmlTabVM.SetConfigurationDetailsForSave(_saveRequest);
            }
        }
        #endregion

        #region Data Methods
        private async Task GetConfigurationDetails()
        {
            // Releases the token from any earlier request before creating this request's token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _configDetails = null;
            // Only these attribute types are requested. Each is converted to its key value by
            // EnumsHelper before being sent.
            List<string> request = new List<string>() { 
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselGeneral), 
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCrewListPrint), 
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselUseCustomCoverPage),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselTechnicalManagerSignatureCOB),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselMasterSignatureCOB),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselTechnicalManagerSignatureCOBName),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselMasterSignatureCOBName),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowMarinePulseApprovalStatement),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowColumnHeadings),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowAdditionalQuery),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCertificateApplicationDate),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCertificateExpiry),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCertificateOfficialNumber),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCertLastSurveyLocationAndDate),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCapacity),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowComments),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCOCMarks),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCOCNumber),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCOCValidityExpiry),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCompetencyCertificateApplicationDate),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCompetencyCertificateIssuer),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCompetencyCertificateExpiry),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCompetencyCertificateOfficialNumber),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowCompetencyCertificateIssuedDate),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowDocumentationHTMLContent),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowTalentIdentification),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowTalentIDLastInterview),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowTalentIDLastPreSeaStudy),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowTalentIDLastPreSeaStudyResult),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowHRReviewMarkId),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowHRReviewComment),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowHRReviewDate),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowMedCertCaptioning),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowMedCertCategoryName),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowMedCertLanguages),
                        EnumsHelper.GetKeyValue(VesselSpecificAttributeType.VesselCOBShowMedCertRestriction)
            };
            AddIsBusy();
            try
            {
                // Only cancellation is caught here, so other exceptions from the service reach the
                // caller of RefreshAsync. RemoveIsBusy runs in either case.
                _configDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributesV2(new GetVesselSpecificAttributesRequest
                {
                    VesselId = _vesselId,
                    AttributeTypeIds = request
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        #endregion

        private void AddConditionalDirty()
        {
            // The dirty flag is added at most once, because the call is skipped when the view is
            // already dirty.
            if (!_isInitialLoad && !IsDirty)
            {
                AddIsDirty();
            }
            // Runs even when nothing changed, so the Save command's CanExecute is re-checked after
            // every tab callback.
            RaiseCommandChanges();
        }

        #region IDisposable
        public override void Cleanup()
        {
            // Nulling the field means a later SaveCommand access creates a new command.
            _saveCommand = null;
            if (_configDetails != null)
            {
                _configDetails.Clear();
                _configDetails = null;
            }
            // The tabs are cleaned and released before the tab collection that holds them.
            if (_configTabVM != null)
            {
                _configTabVM.Cleanup();
                _configTabVM = null;
            }

            if (_htmlTabVM != null)
            {
                _htmlTabVM.Cleanup();
                _htmlTabVM = null;
            }

            if (Items != null)
            {
                // The collection is cleaned, then emptied, and only then dropped; base.Cleanup
                // runs last.
                Items.Cleanup();
                Items.Clear();
                Items = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

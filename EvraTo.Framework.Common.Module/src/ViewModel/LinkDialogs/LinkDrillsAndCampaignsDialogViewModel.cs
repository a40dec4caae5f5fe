/*
 * Lets the user pick drills and campaigns for a vessel and either saves the links through the
 * marine API or returns the picks to the caller. RefreshAsync reads one of two parameter types,
 * awaits the category lookup and then builds the vessel's drill list with the already linked ids
 * marked. The link command is enabled only while some selected item is not already linked, and the
 * list's selection callback keeps it current. Linking saves through the API when the parameter
 * asked for a final save and a source association exists; otherwise the new selections go back
 * through a callback and a Messenger message. Both paths close the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    /// <summary>
    /// Drills and Campaigns Link dialog view model
    /// View model for multi select vessel campaign and drills
    /// Invokes action to return selected item
    /// </summary>
    public partial class LinkDrillsAndCampaignsDialogViewModel : BaseNavigationViewModel
    {
        #region Public Member
        /// <summary>
        /// Invoked with true after the API save succeeds; only set from a
        /// LinkDrillAndCampaignModuleParameter.
        /// </summary>
        public Action<bool> OnDrillAndCampaignsMappingSaved;
        /// <summary>
        /// Receives the list of newly selected items when no API save is done.
        /// </summary>
        public Action<object> OnDrillAndCampaignsSelected;
        #endregion

        #region Private Field
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Prefix of the Messenger tokens; only set from a CommonViewNavigationParameter.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Together with a non-null _sourceId, decides whether linking saves through the API or
        /// only returns the selection.
        /// </summary>
        private bool _isFinalSave;
        /// <summary>
        /// Ids already linked; passed to the list so those entries are flagged IsAlreadyLinked and
        /// left out of the result.
        /// </summary>
        private List<string> _linkedDrills;
        /// <summary>
        /// Source association whose type, source and related-to values are copied into every saved
        /// association entry.
        /// </summary>
        private VesModuleAssociationDetail _sourceId;
        private LinkDrillAndCampaignCollection _DrillAndCampaignList;
        private SpecialisedObservableCollection<Lookup> _drillCampaignCategory;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        #endregion

        #region Public Property
        public LinkDrillAndCampaignCollection DrillAndCampaignList
        {
            get { return _DrillAndCampaignList; }
            set
            {
                Set(() => DrillAndCampaignList, ref _DrillAndCampaignList, value);
            }
        }
        public SpecialisedObservableCollection<Lookup> DrillCampaignCategory
        {
            get
            {
                return _drillCampaignCategory;
            }
            set
            {
                Set(() => DrillCampaignCategory, ref _drillCampaignCategory, value);
            }
        }
        #endregion

        #region Command Methods
        private RelayCommand _linkDrillsCommand;
        /// <summary>
        /// returning multiple selected
        /// </summary>
        public RelayCommand LinkDrillsCommand => _linkDrillsCommand ?? (_linkDrillsCommand = new RelayCommand(LinkDrills, CanLinkDrills));
        #endregion

        #region Refresh Async
        /// <summary>
        /// The list is built only after the category lookup has been awaited, so categories are
        /// present when the list loads.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetDrillCampaignCategory(GetCurrentCancellationToken());
            InitialiseDrillsList();
        }
        #endregion

        /// <summary>
        /// Builds the drill and campaign list for the vessel, with the already linked entries marked,
        /// and loads it.
        /// </summary>
        private void InitialiseDrillsList()
        {
            // A new collection is built on each refresh, and its selection callback is wired to
            // re-evaluate the link command.
            DrillAndCampaignList = new LinkDrillAndCampaignCollection(NavigationContext, _vesselId, _linkedDrills);
            DrillAndCampaignList.OnSelectedItemsChanged = RaiseCommandChanges;
            DrillAndCampaignList.Refresh();
        }

        #region Command Changes
        public override void RaiseCommandChanges()
        {
            if (LinkDrillsCommand != null)
            {
                LinkDrillsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Action Methods
        private void ExtractParameters(object parameter)
        {
            // The two parameter types fill overlapping fields; anything else leaves all fields as
            // they were.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter model = parameter as CommonViewNavigationParameter;
                if (model != null)
                {
                    // A missing SelectedVessel leaves both vessel id and name null rather than
                    // failing.
                    _vesselId = model.SelectedVessel != null ? model.SelectedVessel.Identifier : null;
                    _parentId = model.ParentId;
                    _vesselName = model.SelectedVessel != null ? model.SelectedVessel.DisplayText : null;
                    _linkedDrills = model.ExistingIds;
                    _sourceId = model.VesModuleAssociation;
                    _isFinalSave = model.IsFinalSave;
                }
            }
            else if (parameter is LinkDrillAndCampaignModuleParameter)
            {
                var param = parameter as LinkDrillAndCampaignModuleParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _vesselName = param.VesselName;
                    _linkedDrills = param.DrillAndCampaignIds;
                    _isFinalSave = param.IsFinalSave;
                    _linkedModuleRequest = param.LinkedModuleRequest;
                    OnDrillAndCampaignsSelected = param.OnDrillAndCampaignsSelected;
                    OnDrillAndCampaignsMappingSaved = param.OnDrillAndCampaignsMappingSaved;

                    // With no linked module request, _sourceId keeps its prior value, so a final
                    // save may not be possible.
                    if (_linkedModuleRequest != null)
                    {
                        _sourceId = new VesModuleAssociationDetail()
                        {
                            AssociationTypeId = _linkedModuleRequest.AssociationTypeId,
                            RelatedTo = _linkedModuleRequest.RelatedToName,
                            SourceName = _linkedModuleRequest.SourceName,
                            VesId = _linkedModuleRequest.VesselId,
                            SourceId = _linkedModuleRequest.SourceId
                        };
                    }
                }
            }
        }
        #endregion

        #region Condition Methods
        /// <summary>
        /// Selecting only already linked items keeps the command disabled, since they would add
        /// nothing.
        /// </summary>
        private bool CanLinkDrills()
        {
            return DrillAndCampaignList != null
                && DrillAndCampaignList.SelectedItems != null
                && DrillAndCampaignList.SelectedItems.Any(x => !x.IsAlreadyLinked);
        }
        #endregion

        #region Execution Methods
        /// <summary>
        /// The API save is started without being awaited, so the dialog closes only if it finishes
        /// with a response.
        /// </summary>
        private void LinkDrills()
        {
            // Save drills selected linked to recurring job using API if the process is final save or user navigates from recurring job.
            if (_isFinalSave && _sourceId != null)
                _ = LinkDrillsAsync();
            else
            {
                /// Send selected drills to parent
                var response = DrillAndCampaignList.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x).ToList();
                OnDrillAndCampaignsSelected?.Invoke(response);
                // The token is _parentId followed by "LinkDrills"; for a parent id "Job1" it is
                // "Job1LinkDrills", and a null parent id gives "LinkDrills".
                Messenger.Default.Send(response, _parentId + "LinkDrills");
                CloseAfterSave();
            }
        }
        #endregion

        #region LinkDrillsAsync
        /// <summary>
        /// Link checked drills
        /// </summary>
        private async Task LinkDrillsAsync()
        {
            // One association entry is built per newly selected item: the source details are
            // shared, and each entry names its own drill or campaign.
            var request = new VesselModuleAssociationRequest();
            // The null-conditional guards this line, but the association entries below dereference
            // _sourceId directly.
            request.SourcePkId = _sourceId?.SourceId;
            if (DrillAndCampaignList != null && DrillAndCampaignList.SelectedItems.Any(x => !x.IsAlreadyLinked))
            {
                request.ModuleAssociations = DrillAndCampaignList.SelectedItems.Where(y => !y.IsAlreadyLinked)
                    .Select(x => x).ToList().Select(detail => new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail
                    {
                        AssociationTypeId = _sourceId.AssociationTypeId,
                        RelatedTo = _sourceId.RelatedTo,
                        RelatedId = detail.VdcId,
                        SourceName = _sourceId.SourceName,
                        VesId = _vesselId,
                        SourceId = _sourceId.SourceId,
                    }).ToList();
            }
            // If no new items are selected the request stays empty and nothing is sent.
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    // API call to save drills and campaign
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (response != null)
                {
                    // Send information back to Drill and campaign list
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Drills and Campaigns linked successfully.");
                    // The save result is announced under the plain parent id, unlike the selection
                    // message, which adds the "LinkDrills" suffix.
                    Messenger.Default.Send(true, _parentId);
                    OnDrillAndCampaignsMappingSaved?.Invoke(true);

                    CloseAfterSave();
                }
            }
        }
        #endregion

        #region Get Drill campaign Category
        /// <summary>
        /// Asks for categories applicable to both office and vessel; a cancelled or null result
        /// leaves the previous category collection in place.
        /// </summary>
        private async Task GetDrillCampaignCategory(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                var request = new GetDrillCampaignCategoryRequest() { IsApplicableForOffice = true, IsApplicableForVessel = true };

                result = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDrillCampaignCategory(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null)
            {
                DrillCampaignCategory = new SpecialisedObservableCollection<Lookup>(NavigationContext, result);
            }
        }
        #endregion

        /// <summary>
        /// Setting this raises a change notification but does not rebuild the list or the request.
        /// </summary>
        public VesModuleAssociationDetail SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}

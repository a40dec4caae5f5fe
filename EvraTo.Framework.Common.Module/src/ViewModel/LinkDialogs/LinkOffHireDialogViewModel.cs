/*
 * Shows a dialog that lists a vessel's off-hire entries around an occurrence date and links the
 * ones the user selects. RefreshAsync copies the navigation parameter into fields and then builds
 * and loads the list. Each change in the list's selection re-evaluates the link command. Linking
 * skips entries already linked. In final-save mode the new entries are saved here as associations
 * to the sea-break source through the marine API; otherwise they are handed to the caller's
 * callback. The dialog closes only after that hand-off or after a save that returned a response.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;


namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public partial class LinkOffHireDialogViewModel : BaseNavigationViewModel
    {
        #region PrivateMember

        private Action<bool> _onOffHireMappingSaved;
        private Action<object> _onOffHireSelected;
        /// <summary>
        /// Chooses the path in LinkOffHires: true saves the mapping from this dialog, false returns
        /// the selection to the caller without saving.
        /// </summary>
        private bool _isFinalSave;
        private VesModuleAssociationDetail _sourceIdPortCall,_sourceIdPortCallBreak,_sourceIdSeaBreak;
        private string _vesselId;
        /// <summary>
        /// Passed to the list; entries it flags IsAlreadyLinked are left out by the command check
        /// and by both link paths.
        /// </summary>
        private List<string> _linkedOffHires;
        private DateTime? _occurenaceDate;
        private LinkOffHireCollection _linkOffHire;
        private RelayCommand _linkOffHiresCommand;
        #endregion
        

        #region Property 

        public LinkOffHireCollection LinkOffHire
        {
            get
            {
                return _linkOffHire;
            }
            set
            {
                Set(() => LinkOffHire, ref _linkOffHire, value);
            }
        }
        public RelayCommand LinkOffHiresCommand
        {
            get
            {
                return _linkOffHiresCommand ?? (_linkOffHiresCommand = new RelayCommand(
                                             LinkOffHires, CanLinkOffHires));
            }
        }

        #endregion

        /// <summary>
        /// ExtractParameters must run first because InitialiseList builds the collection from the
        /// fields it sets; each refresh replaces the collection instead of reloading the old one.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseList();
        }
        
        /// <summary>
        /// Builds the off-hire list for the vessel and the occurrence date, with the already linked
        /// entries marked, and loads it.
        /// </summary>
        private void InitialiseList()
        {
            LinkOffHire = new LinkOffHireCollection(NavigationContext, _vesselId, _linkedOffHires, _occurenaceDate);
            // Without this hook the command would keep the enabled state it had before the user
            // picked anything.
            LinkOffHire.OnSelectedItemsChanged = RaiseCommandChanges;
            LinkOffHire.Refresh();
        }

        private bool CanLinkOffHires()
        {
            // Enabled only when at least one selected entry is new; for example, selecting two
            // entries that are both already linked keeps it disabled.
            return LinkOffHire != null && LinkOffHire.SelectedItems != null && LinkOffHire.SelectedItems.Any(x=>!x.IsAlreadyLinked);
        }
        private void LinkOffHires()
        {
            if (_isFinalSave)
            {
                // The save is started without awaiting, so the command returns at once and
                // LinkOffHiresAsync closes the dialog later.
                _ = LinkOffHiresAsync();
            }
            else
            {
                // The callback gets a materialised list of the new entries' entities, typed as
                // object.
                var result = LinkOffHire.SelectedItems.Where(y => !y.IsAlreadyLinked).Select(x => x.Entity).ToList();
                _onOffHireSelected?.Invoke(result);
                CloseAfterSave();
            }
        }
        private async Task LinkOffHiresAsync()
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            // SourcePkId is null when no sea-break source was passed.
            request.SourcePkId = _sourceIdSeaBreak?.SourceId ;
             if (LinkOffHire != null && LinkOffHire.SelectedItems.Any(x => !x.IsAlreadyLinked))
            {
                // Every new association copies the sea-break source fields and names the selected
                // entry by its event id.
                request.ModuleAssociations = LinkOffHire.SelectedItems.ToList().Where(y=>!y.IsAlreadyLinked).Select(x => x).ToList().Select(detail => new VesModuleAssociationDetail()
                {
                    AssociationTypeId = _sourceIdSeaBreak.AssociationTypeId,
                    RelatedTo = _sourceIdSeaBreak.RelatedTo,
                    RelatedId = detail.EventId,
                    SourceName = _sourceIdSeaBreak.SourceName,
                    VesId = _vesselId,
                    SourceId = _sourceIdSeaBreak.SourceId
                }).ToList();

            }

            // With no new entries there is no request and no busy indicator, and the dialog stays
            // open.
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                // The busy count is raised before the call and lowered in finally, so it is
                // released on cancellation or on any exception.
                AddIsBusy();
                try
                {
                    // A cancelled call leaves response null, so neither the alert nor the close
                    // follows.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Any non-null response counts as success; its content is not inspected.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "OffHire linked successfully.");
                    CloseAfterSave();
                }

            }
        }
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves every field as it was, so the list is rebuilt from
            // earlier values, which are null on the first refresh.
            if (parameter is LinkOffHireParameter)
            {

                var offHireParameter = parameter as LinkOffHireParameter;
                if (offHireParameter != null)
                {
                    _vesselId = offHireParameter.VesselId;
                    _linkedOffHires = offHireParameter.ExistingIds;
                    _sourceIdSeaBreak = offHireParameter.SourceIdSeaBreak;
                    _sourceIdPortCall = offHireParameter.SourceIdPortCall;
                    _sourceIdPortCallBreak = offHireParameter.SourceIdPortCallBreak;
                    _isFinalSave = offHireParameter.IsFinalSave;
                    _onOffHireSelected = offHireParameter.OnOffHireSelected;
                    _occurenaceDate = offHireParameter.OccurranceDate;
                }



            }
        }
        public override void RaiseCommandChanges()
        {
            // Goes through the property, which creates the command if it does not exist yet.
            LinkOffHiresCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            if (_linkOffHiresCommand != null)
            {
                _linkOffHiresCommand = null;
            }
            if (_linkOffHire != null)
            {
                // Each item is cleaned before the collection itself, then the collection and
                // callback references are dropped so they do not outlive the dialog.
                if(_linkOffHire.Any())
                _linkOffHire?.ForEach(z => z.Cleanup());
                _linkOffHire.Cleanup();
                _linkOffHire = null;
            }
            if(_onOffHireSelected!=null)
            {
                _onOffHireSelected = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Drives a screen for editing a vessel's IWS and dry dock detail rows. RefreshAsync must run
 * first: it loads the dry dock type lookup, takes the vessel id (and optionally a save callback)
 * from its parameter, and builds the editable collection. The collection's selection changes are
 * wired back to RaiseCommandChanges so that Save's enabled state stays current. Save sends only
 * the rows marked dirty, reports the outcome, broadcasts a refresh message, calls the callback and
 * closes the screen. Cleanup releases the collection, the lookup list, the command and the
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    public class ManageDryDockViewModel : BaseNavigationViewModel
    {
        #region Events and Delegates

        /// <summary>
        /// Comes from VesselListParameter.OnSaveRefresh in RefreshAsync and is called only after a
        /// successful save; it stays unset when the parameter is a plain vessel id string.
        /// </summary>
        private Action OnSave;

        #endregion

        #region Fields

        private string _vesselId;
        private string _vlkIdMaintenanceType;
        private VesselDryDockIwsEditableCollection _dryDockDetailsList;
        private List<Lookup> _dryDockTypeList;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        #region Visible

        public VesselDryDockIwsEditableCollection DryDockDetailsList
        {
            get
            {
                return _dryDockDetailsList;
            }
            set
            {
                Set(() => DryDockDetailsList, ref _dryDockDetailsList, value);
            }
        }
        public List<Lookup> DryDockTypeList
        {
            get
            {
                return _dryDockTypeList;
            }
            set
            {
                Set(() => DryDockTypeList, ref _dryDockTypeList, value);
            }
        }

        #endregion Visible

        #region Invisible


        #endregion Invisible

        #region Utility

        #endregion

        #region Commands

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is built on first access and then cached. Cleanup clears the field,
                // so a later access builds a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    async () => await Save(), CanSave));
            }
        }

        #endregion

        #endregion Properties

        #region Constructors

        public ManageDryDockViewModel()
            : base("Add/Edit Surveys and Services", "Add/Edit Surveys and Services", null)
        {
            // Design-time sample data only; at run time both lists stay null until RefreshAsync
            // runs.
            if (IsInDesignMode)
            {
                DryDockDetailsList = new VesselDryDockIwsEditableCollection();
                DryDockTypeList = new List<Lookup>() {
                    new Lookup(){ Identifier="GLAS00000066", Description="Dry Dock"},
                    new Lookup(){ Identifier="GLAS00000067", Description="IWS"}
                };
            }
        }

        #region CanExecute methods
        /// <summary>
        /// Either condition is enough: a dirty navigation context, or a selected row even when
        /// nothing is dirty. The UI re-queries this only when RaiseCommandChanges runs.
        /// </summary>
        private bool CanSave()
        {
            return (NavigationContext != null && NavigationContext.IsDirty)
                || (DryDockDetailsList != null && DryDockDetailsList.SelectedItem != null);
        }

        #endregion

        #region Execute methods
        private async Task Save()
        {
            AddIsBusy();
            // Save and GetVesAttributeLookUp both release the current token before creating their
            // own, so they share a single current-token slot.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<List<VesselDryDockIwsdetail>> response = null;
            // Only rows whose IsDirty is set are sent. If Save was enabled only by a selection,
            // the list can be empty.
            var request = new VesselDryDockIwsdetailRequest()
            {
                dto = DryDockDetailsList.Where(x => x.IsDirty).Select(x => x.Entity).ToList(),
                VesselId = _vesselId,
                refetchAfterSave = true
            };

            // A cancellation is swallowed and leaves response null, so it ends in the failure
            // alert. The finally block always balances AddIsBusy, even when another exception
            // propagates.
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveVesselDryDockIwsdetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "IWS/Dry Dock details saved successfully.");
                // Recipients registered for the "RefreshDryDockDetails" token receive true and can
                // reload their own views.
                Messenger.Default.Send(true, "RefreshDryDockDetails");

                // The caller's refresh callback runs before the screen closes.
                if (OnSave != null)
                    OnSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "IWS/Dry Dock details save failed.");
                return;
            }

            // This runs only after the success alert, so the screen stays open when the save
            // fails.
            CloseAfterSave();
        }
        #endregion

        #endregion Constructors

        #region Events

        #endregion Events

        #region Delegate

        #endregion Delegate

        #region Helpers

        #region Data
        /// <summary>
        /// On cancellation DryDockTypeList keeps its previous value, because the assignment never
        /// happens.
        /// </summary>
        private async Task GetVesAttributeLookUp()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                DryDockTypeList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.DryDockType, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Utility


        #endregion

        #endregion Helpers

        #region Interfaces

        #region IDisposable Members

        #endregion IDisposable Members

        #region IRefreshable Members
        /// <summary>
        /// A null parameter returns before anything loads, so the lookup, the vessel id and the
        /// collection all keep their previous state.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {

            if (parameter == null)
            {
                return;
            }

            // The lookup is awaited before the vessel id is read, so the type list is in place
            // before the rows are built.
            await GetVesAttributeLookUp();

            // A plain string is taken as the vessel id. A parameter of any other type leaves
            // _vesselId as it was from an earlier refresh.
            if (parameter is string)
            {
                _vesselId = parameter as string;
            }
            else if(parameter is VesselListParameter)
            {
                VesselListParameter vesselListParameter = parameter as VesselListParameter;
                if (vesselListParameter != null)
                {
                    _vesselId = vesselListParameter.VesselId;
                    _vlkIdMaintenanceType = vesselListParameter.VlkIdMaintenanceType;
                    OnSave = vesselListParameter.OnSaveRefresh;
                }
            }

            // Every refresh builds a fresh collection bound to the current vessel id and
            // navigation context.
            DryDockDetailsList = new VesselDryDockIwsEditableCollection(NavigationContext, _vesselId);
            // Hooking selection changes lets a newly selected row enable Save through CanSave.
            DryDockDetailsList.SelectedItemChanged = RaiseCommandChanges;
            DryDockDetailsList.Refresh();
        }
        #endregion Load

        #region MEF governed Interfaces

        #endregion

        #endregion Interfaces

        #region Overrides

        /// <summary>
        /// Makes the UI call CanSave again. Reading SaveCommand creates the command if Cleanup had
        /// cleared it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Works on the backing fields directly, so no property-change notifications are raised
        /// during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_dryDockDetailsList != null)
            {
                _dryDockDetailsList.Cleanup();
                _dryDockDetailsList = null;
            }

            if (_dryDockTypeList != null)
            {
                _dryDockTypeList.Clear();
                _dryDockTypeList = null;
            }
            _saveCommand = null;
            OnSave = null;
            base.Cleanup();
        }

        #endregion Overrides
    }
}

/*
 * Screen for editing a vessel's crane rows, hosting a CraneDetailsCollectionViewModel that Refresh
 * builds from a dictionary with "VesselId" and "CraneDetails" keys. Save is enabled while any row
 * is dirty. That state is re-checked on the navigation context's IsDirtyChanged event and whenever
 * the collection raises its command changes. Saving validates the non-deleted rows, sends the
 * dirty entities through the vessel service, shows a result alert and closes the screen. Cleanup
 * detaches both event hookups and cleans up the collection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    public class CraneDetailsViewModel : BaseNavigationViewModel
    {
       
        /// <summary>
        /// The collection is created here only at design time. At run time it is created in
        /// Refresh.
        /// </summary>
        public CraneDetailsViewModel() : base("Crane Details", "Crane Details", null)
        {                  
            
            if (IsInDesignMode)
            {
                CraneDetailsCollection = new CraneDetailsCollectionViewModel();
            }
        }

        private CraneDetailsCollectionViewModel _craneDetailsCollection;
        public CraneDetailsCollectionViewModel CraneDetailsCollection
        {
            get
            {
                return _craneDetailsCollection;
            }
            set
            {
                Set(() => CraneDetailsCollection, ref _craneDetailsCollection, value);
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access. RaiseCommandChanges skips the refresh while it has never
        /// been created, and Cleanup drops it.
        /// </summary>
        public RelayCommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Rows flagged deleted are still counted, so a deleted dirty row keeps Save enabled.
            return CraneDetailsCollection != null && CraneDetailsCollection.Any(x => x.IsDirty);
        }

        private void Save()
        {
            // Only non-deleted rows are validated, and any failing row blocks the save with an
            // alert. Validate is called directly here, so the collection's duplicate-name check is
            // not re-run at this point.
            if (!CraneDetailsCollection.Where(x => !x.IsDeleted).Any(x => !x.Validate()))
            {
                // The task is not awaited. SavCraneDetails catches call failures itself.
                _ = SavCraneDetails();
            }
            else
            {
                VMService.DialogService.AlertOnUI( Framework.Common.Model.MessageType.Critical, "Enter mandatory details.");
            }
        }

        private async Task SavCraneDetails()
        {
            DataServices.Shared.Contracts.UpdateResponse<List<VesselCargoCrane>> craneDetails = null; 

            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Sends every dirty row's entity, including rows flagged deleted.
                craneDetails = await this.VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoCraneDetail(CraneDetailsCollection.Where(x => x.IsDirty).Select(x => x.Entity).ToList(), false, token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled save exits after the finally block, with no alert and without
                // closing the screen.
                return;
            }
            catch (Exception)
            {
                // A failed call leaves the response null and is reported below.
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response means the save failed. The screen closes in both
            // cases, so unsaved edits are lost after a failure.
            if (craneDetails != null)
            {
                this.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Cargo crane detail saved successfully.");
                // Broadcasts true under the "CargoCraneDetail" token to any listeners registered
                // for it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "CargoCraneDetail");
                CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Critical, "Cargo crane detail saved Failed.");
                CloseAfterSave();
            }
        }

        protected override void Initialise()
        {
            base.Initialise();

            if (NavigationContext != null)
            {
                // This subscription is removed in Cleanup.
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter must be a Dictionary<string, object> holding both keys. Any other
                // type gives null here, and a missing key throws when indexed.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                CraneDetailsCollection = new CraneDetailsCollectionViewModel(NavigationContext, param["VesselId"] as string, param["CraneDetails"] as IEnumerable<VesselCargoCrane>);
                // Links the collection's command changes to this screen's SaveCommand refresh. The
                // link is removed in Cleanup.
                CraneDetailsCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;             

            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Both event subscriptions are detached before the collection is cleaned up and released.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            if (_craneDetailsCollection != null)
            {
                _craneDetailsCollection.RaiseExternalCommandsChanges -= RaiseCommandChanges;
                _craneDetailsCollection.Cleanup();
                _craneDetailsCollection = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}

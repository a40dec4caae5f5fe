/*
 * Backs the add/edit dialog for a single vessel communication. Refresh reads the vessel, parent
 * and communication ids from a navigation dictionary, sets the title, swaps in a fresh
 * cancellation token and starts two loads together: the communication detail and the list of
 * communication types. The detail is fetched by id when editing or created empty when adding, and
 * its property changes re-evaluate SaveCommand, which is enabled only while the detail is dirty.
 * Saving stamps the vessel id on the detail, saves it and, when it is valid, sends a string
 * message on the parent id before closing.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Communications
{
    public class CommunicationNavigationViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// These three ids come only from the dictionary passed to Refresh; an empty communication
        /// id means add mode.
        /// </summary>
        private string _vesselId;
        private string _vesselCommunicationId;
        private string _parentId;
        private VesselCommunicationDetailsViewModel _communicationDetail;
        private SpecialisedObservableCollection<CommunicationTypeDetailViewModel> _communicationTypes;
        /// <summary>
        /// Created lazily by the SaveCommand getter, so reading SaveCommand never returns null
        /// until Cleanup clears the field.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        public VesselCommunicationDetailsViewModel CommunicationDetail
        {
            get { return _communicationDetail; }
            set { Set(() => CommunicationDetail, ref _communicationDetail, value); }
        }

        public SpecialisedObservableCollection<CommunicationTypeDetailViewModel> CommunicationTypes
        {
            get { return _communicationTypes; }
            set { Set(() => CommunicationTypes, ref _communicationTypes, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        public CommunicationNavigationViewModel()
        {
            if (IsInDesignMode)
            {
                CommunicationDetail = new VesselCommunicationDetailsViewModel();
                CommunicationDetail.Entity = new VesselCommunicationDetails
                {
                    ComProvider = "GLAS000001",
                    ComNumber = "5550100001",
                    ComDesc = "Communication added.",
                    ComStartDate = System.DateTime.Now,
                    ComExpiryDate = System.DateTime.Now.AddDays(10),
                    ComPrimaryContact = true
                };
            }
        }

        protected override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                // The cast needs all three keys to be present, or a KeyNotFoundException is
                // thrown, and each value must be a string or null.
                _vesselId = (string)((Dictionary<string, object>)parameter)["VesselId"];
                _parentId = (string)((Dictionary<string, object>)parameter)["ParentId"];
                _vesselCommunicationId = (string)((Dictionary<string, object>)parameter)["VesselCommunicationId"];

                if (!string.IsNullOrWhiteSpace(_vesselCommunicationId))
                {
                    Title = "Edit Communication";
                }
                else
                {
                    Title = "Add Communication";
                }
            }

            // Releasing the previous token before creating a new one lets a repeated Refresh
            // supersede loads that are still in flight.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Both loads run concurrently on the same token, and each one sets its own property
            // when it finishes.
            Task.WhenAll(
                GetCommunicationDetail(token), 
                GetCommunicationTypes(token)
            );
        }

        /// <summary>
        /// The busy counter is raised before the branch and lowered after the detail is assigned,
        /// so the dialog shows as busy for the whole fetch.
        /// </summary>
        private async Task GetCommunicationDetail(CancellationToken token)
        {
            AddIsBusy();

            if (!string.IsNullOrWhiteSpace(_vesselCommunicationId))
            {
                VesselCommunicationDetails communicationDetail = null;

                try
                {
                    communicationDetail = await VMService.DataService.SSMarineAPI.GetVesselCommunicationById(_vesselCommunicationId, token);
                }
                catch (System.OperationCanceledException) { }

                CommunicationDetail = new VesselCommunicationDetailsViewModel(communicationDetail, NavigationContext);
            }
            else
            {
                CommunicationDetail = new VesselCommunicationDetailsViewModel(NavigationContext);
            }

            // Any edit to the detail raises PropertyChanged, which re-queries CanSave so that the
            // Save button follows IsDirty.
            CommunicationDetail.PropertyChanged += CommunicationDetail_PropertyChanged;
            RemoveIsBusy();
        }

        private async Task GetCommunicationTypes(CancellationToken token)
        {
            // The types are loaded only once per instance; later refreshes keep the existing
            // collection until Cleanup sets it to null.
            if (CommunicationTypes != null)
                return;

            List<CommunicationTypeDetail> communicationTypes = null;

            try
            {
                communicationTypes = await VMService.DataService.SSMarineAPI.GetCommunicationTypes(token);
            }
            catch (System.OperationCanceledException) { }

            // A cancelled or empty result falls through to an empty collection, so
            // CommunicationTypes is never left null after this method runs.
            if (communicationTypes != null && communicationTypes.Any())
            {
                CommunicationTypes = new SpecialisedObservableCollection<CommunicationTypeDetailViewModel>(communicationTypes.Select(x => new CommunicationTypeDetailViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                CommunicationTypes = new SpecialisedObservableCollection<CommunicationTypeDetailViewModel>();
            }
        }

        #region Close

        public override bool CanClose()
        {
            // Closing is blocked until the detail exists and is not busy, for example while its
            // Save is still running.
            return CommunicationDetail != null && !CommunicationDetail.IsBusy;
        }

        #endregion

        #region Event Handlers

        private void CommunicationDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #endregion

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();                
            }

            base.RaiseCommandChanges();
        }

        #region Save

        private bool CanSave()
        {
            return CommunicationDetail != null && CommunicationDetail.IsDirty;
        }

        /// <summary>
        /// The save task is started and not awaited, so the command returns at once and the async
        /// method reports busy state itself.
        /// </summary>
        private void Save()
        {
            Task saveTask = SaveCommunicationDetails();
        }

        /// <summary>
        /// This method creates a new or updates existing vessel communication detail.
        /// </summary>
        private async Task SaveCommunicationDetails()
        {
            AddIsBusy();

            // The vessel id from navigation is copied onto the detail before saving so that a new
            // record is attached to the right vessel.
            CommunicationDetail.VesId = _vesselId;
            await CommunicationDetail.Save();

            if (CommunicationDetail.IsValid)
            {
                // An empty string is sent with the parent id as the token; a view model registered
                // for string messages under that token, such as the communications list, reloads
                // on it.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>(string.Empty, _parentId);
                RemoveIsBusy();
                CloseAfterSave();
            }

            RemoveIsBusy();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Each child is cleaned up before its reference is cleared, and the base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (CommunicationDetail != null)
            {
                CommunicationDetail.Cleanup();
                CommunicationDetail = null;
            }

            if (CommunicationTypes != null)
            {
                CommunicationTypes.Cleanup();
                CommunicationTypes = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}

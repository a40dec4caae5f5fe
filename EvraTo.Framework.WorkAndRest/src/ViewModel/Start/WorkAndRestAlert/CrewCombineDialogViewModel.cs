/*
 * Drives a dialog that combines one unsynced crew record with a matching record held either by the
 * office or on board. Refresh starts two parallel loads that fill the unsynced, on-board and
 * from-office lists. Two read-only flags, recomputed in OnRecordCheck, track which list holds a
 * check, and Combine uses one of them to choose the source list for a confirmation step. The
 * outcome comes back as a bool message on "CrewCombineStatus", which alerts the user, closes the
 * dialog and rebroadcasts the result. Cleanup releases the lists and removes the message
 * registration made in the constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Crew;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAlert
{
    public class CrewCombineDialogViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// Records loaded for the given wrkId. Only the first one is passed on when combining, and
        /// its items carry no check callback.
        /// </summary>
        private SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> _unSyncedCrewList;

        private SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> _fromOfficeCrewList;

        private SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> _onBoardCrewList;

        private bool _isFromReadOnly;
        private bool _isOnBoardReadOnly;

        #endregion fields

        #region propeties

        public SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> UnSyncedCrewList
        {
            get { return _unSyncedCrewList; }
            set { Set(() => UnSyncedCrewList, ref _unSyncedCrewList, value); }
        }

        public SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> FromOfficeCrewList
        {
            get { return _fromOfficeCrewList; }
            set { Set(() => FromOfficeCrewList, ref _fromOfficeCrewList, value); }
        }

        public SpecialisedObservableCollection<CrewServiceDetailResponseViewModel> OnBoardCrewList
        {
            get { return _onBoardCrewList; }
            set { Set(() => OnBoardCrewList, ref _onBoardCrewList, value); }
        }

        public bool IsFromReadOnly
        {
            get { return _isFromReadOnly; }
            set { Set(() => IsFromReadOnly, ref _isFromReadOnly, value); }
        }

        public bool IsOnBoardReadOnly
        {
            get { return _isOnBoardReadOnly; }
            set { Set(() => IsOnBoardReadOnly, ref _isOnBoardReadOnly, value); }
        }
        #endregion properties

        #region Constructors

        public CrewCombineDialogViewModel()
            : base("Combine Records", "Combine Records")
        {
            // Registered before the design-mode branch, so it also runs in design mode. Cleanup
            // removes it with the same token and handler.
            Messenger.Default.Register<bool>(this, "CrewCombineStatus", UpdateCrewCombineStatus);
            if (IsInDesignMode)
            {
                FromOfficeCrewList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
                FromOfficeCrewList.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse(), NavigationContext, OnRecordCheck) { PcnNumber = "0000SMP00001", FirstName = "ALEX", Surname = "SAMPLE", DepartmentName = "Deck", DepartmentShortCode = "Deck", RankDescription = "Cook", StartDate = System.DateTime.Now, EndDate = System.DateTime.Now.AddMonths(15) });
                OnBoardCrewList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
                OnBoardCrewList.Add(new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse(), NavigationContext, OnRecordCheck) { PcnNumber = "0000SMP00002", FirstName = "ALEX", Surname = "EXAMPLE", DepartmentName = "Deck", DepartmentShortCode = "Deck", RankDescription = "Cook", StartDate = System.DateTime.Now, EndDate = System.DateTime.Now.AddMonths(15) });
            }
        }
        #endregion constructors

        #region commands

        private RelayCommand _combineCommand;

        public RelayCommand CombineCommand
        {
            get { return _combineCommand ?? (_combineCommand = new RelayCommand(Combine, CanCombine)); }
        }

        #endregion commands

        #region methods

        /// <summary>
        /// Reports the combine result and closes the dialog. It then forwards the same bool under
        /// "CrewCombineSuccessfully" for other listeners.
        /// </summary>
        private void UpdateCrewCombineStatus(bool CrewCombineStatus)
        {
            if (CrewCombineStatus)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew Combine successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Crew Combine failed.");

            }
            CloseAfterSave();
            Messenger.Default.Send<bool>(CrewCombineStatus, "CrewCombineSuccessfully");
        }
        private bool CanCombine()
        {
            // True only when the unsynced list has items, at least one of the other two lists has
            // items, and a record in either of them is checked. For example, one unsynced record
            // plus one checked on-board record enables the command, while having no checked record
            // disables it.
            return (FromOfficeCrewList != null && FromOfficeCrewList.Any() || OnBoardCrewList != null && OnBoardCrewList.Any()) && UnSyncedCrewList != null && UnSyncedCrewList.Any() ? (FromOfficeCrewList.Any(x => x.IsChecked) || OnBoardCrewList.Any(x => x.IsChecked)) : false;
        }

        private void Combine()
        {
            // After any check, IsFromReadOnly equals "no on-board record is checked". When it is
            // true, the first checked from-office record is sent with true; otherwise the first
            // checked on-board record is sent with false.
            if (IsFromReadOnly)
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewCombineConfirmation(NavigationContext, UnSyncedCrewList.FirstOrDefault().Entity, FromOfficeCrewList.Where(x => x.IsChecked).FirstOrDefault().Entity, true);
            else
                VMService.ModuleNavigationService.WorkAndRest.WorkAndRestCrewCombineConfirmation(NavigationContext, UnSyncedCrewList.FirstOrDefault().Entity, OnBoardCrewList.Where(x => x.IsChecked).FirstOrDefault().Entity, false);
        }

        private void OnRecordCheck(CrewServiceDetailResponse crewDetails, bool isCheckBoxUncheck)
        {
            // Each flag is the negation of whether the other list holds a check. For example, one
            // checked from-office row sets IsOnBoardReadOnly to false and leaves IsFromReadOnly
            // true if no on-board row is checked. Both flags are computed before the clearing
            // below.
            IsOnBoardReadOnly = !FromOfficeCrewList.Any(x => x.IsChecked);
            IsFromReadOnly = !OnBoardCrewList.Any(x => x.IsChecked);

            if (isCheckBoxUncheck)
            {
                // When the flag is set, every other checked record in both lists is unchecked,
                // matching from-office rows by CrewId and on-board rows by WrkId.
                FromOfficeCrewList.Where(x => x.CrewId != crewDetails.CrewId && x.IsChecked).ToList().ForEach(x => x.IsChecked = false);
                OnBoardCrewList.Where(x => x.WrkId != crewDetails.WrkId && x.IsChecked).ToList().ForEach(x => x.IsChecked = false);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gives the loaders empty lists to fill and starts with both flags true.
        /// </summary>
        protected override void Initialise()
        {
            UnSyncedCrewList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
            FromOfficeCrewList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
            OnBoardCrewList = new SpecialisedObservableCollection<CrewServiceDetailResponseViewModel>();
            IsFromReadOnly = true;
            IsOnBoardReadOnly = true;
        }

        protected override void Refresh(object parameter)
        {
            // Expects a dictionary holding "VesselId" and "wrkId". Any other parameter leaves the
            // dialog unchanged.
            var crewArgs = parameter as Dictionary<string, object>;
            if (crewArgs != null)
            {
                string vesselId = (string)crewArgs["VesselId"];
                string wrkId = (string)crewArgs["wrkId"];
                // The previous load's token is released before a new one is created, so requests
                // from an earlier Refresh stop. The WhenAll task is not awaited, so Refresh
                // returns while both loads are still running.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var taskProcessor = Task.WhenAll(
                GetOnbBoardCrew(vesselId, wrkId, token),
                GetFromOfficeCrew(vesselId, wrkId, token));
            }
        }

        /// <summary>
        /// A cancelled call is swallowed and leaves data null, so nothing is added.
        /// </summary>
        private async Task GetOnbBoardCrew(string vesselId, string wrkId, CancellationToken token)
        {
            List<CrewServiceDetailResponse> data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetCrewDetailForCombine(new GetCrewDetailForCombineRequest
                {
                    VesselId = vesselId,
                    WktId = wrkId
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any() && UnSyncedCrewList != null)
            {
                // Records whose WrkId matches become the unsynced list. If the list is still empty
                // afterwards, both flags are set false.
                UnSyncedCrewList.AddRange(data.Where(x => x.WrkId == wrkId).Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext)).ToList());

                if (!UnSyncedCrewList.Any())
                {
                    IsFromReadOnly = false;
                    IsOnBoardReadOnly = false;
                }

                // Records without a CrewId are dropped. Those with no CrewIdTemp then become
                // checkable on-board rows wired to OnRecordCheck.
                data.RemoveAll(x => x.CrewId == null);
                OnBoardCrewList.AddRange(data.Where(x => x.CrewIdTemp == null).Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext, OnRecordCheck)).ToList());
            }
        }

        private async Task GetFromOfficeCrew(string vesselId, string wrkId, CancellationToken token)
        {
            // Starts as an empty list so a cancelled request adds nothing, and a null response is
            // also guarded below.
            var data = Enumerable.Empty<CrewServiceDetailResponse>().ToList();

            var _parameter = new CrewServiceDetailRequest() { VesId = vesselId, WrkId = wrkId };

            AddIsBusy();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetCrewFromOffice(_parameter, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {

                // Only records with no CrewIdTemp are offered, each wired to OnRecordCheck.
                FromOfficeCrewList.AddRange(data.Where(x => x.CrewIdTemp == null).Select(x => new CrewServiceDetailResponseViewModel(x, NavigationContext, OnRecordCheck)).ToList());
            }
        }

        /// <summary>
        /// Requeries CombineCommand, which is evaluated through CanCombine, then defers to the base
        /// implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CombineCommand != null)
            {
                CombineCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each list is cleaned and released, and the message handler is unregistered so this
        /// instance stops receiving combine results. The command is dropped so a later access
        /// rebuilds it.
        /// </summary>
        public override void Cleanup()
        {
            if (_unSyncedCrewList != null)
            {
                _unSyncedCrewList.Cleanup();
                _unSyncedCrewList = null;
            }

            if (_fromOfficeCrewList != null)
            {
                _fromOfficeCrewList.Cleanup();
                _fromOfficeCrewList = null;
            }

            if (_onBoardCrewList != null)
            {
                _onBoardCrewList.Cleanup();
                _onBoardCrewList = null;
            }
            Messenger.Default.Unregister<bool>(this, "CrewCombineStatus", UpdateCrewCombineStatus);
            _combineCommand = null;
        }

        #endregion methods
    }
}

/*
 * Confirmation dialog for combining two crew service records. Refresh reads a dictionary holding
 * the old record, the new record and a "FromOffice" flag. It wraps both records and marks on the
 * new one whether its PCN, name or rank differ from the old one. CombineCommand builds a
 * CombineCrewServiceDetail whose fields depend on that flag, calls the office or on-board combine
 * service, broadcasts whether a response came back under "CrewCombineStatus", and closes.
 * Initialise supplies empty records until Refresh replaces them.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Navigation;
using System.Collections.Generic;
using  EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using System.Runtime.CompilerServices;
using EvraTo.DataServices.Shared.Contracts;
using  EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.WorkAndRest;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    ///     Lets the user confirm combining two crew service records.
    /// </summary>
    public class CombineConfirmationDialogViewModel : BaseNavigationViewModel
    {
        #region Variable

        CrewServiceDetailResponseViewModel _oldCrewDeatils;
        CrewServiceDetailResponseViewModel _newCrewDeatils;
        /// <summary>
        /// Set from the "FromOffice" entry in Refresh. It chooses both the payload layout and which
        /// service call CombineCrew makes.
        /// </summary>
        private bool _isFromOfffice;
        private RelayCommand _combineCommand;

        #endregion

        #region Property

        public CrewServiceDetailResponseViewModel OldCrewDeatils
        {
            get
            {
                return _oldCrewDeatils;
            }
            set
            {
                Set(() => OldCrewDeatils, ref _oldCrewDeatils, value);
            }
        }

        public CrewServiceDetailResponseViewModel NewCrewDeatils
        {
            get
            {
                return _newCrewDeatils;
            }
            set
            {
                Set(() => NewCrewDeatils, ref _newCrewDeatils, value);
            }
        }

        public RelayCommand CombineCommand
        {
            get
            {
                // Built on first access; Cleanup sets the field to null.
                return _combineCommand ?? (_combineCommand = new RelayCommand(Combine));
            }
        }

        #endregion

        #region Constructor

        public CombineConfirmationDialogViewModel() : base("Confirm", "Confirm", null)
        {
            // Design-time sample records that differ in PCN and surname, so the designer shows the
            // change markers.
            if (IsInDesignMode)
            {
                OldCrewDeatils = new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse()
                {
                    PcnNumber = "1234ABC00140",
                    FirstName = "JOHN",
                    Surname = "SAMPLE",
                    DepartmentName = "Deck",
                    DepartmentShortCode = "Deck",
                    RankShortCode = "Cook",
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now.AddMonths(15),
                }, NavigationContext);
                NewCrewDeatils = new CrewServiceDetailResponseViewModel(new CrewServiceDetailResponse()
                {
                    PcnNumber = "1234ABC00160",
                    FirstName = "JOHN",
                    Surname = "EXAMPLE",
                    DepartmentName = "Deck",
                    DepartmentShortCode = "Deck",
                    RankShortCode = "Cook",
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now.AddMonths(15),
                }, NavigationContext);
            }
        }

        #endregion

        #region Private Method

        private void Combine()
        {
            // CombineCrew is started without being awaited, so the command returns before the
            // combine completes.
            var response = CombineCrew();
        }

        private async Task CombineCrew()
        {
            // Always passed as false to either combine call.
            var refetchParameter = false;
            UpdateResponse<CombineCrewServiceDetail> combineCrew = null;

            // The busy counter is raised before the token swap and always lowered in the finally
            // block below.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            CombineCrewServiceDetail crewDetail;
            // From office: FirstWrkId is empty, SecondWrkId is the old record's WrkId, and CrewId
            // is the new record's CrewId. On board: both WrkIds are sent, with CrewId taken from
            // the old record's CrewIdTemp.
            if (_isFromOfffice)
                crewDetail = new CombineCrewServiceDetail()
                {
                    FirstWrkId = string.Empty,
                    SecondWrkId = OldCrewDeatils.WrkId,
                    CrewId = NewCrewDeatils.CrewId
                };
            else
                crewDetail = new CombineCrewServiceDetail()
                {
                    FirstWrkId = OldCrewDeatils.WrkId,
                    SecondWrkId = NewCrewDeatils.WrkId,
                    CrewId = OldCrewDeatils.CrewIdTemp
                };
            try
            {
                if (_isFromOfffice)
                {
                    combineCrew = await VMService.DataService.VesselServiceCoreAPI.CombineCrewWithOffice(crewDetail, refetchParameter,token);
                }
                else
                {
                    combineCrew = await VMService.DataService.VesselServiceCoreAPI.CombineCrewWithOnBoard(crewDetail, refetchParameter, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Sends true whenever the service returned any response object and false on null or
            // cancellation; the response contents are not checked. The dialog closes in every
            // case.
            Messenger.Default.Send(combineCrew != null, "CrewCombineStatus");
            Close();
        }

        protected override void Initialise()
        {
            // Empty placeholders so bindings have objects before Refresh supplies the real
            // records.
            OldCrewDeatils = new CrewServiceDetailResponseViewModel();
            NewCrewDeatils = new CrewServiceDetailResponseViewModel();
        }

        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string-to-object dictionary leaves the current records
            // untouched. A dictionary must hold all three keys, because the indexer throws
            // KeyNotFoundException for any key that is absent.
            Dictionary<string, object> paramDictionary = parameter as Dictionary<string, object>;

            if (paramDictionary != null)
            {
                OldCrewDeatils = new CrewServiceDetailResponseViewModel((CrewServiceDetailResponse)paramDictionary["OldCrewDeatils"], NavigationContext);
                NewCrewDeatils = new CrewServiceDetailResponseViewModel((CrewServiceDetailResponse)paramDictionary["NewCrewDeatils"], NavigationContext);

                if (OldCrewDeatils != null && NewCrewDeatils != null)
                {
                    // Plain string equality, so case counts: "Cook" against "COOK" would mark the
                    // rank as changed. Flags are only ever set to true here, and only on the new
                    // record.
                    if (OldCrewDeatils.PcnNumber != NewCrewDeatils.PcnNumber)
                    {
                        NewCrewDeatils.IsPcnNumberChanged = true;
                    }

                    // A difference in any one of first, middle or surname marks the name as
                    // changed, for example SAMPLE against EXAMPLE.
                    if (OldCrewDeatils.FirstName != NewCrewDeatils.FirstName ||
                        OldCrewDeatils.MiddleName != NewCrewDeatils.MiddleName ||
                        OldCrewDeatils.Surname != NewCrewDeatils.Surname)
                    {
                        NewCrewDeatils.IsNameChanged = true;
                    }

                    if (OldCrewDeatils.RankShortCode != NewCrewDeatils.RankShortCode)
                    {
                        NewCrewDeatils.IsRankChanged = true;
                    }
                }

                // Cast straight to bool, so the entry must be a boxed bool.
                _isFromOfffice = (bool)paramDictionary["FromOffice"];
            }
        }

        /// <summary>
        /// Cleans up both record view models before dropping them, and releases the command.
        /// </summary>
        public override void Cleanup()
        {
            if (_oldCrewDeatils != null)
            {
                _oldCrewDeatils.Cleanup();
                _oldCrewDeatils = null;
            }

            if (_newCrewDeatils != null)
            {
                _newCrewDeatils.Cleanup();
                _newCrewDeatils = null;
            }

            _combineCommand = null;
        }

        #endregion
    }
}

using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Enumerations;
    using GalaSoft.MvvmLight.Messaging;

    /// <summary>
    /// The ballasting of dedicated clean ballast tanks summary view model
    /// </summary>
    public class BallastingOfDedicatedCleanBallastTanksSummaryViewModel : OrbTemplateSummaryViewModel
    {
        #region Fields

        private string _vesselId;

        private BallastingDedicatedCleanBallastTankDetailViewModel _ballastingDetails;

        private SpecialisedObservableCollection<BallastCargoTankDetailViewModel> _tankDetailList;

        #endregion

        #region Public Properties

        /// <summary>
        /// Store the ballasting of dedicated clean ballast tank detail info and invoke the view model
        /// </summary>
        public BallastingDedicatedCleanBallastTankDetailViewModel BallastingDetail
        {
            get
            {
                return _ballastingDetails;
            }

            set
            {
                Set(() => BallastingDetail, ref _ballastingDetails, value);
            }
        }

        /// <summary>
        /// The tank details collection.
        /// </summary>
        public SpecialisedObservableCollection<BallastCargoTankDetailViewModel> TankDetailsList
        {
            get
            {
                return _tankDetailList;
            }

            set
            {
                Set(() => TankDetailsList, ref _tankDetailList, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BallastingOfDedicatedCleanBallastTanksSummaryViewModel"/> class for ballasting of dedicated clean ballast tanks.
        /// </summary>
        /// <param name="parameter">The VesselDischargeDetailViewModel.</param>
        /// <param name="context">The navigation context.</param>
        public BallastingOfDedicatedCleanBallastTanksSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
           :base(context, "AddBallastingOfDedicatedCleanBallastTankView", parameter)
        {
            // To pass object to base class from child class
            Parameter = parameter;
                        
            // A missing parameter or vessel leaves the vessel id null, which later stops the tank
            // request from being built.
            _vesselId = parameter != null && parameter.SelectedVessel != null ? parameter.SelectedVessel.Identifier : null;

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                // Get the current task execution cancellation token.
                CancellationToken token = GetCurrentCancellationToken();

                // The detail and tank list load run concurrently and are not awaited, so each
                // updates its own property when it completes.
                Task backgroundTask = Task.WhenAll(
                    // Assign Ballasting Dedicated view model data
                    GetBallastingDedicatedCleanBallastTankDetail(token),
                    GetTankList(token));
            }


            // Unlike the other summary, this reads the commands through their properties, which
            // may create them here.
            RaiseCommandChanges();
        }
        #endregion Constructors
        #region Private Methods
        /// <summary>
        /// Get tank details list based on given details
        /// </summary>
        /// <param name="token">The cancel task token.</param>
        /// <returns>Returns task</returns>
        private async Task GetTankList(CancellationToken token)
        {
            WasteTankDetailsRequest request = GetWasteTankDetailsRequest();
            // The list is created before any await, so the view binds to an existing collection
            // even when no request can be built.
            InitialiseTankDetailsList();
            AddIsBusy();
            List<WasteTankDetailsResponse> response = null;
            try
            {
                // With no vessel id or discharge id the request is null, no call is made, and the
                // list stays empty.
                if (request is null == false)
                {
                    response = await VMService.DataService.VesselEnvManService.GetWasteTankDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // ignore here
            }
            finally
            {
                RemoveIsBusy();
            }

            // Clean up the existing tank details.
            if (TankDetailsList != null && TankDetailsList.Any())
            {
                // Existing items are cleaned up before the fresh results are added, so a reload
                // does not leave stale tanks behind.
                TankDetailsList.Cleanup();
            }

            // Check the response is null or empty.
            if (response != null && response.Any())
            {
                // Map and add each tank detail response entity into view model list
                TankDetailsList.AddRange(response.Where(x => !string.IsNullOrWhiteSpace(x.EidId)).Select
                    (x => new BallastCargoTankDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Initialise TankDetailsList
        /// </summary>
        private void InitialiseTankDetailsList()
        {
            // Check the object is null or not.
            if (TankDetailsList is null)
            {
                // Initialise the TankDetailsList object.
                TankDetailsList = new SpecialisedObservableCollection<BallastCargoTankDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Get WasteTankDetailsRequest object with based on given details.
        /// </summary>
        /// <returns>Return WasteTankDetailsRequest model.</returns>
        private WasteTankDetailsRequest GetWasteTankDetailsRequest()
        {
            // Check the VesselId and Discharge id are null or not.
            if (!string.IsNullOrWhiteSpace(_vesselId) && Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeId))
            {
                // When no tank types are passed in, the request falls back to the single dedicated
                // clean ballast wing type; otherwise every supplied id is sent.
                return new WasteTankDetailsRequest
                {
                    TankTypes = Parameter == null || Parameter.TankTypeList == null
                       || Parameter.TankTypeList.TankTypeList == null || Parameter.TankTypeList.TankTypeList.Any() is false
                       ? new List<TankTypeDetailRequest>() { new TankTypeDetailRequest() { TankTypeId = EnumsHelper.GetKeyValue(TankType.DedicatedCleanBallastWing) } } : Parameter.TankTypeList.TankTypeList.Select(x => new TankTypeDetailRequest() { TankTypeId = x }).ToList(),
                    VesselId = _vesselId,
                    SourceId = Parameter.DischargeId,
                    SourceType = EnumsHelper.GetKeyValue(InternalDischargeSourceType.DischargeWaste)
                };
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Get the ballasting of dedicated clean ballast tank detail.
        /// </summary> 
        /// <param name="token">The cancel task token.</param>
        /// <returns>Returns task</returns>
        private async Task GetBallastingDedicatedCleanBallastTankDetail(CancellationToken token)
        {
            AddIsBusy();
            BallastingDedicatedCleanBallastTankDetail result = null;
            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.DischargeId))
                {
                    result = await VMService.DataService.VesselEnvManService
                        .GetBallastingDedicatedCleanBallastTankDetail(Parameter.DischargeId, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore here.
            }
            finally
            {
                RemoveIsBusy();
            }

            // Check the result is null or not.
            if (result != null)
            {
                // A missing or cancelled result still yields an empty detail view model, so
                // bindings never see a null detail.
                BallastingDetail = new BallastingDedicatedCleanBallastTankDetailViewModel(result, NavigationContext, false);
            }

            else
            {
                BallastingDetail = new BallastingDedicatedCleanBallastTankDetailViewModel(NavigationContext, false);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Edit the discharge related data.
        /// </summary>
        public override void Edit()
        {
            // Parameter and its vessel are read without a null check on Parameter; the vessel
            // members tolerate null but the parameter itself must be set.
            EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter
            {
                MenuItem = Parameter.SelectedVessel,
                VesselId = Parameter.SelectedVessel?.Identifier,
                WasteDischargeId = Parameter.DischargeId,
                ParentId = ID,
                VesselName = Parameter.SelectedVessel?.DisplayText,
                IsEditMode = true,
                SharedObject = Parameter.TankTypeList
            };
            // The view name must match the one given to the base constructor so editing returns to
            // the same add view.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "AddBallastingOfDedicatedCleanBallastTankView");
        }

        #endregion Methods

        private void RaiseCommandChanges()
        {
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (SubmitCommand != null)
            {
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        #region Cleanup
        /// <summary>
        /// Called when need to cleanup resource used.
        /// </summary>
        public override void Cleanup()
        {
            // The backing fields are cleared directly, so no change notification is raised during
            // cleanup.
            if (_ballastingDetails != null)
            {
                _ballastingDetails.Cleanup();
                _ballastingDetails = null;
            }

            if (_tankDetailList != null)
            {
                _tankDetailList.Cleanup();
                _tankDetailList = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}

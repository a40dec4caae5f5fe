/*
 * Drives a two-step wizard that creates a vessel: a details step and a management step, both built
 * over one shared VesselViewModel. Initialise first loads the management contract data from the
 * vessel service, then creates the vessel entity, and only then runs the base wizard setup and
 * selects the first step. The two steps keep their chosen management type in sync through
 * callbacks routed through this class. Finish gathers the management step's dates,
 * responsibilities and office services into one management detail on the entity and saves it. A
 * successful save then creates an observer group for the new vessel, broadcasts its Imonumber and
 * closes the wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VesselTypes;
using EvraTo.Contracts.DtoClasses.VesselTypes.VesselManagementDetailTypes;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.VLink;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Vessel.ViewModels.Start.AddVessel.AddSubViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using VesselManagementDetail = EvraTo.DataServices.Shared.Contracts.Vessel.VesselManagementDetail;
using VesselResponsibilityService = Sdcontracts.DtoClasses.VesselResponsibilityService;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddVessel
{
    public class AddVesselWizardViewModel : WizardViewModel
    {
        /// <summary>
        /// Filled by SetupVesselManagementDetailContract and released entry by entry in Cleanup.
        /// </summary>
        private List<VesselManagementTypeViewModel> _managementTypes;
        /// <summary>
        /// Last successful contract response; stays null until a load returns a result, and both
        /// GetManagementTypes and the management step read it.
        /// </summary>
        private VesselManagementContractDetailsResponse _managementDetails;
        #region ViewModel Tabs Reference
        /// <summary>
        /// Held so that each step's management-type callback can push the choice to the other step;
        /// both are null until CreateItems runs.
        /// </summary>
        private AddVesselDetailsViewModel _detailsStep;
        private AddManagementDetailsViewModel _managementStep;
        #endregion

        #region Vessel Entity
        private VesselViewModel _vesselEntity;

        public VesselViewModel VesselEntity
        {
            get { return _vesselEntity; }
            set
            {
                Set(() => VesselEntity, ref _vesselEntity, value);
            }
        }
        #endregion


        public AddVesselWizardViewModel()
            : base("Add Vessel", "Add Vessel")
        {
            // Starts loading contract data without waiting for it; Initialise loads it again and
            // awaits it before the steps are built.
            _ = SetupVesselManagementDetailContract();
        }

        public override async Task RefreshAsync(object parameter)
        {

        }

        #region Base WizardStepViewModel Methods
        /// <summary>
        /// Step order matters: Finish casts the last step to AddManagementDetailsViewModel, so the
        /// management step must stay last. Both steps get the same vessel entity and
        /// RaiseCommandChanges, so edits on either tab act on one object.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext)
        {
            _detailsStep = new AddVesselDetailsViewModel(navigationContext, _vesselEntity, RaiseCommandChanges, GetManagementTypes())
            {
                Title = "Vessel Details",
                CloseWizard = CloseAddVesselWizard,
                SelectedManagementTypeChanged = ManagementTypeChangedFromDetailsTab
            };

            _managementStep = new AddManagementDetailsViewModel(navigationContext, VesselEntity, RaiseCommandChanges, _managementDetails)
            {
                Title = "Management Details",
                SelectedManagementTypeChanged = ManagementTypeChangedFromManagementTab
            };
            return new List<WizardStepViewModel> {
                _detailsStep,
                _managementStep
            };
        }
        #endregion
        #region Account Details Methods
        private List<VesselManagementTypeViewModel> GetManagementTypes()
        {
            // Builds a fresh list of view models on each call from the stored response. A null
            // response, null types or zero types give an empty list, so the details step never
            // receives null.
            if (_managementDetails != null && _managementDetails.ManagementTypes != null && _managementDetails.ManagementTypes.Any())
                return _managementDetails.ManagementTypes.Select(x => new VesselManagementTypeViewModel(new VesselManagementType()
                {
                    ApplicableForGeneratingCompany = x.VmoApplicableForGeneratingCompany,
                    ManagementType = x.VmoDesc,
                    ManagementTypeId = x.VmoId,
                    NeedElevatedAccess = x.VmoNeedElevatedAccess.GetValueOrDefault(),
                    Sequence = x.VmoSequence
                }, NavigationContext))
                    .ToList();
            return new List<VesselManagementTypeViewModel>();
        }
        /// <summary>
        /// Mirrors a choice made on the management tab into the details tab. The handler below does
        /// the reverse, each calling a setter on the other step.
        /// </summary>
        private void ManagementTypeChangedFromManagementTab(VesselManagementTypeViewModel type)
        {
            if (_detailsStep != null)
            {
                _detailsStep.SetManagementType(type);
            }
        }
        private void ManagementTypeChangedFromDetailsTab(VesselManagementTypeViewModel type)
        {
            if (_managementStep != null)
                _managementStep.SetSelectedManagementType(type);
        }



        #region Finish Wizard Method
        protected override async Task Finish()
        {
            // LastOrDefault yields the management step as ordered in CreateItems.
            var step = (AddManagementDetailsViewModel)Steps.LastOrDefault();
            VesselManagementDetail managementDetails = new VesselManagementDetail();
            managementDetails.BeneficiaryOwner = VesselEntity.BeneficiaryOwner != null ? VesselEntity.BeneficiaryOwner : null;
            managementDetails.RegisteredOwner = VesselEntity.RegisteredOwner != null ? VesselEntity.RegisteredOwner : null;
            managementDetails.Owner = VesselEntity.Client;
            managementDetails.ManagementStartDate = step.ManagementStartDate;
            managementDetails.ManagementEstimatedStartDate = step.EstStartDate;
            managementDetails.PurchaseStartDate = step.VesselProcurementStartDate;
            // SelectedManagementType is read without a null check, so a management type must be
            // chosen before Finish runs.
            managementDetails.VesselManagementOfficeTypeId = step.SelectedManagementType.ManagementTypeId;

            // Only responsibility rows with a non-blank UserID are sent; each becomes a pair of
            // user id and responsibility type id taken from the row's entity.
            var responsibily = step.Responsibilities.Where(x => !string.IsNullOrWhiteSpace(x.UserID))
                    .Select(x => new VesselResponsibilityService()
                    {
                        UserId = x.Entity.UsrId,
                        VesselResponsibilityTypeId = x.Entity.VrtId
                    }).ToList();
            managementDetails.VesselResponsibilityServices = new List<VesselResponsibilityService>();
            if (managementDetails.VesselResponsibilityServices != null)
            {
                managementDetails.VesselResponsibilityServices.AddRange(responsibily);
            }
            // Keeps only service rows whose company lookup has a selected item with a non-blank
            // CompanyId. IsPrimary is 1 only when the row's office type exists and VotPrimary is
            // true; a null office type, a null VotPrimary or false all give 0.
            var services = step.Service.Where(x => x.CompanyLookupData.SelectedItem != null && x.CompanyLookupData.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(x.CompanyLookupData.SelectedItem.Entity.CompanyId))
                    .Select(x => new VesselOfficeService()
                    {
                        IsPrimary = x.Entity.VesselOfficeType != null && x.Entity.VesselOfficeType.VotPrimary.HasValue && x.Entity.VesselOfficeType.VotPrimary.Value ? 1 : 0,
                        OfficeId = x.Entity.CmpId,
                        VesselOfficeTypeId = x.Entity.VotId
                    }).ToList();
            managementDetails.VesselOfficeServices = new List<VesselOfficeService>();
            if (managementDetails.VesselOfficeServices != null)
            {
                managementDetails.VesselOfficeServices.AddRange(services);
            }

            // Replaces any management details already on the entity, so after Finish it holds
            // exactly this one entry.
            VesselEntity.Entity.VesselManagementDetail = new List<VesselManagementDetail>();
            if (VesselEntity.Entity.VesselManagementDetail != null)
            {
                VesselEntity.Entity.VesselManagementDetail.Add(managementDetails);
            }

            // Success is reported through SaveExecuted, whose handler closes the wizard; Finish
            // itself does not close it.
            await VesselEntity.Save();
        }
        #endregion
        /// <summary>
        /// Order matters: contract data must be loaded and the entity created before
        /// base.Initialise, since CreateItems reads _managementDetails and _vesselEntity. Steps is
        /// then announced and the first step selected.
        /// </summary>
        protected async override void Initialise()
        {
            await SetupVesselManagementDetailContract();

            InitialiseVesselEntity();

            base.Initialise();
            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();

        }
        /// <summary>
        /// Blocks closing while the entity is busy, for example during a save; with no entity,
        /// closing is allowed.
        /// </summary>
        public override bool CanClose()
        {
            return VesselEntity == null || !VesselEntity.IsBusy;
        }

        /// <summary>
        /// Clears dirty flags on the entity, the wizard and the navigation context, in that order,
        /// before the base cancel runs.
        /// </summary>
        public override void PrepareCancel()
        {
            if (VesselEntity != null)
            {
                VesselEntity.ClearIsDirty();
            }

            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.PrepareCancel();
        }
        #endregion

        #region Vessel Entity Methods
        /// <summary>
        /// Creates the entity only once; a second call keeps the existing entity and adds no second
        /// SaveExecuted subscription.
        /// </summary>
        private void InitialiseVesselEntity()
        {
            if (_vesselEntity == null)
            {
                _vesselEntity = new VesselViewModel(NavigationContext);
                _vesselEntity.CreateAddVesselValidations();
                _vesselEntity.SaveExecuted += VesselEntity_SaveExecuted;
            }
        }
        #endregion

        #region Private Methods

        private void CloseAddVesselWizard()
        {
            Close();
        }

        /// <summary>
        /// when the vessel entity gets saved , set observer group
        /// </summary>
        public void VesselEntity_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Acts only when the event reports true; a null argument or false leaves the wizard
            // open. The follow-up work is started without being awaited, because the handler
            // returns void.
            if (eventArgs != null && eventArgs.Data)
                _ = VesselEntity_SaveExecutedAsync();
        }

        /// <summary>
        /// The observer group request finishes before listeners on the refresh token receive the
        /// Imonumber and the wizard closes. A cancelled request is caught inside, so messaging and
        /// closing still happen.
        /// </summary>
        private async Task VesselEntity_SaveExecutedAsync()
        {
            await CreateObserverGroupByVesselsAsync();
            Messenger.Default.Send(VesselEntity.Imonumber, "RefreshVesselDetailstoken");
            Close();
        }


        /// <summary>
        /// Creates the new observer group upon save
        /// </summary>
        private async Task CreateObserverGroupByVesselsAsync()
        {
            // Skipped when IsVesselView is set or when the entity has no VesselId yet; the request
            // carries just this one vessel id. Cancellation is swallowed, and other exceptions
            // reach the caller.
            if (!IsVesselView && VesselEntity != null && VesselEntity.Entity != null && !string.IsNullOrWhiteSpace(VesselEntity.Entity.VesselId))
            {
                try
                {
                    await VMService.DataService.VLinkServiceAPI.CreateObserverGroupByVessels(new CreateObserverGroupByVesselsRequest()
                    {
                        vesselIds = new List<string>() { VesselEntity.Entity.VesselId }
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
            }
        }
        #endregion

        /// <summary>
        /// Marks the wizard busy for the call and clears that mark in finally, even on cancellation
        /// or error. A cancelled call leaves response null, so the stored details and types keep
        /// their previous values. A response without types updates _managementDetails but leaves
        /// _managementTypes unchanged.
        /// </summary>
        private async Task SetupVesselManagementDetailContract()
        {
            VesselManagementContractDetailsResponse response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SetupVesselManagementDetailContract(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                _managementDetails = response;
                if (response.ManagementTypes != null && response.ManagementTypes.Any())
                    _managementTypes = response.ManagementTypes.Select(x => new VesselManagementTypeViewModel(new VesselManagementType()
                    {
                        ApplicableForGeneratingCompany = x.VmoApplicableForGeneratingCompany,
                        ManagementType = x.VmoDesc,
                        ManagementTypeId = x.VmoId,
                        NeedElevatedAccess = x.VmoNeedElevatedAccess.GetValueOrDefault(),
                        Sequence = x.VmoSequence
                    }, NavigationContext))
                    .ToList();
            }
        }

        /// <summary>
        /// Unsubscribes SaveExecuted and drops the entity before the base cleanup. Each stored
        /// management type view model is cleaned up, then the list is emptied and released.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselEntity != null)
            {
                VesselEntity.Cleanup();
                VesselEntity.SaveExecuted -= VesselEntity_SaveExecuted;
                VesselEntity = null;
            }
            if (_managementTypes != null)
            {
                if (_managementTypes.Any())
                {
                    foreach (var managementType in _managementTypes)
                    {
                        managementType.Cleanup();
                    }
                }
                _managementTypes.Clear();
                _managementTypes = null;
            }
            base.Cleanup();
        }
    }
}

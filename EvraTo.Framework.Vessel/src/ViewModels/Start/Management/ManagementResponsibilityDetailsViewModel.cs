using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement;
using VesselManagementDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.VesselManagementDetailViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
   /// <summary>
   /// Management Responsibilities ViewModel class
   /// </summary>
   public class ManagementResponsibilityDetailsViewModel : BaseViewModel
   {
      /// <summary>
      /// private variable for the SelectedVesselManagementDetail 
      /// </summary>
      private VesselManagementDetailViewModel _selectedVesselManagementDetail;

      /// <summary>
      /// private variable for the crew responsibilities loaded from the service
      /// </summary>
      private List<CrewPoolSummary> _crewResponsibilities;

      /// <summary>
      /// private variable for the MappedResponsibilities
      /// </summary>
      private VesselResponsibilityEditableCollectionViewModel _mappedResponsibilities;

      /// <summary>
      /// private variable for the VesselResponsibilities
      /// </summary>
      private SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> _vesselResponsibilities;

      /// <summary>
      /// private variable for the CrewResponsibiltiesList 
      /// </summary>
      private SpecialisedObservableCollection<CrewPoolSummaryViewModel> _crewResponsibiltiesList;

      /// <summary>
      /// Gets or sets Mapped responsibilities
      /// </summary>
      public VesselResponsibilityEditableCollectionViewModel MappedResponsibilities
      {
         get { return _mappedResponsibilities; }
         set { Set(() => MappedResponsibilities, ref _mappedResponsibilities, value); }
      }

      /// <summary>
      /// Gets or sets vessel responsibilities
      /// </summary>
      public SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> VesselResponsibilities
      {
         get { return _vesselResponsibilities; }
         set { Set(() => VesselResponsibilities, ref _vesselResponsibilities, value); }
      }

      /// <summary>
      /// Gets or sets crew responsibilities
      /// </summary>
      public SpecialisedObservableCollection<CrewPoolSummaryViewModel> CrewResponsibiltiesList
      {
         get { return _crewResponsibiltiesList; }
         set { Set(() => CrewResponsibiltiesList, ref _crewResponsibiltiesList, value); }
      }

      /// <summary>
      /// private variable for the NavigatetoCrewPoolMaintainerCommand 
      /// </summary>
      private RelayCommand _navigatetoCrewPoolMaintainerCommand;

      /// <summary>
      /// Gets or sets NavigatetoCrewPoolMaintainerCommand
      /// </summary>
      public RelayCommand NavigatetoCrewPoolMaintainerCommand
      {
         get { return _navigatetoCrewPoolMaintainerCommand ?? (_navigatetoCrewPoolMaintainerCommand = new RelayCommand(NavigatetoCrewPoolMaintainer)); }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ManagementResponsibilityDetailsViewModel"/> class.
      /// </summary>
      /// <param name="navigationContext">The navigation context.</param>
      /// <param name="selectedVesselManagementDetail">The selected Vessel management detail.</param>
      public ManagementResponsibilityDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail) : base(navigationContext)
      {
         _selectedVesselManagementDetail = selectedVesselManagementDetail;

         // Responsibilities are mapped first and on every construction. Crew pools are only
         // fetched outside the vessel view and when a management id exists, so a detail without a
         // saved management record never triggers the crewing service call.
         ExtractResponsibilities();
         // The call is not awaited, so the constructor returns before crew pools arrive and
         // CrewResponsibiltiesList fills in later. An exception other than cancellation is not
         // observed here.
         if(!IsVesselView && _selectedVesselManagementDetail != null && _selectedVesselManagementDetail.Entity != null && _selectedVesselManagementDetail.Entity.VesselManagementId != null)
            GetCrewResponsibilties();
      }

      #region ExtractServices

      /// <summary>
      /// Extracts the responsibilities.
      /// Populates vessel responsibilities, mapped responsibilities.
      /// </summary>
      private void ExtractResponsibilities()
      {
         // The existing collection is cleaned up and set to null first, so that
         // InitialiseMappedResponsibilities always builds a fresh one. Without this step its null
         // check would keep old entries and duplicate them.
         CleanupMappedResponsibilities();
         InitialiseMappedResponsibilities();
         // TransformResponsibilityList returns null for an empty list, and
         // AddMappedResponsibilities then returns early. The result is an empty but non-null
         // MappedResponsibilities.
         AddMappedResponsibilities(_selectedVesselManagementDetail != null && _selectedVesselManagementDetail.Entity != null ?
            TransformResponsibilityList(_selectedVesselManagementDetail.Entity.Responsibilities) : null);
      }

      /// <summary>
      /// Initialises the mapped responsibilities.
      /// </summary>
      private void InitialiseMappedResponsibilities()
      {
         if(_mappedResponsibilities == null)
         {
            // The vessel id may be null when no detail was passed; the collection is still created
            // so bindings never see null.
            MappedResponsibilities = new VesselResponsibilityEditableCollectionViewModel(NavigationContext, _selectedVesselManagementDetail?.VesselId);
         }
      }

      /// <summary>
      /// Transforms a list to list of salls
      /// </summary>
      /// <param name="source">The responsibility details to transform.</param>
      /// <returns>The transformed list, or null when the source is null or empty.</returns>
      private List<VesselManagementResponsibilityService> TransformResponsibilityList(List<VesselResponsibilityServiceDetail> source)
      {
         // Null stands for both missing and empty input, and callers treat the two the same way.
         if(source == null || !source.Any())
            return null;

         List<VesselManagementResponsibilityService> services = new List<VesselManagementResponsibilityService>();
         foreach(VesselResponsibilityServiceDetail sall in source)
         {
            // A null element in the source yields a null entry here.
            // IsCurrentOrUpcomingResponsibility treats null as not current, so such an entry goes
            // to the history branch.
            services.Add(ConvertToVesselManagementResponsibilityService(sall));
         }

         return services;
      }

      /// <summary>
      /// Converts single sall to type VesselManagementResponsibilityService
      /// </summary>
      /// <param name="source">The responsibility detail to convert.</param>
      /// <returns>The converted responsibility, or null when the source is null.</returns>
      private VesselManagementResponsibilityService ConvertToVesselManagementResponsibilityService(VesselResponsibilityServiceDetail source)
      {
         if(source == null)
            return null;

         // ResponsibilityTypeId is not copied here. The key contact matching below compares it
         // across the converted items, so all of them carry the same default value.
         return new VesselManagementResponsibilityService
         {
            ValidFromDate = source.ValidFromDate,
            ValidToDate = source.ValidToDate,
            ResponsibilityType = source.ResponsiblityName,
            ResponsibilityFullName = source.ResponsiblityValue,
            VesselManagementId = source.VesselManagementId
         };
      }

      /// <summary>
      /// Populates the 2 mapped responsibiltiies based on the 
      /// updated list. For key contacts need to be checked that they're
      /// within valid date range.
      /// </summary>
      /// <param name="responsibilities">The responsibilities to map.</param>
      private void AddMappedResponsibilities(List<VesselManagementResponsibilityService> responsibilities)
      {
         // This also returns when the collection was never created, so nothing is added to a
         // disposed instance.
         if ((responsibilities == null || !responsibilities.Any()) || _mappedResponsibilities == null)
            return;

         foreach (VesselManagementResponsibilityService savedResponsibility in responsibilities)
         {
            // Items are handled in source order. The first current or upcoming item of a type
            // becomes the listed entry, and later ones become its upcoming details.
            if (IsCurrentOrUpcomingResponsibility(savedResponsibility))
            {
               VesselManagementResponsibilityServiceViewModel current = new VesselManagementResponsibilityServiceViewModel(savedResponsibility, NavigationContext);

               //insert the 'Key' contact into the end of the list
               if (!MappedResponsibilities.Any(x => x.IsKeyContact && x.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId))
               {
                  //if there is no existig item in the VM just add it here
                  MappedResponsibilities.Add(current);
               }
               else
               {
                  //else this is an upcoming update to an existing item that is set as key contact
                  VesselManagementResponsibilityServiceViewModel update = MappedResponsibilities.FirstOrDefault(r => r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId);

                  // The lookup matches on type alone, not on IsKeyContact. It can therefore attach
                  // the upcoming details to a non-key entry of the same type, and if there is no
                  // match the item is dropped.
                  if (update != null)
                  {
                     update.UpcomingDetails = current;
                     // This refreshes the flag the view binds to, since setting UpcomingDetails
                     // alone may not raise it.
                     update.UpdateHasUpcomingDetails();
                  }
               }
            }
            else
            {
               //put away in history
               MappedResponsibilities.AddManagementResponsibilityHistory(savedResponsibility);
            }
         }
      }

      /// <summary>
      /// Function returns wether the given responsibility given is current (or upcoming, in the future)
      /// this is required for key contacts that have a date range.
      /// </summary>
      /// <param name="responsibility">The responsibility to check.</param>
      /// <returns>True when the responsibility is current or upcoming.</returns>
      private bool IsCurrentOrUpcomingResponsibility(VesselManagementResponsibilityService responsibility)
      {
         if (responsibility == null)
            return false;
         // Dates are compared by day only, so a range ending today still counts as current. For
         // example, if today is the 10th, a range from the 1st to the 10th is current, and a range
         // from the 11th to the 20th is upcoming.
         if (responsibility.ValidFromDate != null && responsibility.ValidToDate != null)
         {
            return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date && responsibility.ValidToDate.Value.Date >= DateTime.Today.Date ||
                   responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
         }
         else
         {
            // with a ValidFrom date and no ValidTo date the responsibility is either current or upcoming
            if (responsibility.ValidFromDate != null && responsibility.ValidToDate == null)
            {
               // This condition is true for any date, so every open-ended responsibility counts as
               // current or upcoming.
               return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date || responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
            }

            // Without a ValidFromDate the item always goes to history, whatever its ValidToDate
            // is.
            return false;
         }
      }


      #endregion

      #region Initialisation

      /// <summary>
      /// Initialises the vessel Responsibilities.
      /// </summary>
      private void InitialiseVesselResponsibilities()
      {
         if (_vesselResponsibilities == null)
         {
            VesselResponsibilities = new SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel>(NavigationContext);
         }
      }

      /// <summary>
      /// Initialises the Crew Responsibilties List.
      /// </summary>
      private void InitialiseCrewResponsibilitiesList()
      {
         if (_crewResponsibiltiesList == null)
         {
            CrewResponsibiltiesList = new SpecialisedObservableCollection<CrewPoolSummaryViewModel>(NavigationContext);
         }
      }

      #endregion

      #region GetCrewResponsibilties

      /// <summary>
      /// Gets Crew Responsibilities for the given vessel.
      /// </summary>
      private async Task GetCrewResponsibilties()
      {
         // The token is taken before the first await, so a later navigation that cancels it can
         // abort this request.
         CancellationToken token = GetCurrentCancellationToken();
         if (_crewResponsibilities != null)
         {
            // Any earlier result is discarded, so a failed or cancelled call leaves an empty list
            // rather than stale crew pools.
            _crewResponsibilities.Clear();
            _crewResponsibilities = null;
         }
         CleanupCrewResponsibiltiesList();
         InitialiseCrewResponsibilitiesList();
         try
         {
            // With no vessel id the service is not called, and the list stays created but empty.
            if(_selectedVesselManagementDetail.VesselId != null)
               _crewResponsibilities = await VMService.DataService.CrewingDataserviceAPI.GetCellDetailsByVesselId(_selectedVesselManagementDetail.VesselId, token);
         }
         catch(OperationCanceledException)
         {
            //thrown when data request times out
            //tolerable for these datasets not kill app
         }

         // Cleanup may have run while the call was awaited and set these fields to null. This
         // check stops items being added after disposal.
         if(_selectedVesselManagementDetail != null && _crewResponsibiltiesList != null && _crewResponsibilities != null)
         {
            CrewResponsibiltiesList.AddRange(_crewResponsibilities.Select(x => new CrewPoolSummaryViewModel(x, NavigationContext)).ToList());
         }
      }

      #endregion

      #region NavigationToCrewPoolMaintainer

      /// <summary>
      /// Navigates to crew pool maintenance 
      /// </summary>
      private void NavigatetoCrewPoolMaintainer()
      {
         VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateCrewPoolVesselConfiguration(NavigationContext);
      }

      #endregion

      /// <summary>
      /// Cleanup viewmodel objects 
      /// </summary>
      public override void Cleanup()
      {
         if (_vesselResponsibilities != null)
         {
            _vesselResponsibilities.Cleanup();
            _vesselResponsibilities = null;
         }
         if (_selectedVesselManagementDetail != null)
         {
            // This view model cleans up the detail it was given, so the caller must not use that
            // instance after Cleanup.
            _selectedVesselManagementDetail.Cleanup();
            _selectedVesselManagementDetail = null;
         }
         if (_mappedResponsibilities != null)
         {
            _mappedResponsibilities.Cleanup();
            _mappedResponsibilities = null;
         }
         if (_navigatetoCrewPoolMaintainerCommand != null)
         {
            _navigatetoCrewPoolMaintainerCommand = null;
         }
         if (_crewResponsibiltiesList != null)
         {
            _crewResponsibiltiesList.Cleanup();
            _crewResponsibiltiesList = null;
         }
         
         if(_crewResponsibilities != null)
         {
            _crewResponsibilities.Clear();
            _crewResponsibilities = null;
         }
         base.Cleanup();
      }

      /// <summary>
      /// Cleanup vessel responsibilities.
      /// </summary>
      private void CleanupVesselResponsibilities()
      {
         if (_vesselResponsibilities != null)
         {
            _vesselResponsibilities.Cleanup();
            _vesselResponsibilities = null;
         }
      }

      /// <summary>
      /// Cleanup mapped responsibilities.
      /// </summary>
      private void CleanupMappedResponsibilities()
      {
         if (_mappedResponsibilities != null)
         {
            _mappedResponsibilities.Cleanup();
            _mappedResponsibilities = null;
         }
      }

      /// <summary>
      /// Cleanup Crew Responsibilties List.
      /// </summary>
      private void CleanupCrewResponsibiltiesList()
      {
         if (_crewResponsibiltiesList != null)
         {
            _crewResponsibiltiesList.Cleanup();
            _crewResponsibiltiesList = null;
         }
      }
   }
}

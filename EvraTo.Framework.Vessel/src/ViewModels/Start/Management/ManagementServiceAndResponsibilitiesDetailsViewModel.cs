using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
   /// <summary>
   /// Shows the office services and responsibilities of one vessel management detail, and opens the
   /// history of services.
   /// </summary>
   public class ManagementServiceAndResponsibilitiesDetailsViewModel : BaseViewModel
   {
      /// <summary>
      /// private variable for the VesselId 
      /// </summary>
      private string _vesselId;

      /// <summary>
      /// private variable for the SelectedVesselManagementDetail 
      /// </summary>
      private VesselManagementDetailViewModel _selectedVesselManagementDetail;

      /// <summary>
      /// private variable for the VesselResponsibilities
      /// </summary>
      private SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> _vesselResponsibilities;

      /// <summary>
      /// private variable for the VesselServices
      /// </summary>
      private SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> _vesselServices;

      /// <summary>
      /// private variable for IsServiceSelected
      /// </summary>
      private bool _isServiceSelected;
      
      /// <summary>
      /// Gets or sets vessel responsibilities
      /// </summary>
      public SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> VesselResponsibilities
      {
         get { return _vesselResponsibilities; }
         set
         {
            Set(() => VesselResponsibilities, ref _vesselResponsibilities, value);
         }
      }

      /// <summary>
      /// Gets or sets vessel services
      /// </summary>
      public SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> VesselServices
      {
         get { return _vesselServices; }
         set { Set(() => VesselServices, ref _vesselServices, value); }
      }

      /// <summary>
      /// Gets or sets is service selected.
      /// </summary>
      public bool IsServiceSelected
      {
         get { return _isServiceSelected; }
         set { Set(() => IsServiceSelected, ref _isServiceSelected, value); }
      }

      /// <summary>
      /// private variable for the viewServiceHistoryCommand 
      /// </summary>
      private RelayCommand _viewServiceHistoryCommand;

      /// <summary>
      /// Gets Command to view historic services.
      /// </summary>
      public RelayCommand ViewServiceHistoryCommand
      {
         get { return _viewServiceHistoryCommand ?? (_viewServiceHistoryCommand = new RelayCommand(ViewServiceHistory)); }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ManagementServiceAndResponsibilitiesDetailsViewModel"/> class.
      /// </summary>
      /// <param name="navigationContext">The navigation context.</param>
      /// <param name="selectedVesselManagementDetail">The selected Vessel management detail.</param>
      public ManagementServiceAndResponsibilitiesDetailsViewModel(INavigationContext navigationContext, VesselManagementDetailViewModel selectedVesselManagementDetail)
         : base(navigationContext)
      {
         _selectedVesselManagementDetail = selectedVesselManagementDetail;
         if(_selectedVesselManagementDetail != null)
         {
            // The vessel id is copied here so that ViewServiceHistory can still use it after the
            // detail is gone.
            _vesselId = _selectedVesselManagementDetail.VesselId;
         }

         // Both collections are always created, even when the detail is null, so the view binds to
         // empty lists rather than null.
         ExtractServices();
         ExtractResponsibilities();
      }

      /// <summary>
      /// Extracts the services.
      /// Populates VesselServices.
      /// </summary>
      private void ExtractServices()
      {
         // Cleaning up first and then initialising gives a new collection each time; without it a
         // repeat call would add the services twice.
         CleanupVesselServices();
         InitialiseVesselServices();

         if (_vesselServices != null && _selectedVesselManagementDetail != null && _selectedVesselManagementDetail.Entity != null && _selectedVesselManagementDetail.Entity.Services != null && _selectedVesselManagementDetail.Entity.Services.Any())
         {
            // The services are added as one range, so the view receives one batch instead of an
            // event for each item.
            VesselServices.AddRange(_selectedVesselManagementDetail.Entity.Services.Select(x => new VesselOfficeServiceDetailViewModel(x, NavigationContext)).ToList());
         }
      }

      /// <summary>
      /// Extracts the responsibilities.
      /// Populates vessel responsibilities.
      /// </summary>
      private void ExtractResponsibilities()
      {
         CleanupVesselResponsibilities();
         InitialiseVesselResponsibilities();
         if (_vesselResponsibilities != null && _selectedVesselManagementDetail != null && _selectedVesselManagementDetail.Entity != null && _selectedVesselManagementDetail.Entity.Responsibilities != null && _selectedVesselManagementDetail.Entity.Responsibilities.Any())
         {
            _vesselResponsibilities.AddRange(_selectedVesselManagementDetail.Entity.Responsibilities.Select(x => new VesselResponsibilityServiceDetailViewModel(x, NavigationContext)).ToList());
         }
      }

      /// <summary>
      /// Initialises the vessel Responsibilities.
      /// </summary>
      private void InitialiseVesselResponsibilities()
      {
         if(_vesselResponsibilities == null)
         {
            VesselResponsibilities = new SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel>(NavigationContext);
         }
      }

      /// <summary>
      /// Initialises the vessel Services.
      /// </summary>
      private void InitialiseVesselServices()
      {
         if(_vesselServices == null)
         {
            VesselServices = new SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel>(NavigationContext);
         }
      }
      
      #region ViewServiceHistory 
      /// <summary>
      /// Occurs when ServiceHistory is clicked.
      /// Opens the VesselServiceHistoryView.
      /// </summary>
      private void ViewServiceHistory()
      {
         VesselListParameter parameter = new VesselListParameter
         {
            VesselId = _vesselId,
            WelnerenId = _selectedVesselManagementDetail?.VesselManagementId
         };
         VMService.ModuleNavigationService.Vessel.NavigateToViewHistoricServices(NavigationContext, parameter);
      }
      #endregion

      /// <summary>
      /// Cleanup viewmodel objects 
      /// </summary>
      public override void Cleanup()
      {
         if (_selectedVesselManagementDetail != null)
         {
            // The detail passed to the constructor is cleaned up here, so this view model takes
            // ownership of it.
            _selectedVesselManagementDetail.Cleanup();
            _selectedVesselManagementDetail = null;
         }
         if(_vesselResponsibilities != null)
         {
            _vesselResponsibilities.Cleanup();
            _vesselResponsibilities = null;
         }
         if(_vesselServices != null)
         {
            _vesselServices.Cleanup();
            _vesselServices = null;
         }
         if (_viewServiceHistoryCommand != null)
         {
            _viewServiceHistoryCommand = null;
         }
         base.Cleanup();
      }

      /// <summary>
      /// Cleanup vessel responsibilities.
      /// </summary>
      private void CleanupVesselResponsibilities()
      {
         if(_vesselResponsibilities != null)
         {
            _vesselResponsibilities.Cleanup();
            _vesselResponsibilities = null;
         }
      }

      /// <summary>
      /// Cleanup Vessel services.
      /// </summary>
      private void CleanupVesselServices()
      {
         if(_vesselServices != null)
         {
            _vesselServices.Cleanup();
            _vesselServices = null;
         }
      }
   }
}

/*
 * Collects the options for copying a component and hands them to the add-or-edit component screen.
 * Refresh reads the vessel, the parent navigation id and the source component from a parameter
 * dictionary. It also adds the rule that a completion date is required when maintenance is copied,
 * and starts an async check whose result lands in CanCopy, which tells the view which options the
 * server allows. CopyCommand validates, builds a CopyComponentRequest from the flags, navigates
 * and closes this view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    public class CopyComponentViewModel : BaseNavigationViewModel
    {
        private string _systemAreaId;
        private string _parentComponentId;
        private string _componentId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Taken from ParentNavigationIdKey and passed as the first argument of the add-or-edit
        /// navigation.
        /// </summary>
        private string _parentId;

        private bool _copySpares;
        private bool _copyMaintenance;
        private bool _copyParameters;
        private SearchComponentsResponseViewModel _selectedComponent;
        /// <summary>
        /// Holds the server's answer on which details may be copied; when there is no answer, a
        /// default instance is used.
        /// </summary>
        private CopyComponentResponseViewModel _canCopy;
        private DateTime? _lastCompletedDate;
        private bool _copyWarrantyDetails;
        private bool _copyPurchasingDetails;
        private bool _canCopyOdsContainingDetails;

        public bool CopySpares
        {
            get => _copySpares;
            set => Set(() => CopySpares, ref _copySpares, value);
        }

        public bool CopyMaintenance
        {
            get => _copyMaintenance;
            set
            {
                // Unchecking maintenance clears the date, so no stale date is sent and the
                // completion-date rule passes again.
                if (Set(() => CopyMaintenance, ref _copyMaintenance, value))
                {
                    if (value == false)
                    {
                        //reset LastCompletedDate
                        LastCompletedDate = null;
                    }
                }
            }
        }

        public bool CopyParameters
        {
            get => _copyParameters;
            set => Set(() => CopyParameters, ref _copyParameters, value);
        }

        public SearchComponentsResponseViewModel SelectedComponent
        {
            get => _selectedComponent;
            set => Set(() => SelectedComponent, ref _selectedComponent, value);
        }

        public CopyComponentResponseViewModel CanCopy
        {
            get => _canCopy;
            set => Set(() => CanCopy, ref _canCopy, value);
        }

        public DateTime? LastCompletedDate
        {
            get => _lastCompletedDate;
            set => Set(() => LastCompletedDate, ref _lastCompletedDate, value);
        }

        public bool CopyWarrantyDetails
        {
            get => _copyWarrantyDetails;
            set => Set(() => CopyWarrantyDetails, ref _copyWarrantyDetails, value);
        }

        public bool CopyPurchasingDetails
        {
            get => _copyPurchasingDetails;
            set => Set(() => CopyPurchasingDetails, ref _copyPurchasingDetails, value);
        }

        public bool CanCopyOdsContainingDetails
        {
            get => _canCopyOdsContainingDetails;
            set => Set(() => CanCopyOdsContainingDetails, ref _canCopyOdsContainingDetails, value);
        }

        private RelayCommand _copyCommand;
        public RelayCommand CopyCommand
        {
            get
            {
                // Has no CanExecute; the guard is Validate inside CopyComponent.
                return _copyCommand ?? (_copyCommand = new RelayCommand(CopyComponent));
            }
        }

        public CopyComponentViewModel()
            : base("Copy Component", "Copy Component")
        {
            // Sample data so the designer has a component to show; it is never used at run time.
            if (IsInDesignMode)
            {
                SelectedComponent = new SearchComponentsResponseViewModel(new SearchComponentsResponse
                {
                    ComponentName = "Component1",
                    ComponentType = "type1",
                    Maker = "Maker1",
                    Designer = "Designer1",
                    Position = "Piston 1",
                    ComponentClassCode = "ABC"
                }, NavigationContext);
            }
        }

        protected override void Refresh(object parameter)
        {
            // If the parameter is not a dictionary, the fields keep their earlier values; a
            // missing key or a value of the wrong type gives null.
            if (parameter is Dictionary<string, object> data)
            {
                _selectedVessel = data.ContainsKey(ParameterKey.UserMenuItemParam) ?
                    data[ParameterKey.UserMenuItemParam] as UserMenuItem : null;

                _parentId = data.ContainsKey(ParameterKey.ParentNavigationIdKey) ? Convert.ToString(data[ParameterKey.ParentNavigationIdKey]) : null;

                SelectedComponent = data.ContainsKey(ParameterKey.SelectedVesselComponent) ?
                    data[ParameterKey.SelectedVesselComponent] as SearchComponentsResponseViewModel : null;

                // Without a component, the ids keep their previous values (null on the first
                // refresh), and CanCopyComponentDetails then skips the server call.
                if (SelectedComponent != null)
                {
                    _systemAreaId = SelectedComponent.SystemAreaId;
                    _parentComponentId = SelectedComponent.ParentComponentId;
                    _componentId = SelectedComponent.ComponentId;
                }
            }

            // An empty string means valid; for example, CopyMaintenance true with no date yields
            // "Completion date cannot be blank.", and that stops CopyComponent.
            AddPropertyValidation(() => LastCompletedDate, () => CopyMaintenance && LastCompletedDate == null ?
                                        "Completion date cannot be blank." : string.Empty);

            // Not awaited, so Refresh returns at once and CanCopy is filled in later.
            _ = CanCopyComponentDetails();
        }

        private void CopyComponent()
        {
            if (this.Validate())
            {
                // The request carries only the source component id and the chosen flags; the
                // parent and system area go to the navigation as separate arguments.
                var copyComponentRequest = new CopyComponentRequest()
                {
                    ComponentId = _componentId,
                    CopyMaintenance = CopyMaintenance,
                    CopySpares = CopySpares,
                    CopyParameters = CopyParameters,
                    LastCompletionDate = LastCompletedDate,
                    CopyPurchaseDetails = CopyPurchasingDetails,
                    CopyWarrentyDetails = CopyWarrantyDetails,
                    CanCopyOdsContainingDetails = CanCopyOdsContainingDetails,
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(_parentId, _systemAreaId, null,
                    _parentComponentId, _selectedVessel, copyComponentRequest, false);

                // Runs only after the navigation call; a failed validation leaves this view open.
                CloseAfterSave();
            }
        }

        private async Task CanCopyComponentDetails()
        {
            AddIsBusy();
            // The previous token is released before a new one is created for this check.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            CopyComponentResponse response = null;
            try
            {
                // Both ids are required; otherwise the response stays null and the default CanCopy
                // is used.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    response = await VMService.DataService.VesselPMSService.CanCopyComponentDetails(_componentId, _systemAreaId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                // Runs on success, cancellation and failure, so the busy count always drops.
                RemoveIsBusy();
            }

            // The response is null when the call was skipped, cancelled or returned nothing.
            if (response != null)
            {
                CanCopy = new CopyComponentResponseViewModel(response, NavigationContext);
            }
            else
            {
                //To disable all the copy options
                CanCopy = new CopyComponentResponseViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Drops the lazily created command so a later CopyCommand access would build a new one,
        /// then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_copyCommand != null)
            {
                _copyCommand = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Backs one step of the add-vessel wizard, where the user picks a management type and start dates
 * and fills office and responsibility rows for the vessel. The main constructor turns the
 * management types in the supplied VesselManagementContractDetailsResponse into ManagementTypes.
 * Choosing a type, through the SelectedManagementType setter or SetSelectedManagementType,
 * rebuilds the Service and Responsibilities grids from that response's available services and
 * responsibilities, then re-evaluates the wizard commands. CanGoNext needs only a selected type,
 * while Validate checks the estimated start date and the mandatory offices. Cleanup and
 * CleanupGrids release the grid rows and the vessel this step was given.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.AddVessel.AddSubViewModel
{
    #region Using statements

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Vessel.ViewModels.Start.Data;
    using CompanyEntityDetails = EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails;
    #endregion

    /// <summary>
    /// Wizard step whose grids depend on the chosen management type: every change of type replaces
    /// both row collections rather than editing the rows already there.
    /// </summary>
    public class AddManagementDetailsViewModel : Common.Module.Patterns.Wizard.WizardStepViewModel
    {
        #region Public properties

        /// <summary>
        /// Invoked with the new selection whenever SelectedManagementType changes through its
        /// setter; SetSelectedManagementType does not invoke it.
        /// </summary>
        public Action<VesselManagementTypeViewModel> SelectedManagementTypeChanged;
        /// <summary>
        /// List of Management Types
        /// </summary>
        private List<VesselManagementTypeViewModel> _managementTypes;
        /// <summary>
        /// The main constructor fills this once from ManagementDetails and leaves an empty list
        /// when there are no types; the design-time constructor never builds it.
        /// </summary>
        public List<VesselManagementTypeViewModel> ManagementTypes
        {
            get
            {
                return this._managementTypes;
            }
            set
            {
                this.Set(() => this.ManagementTypes, ref this._managementTypes, value);
            }
        }
        private VesselManagementTypeViewModel _selectedManagementType;
        /// <summary>
        /// The grids are rebuilt and listeners are notified only when Set reports a real change, so
        /// assigning the current value again does nothing.
        /// </summary>
        public VesselManagementTypeViewModel SelectedManagementType
        {
            get
            {
                return this._selectedManagementType;
            }
            set
            {
                if (this.Set(() => this.SelectedManagementType, ref this._selectedManagementType, value))
                {
                    this.OnSelectedManagementTypeChanged();
                }
            }
        }
        /// <summary>
        /// ManagementStartDate
        /// </summary>
        private DateTime? _managementStartDate;
        /// <summary>
        /// Validate does not check this date; only EstStartDate is mandatory there.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get
            {
                return this._managementStartDate;
            }

            set
            {
                // Each date change re-evaluates the wizard commands through RaiseCommandChanges.
                if (this.Set(() => this.ManagementStartDate, ref this._managementStartDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Validate rejects the step with an error alert while this is null.
        /// </summary>
        private DateTime? _estStartDate;
        /// <summary>
        /// EstStartDate
        /// </summary>
        public DateTime? EstStartDate
        {
            get
            {
                return this._estStartDate;
            }

            set
            {
                if (this.Set(() => this.EstStartDate, ref this._estStartDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _vesselProcurementStartDate;
        /// <summary>
        /// As with the other dates, every real change re-evaluates the wizard commands, but nothing
        /// else in this class reads this value.
        /// </summary>
        public DateTime? VesselProcurementStartDate
        {
            get
            {
                return this._vesselProcurementStartDate;
            }

            set
            {
                if (this.Set(() => this.VesselProcurementStartDate, ref this._vesselProcurementStartDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// The vessel being added
        /// </summary>
        private VesselViewModel _vesselEntity;
        /// <summary>
        /// This step takes over the vessel it is given: ClearStepIsDirty clears its dirty flag, and
        /// Cleanup calls its Cleanup and then drops the reference.
        /// </summary>
        public VesselViewModel VesselEntity
        {
            get
            {
                return this._vesselEntity;
             }
            set
            {
                this.Set(() => this.VesselEntity, ref this._vesselEntity, value);
            }
        }

        private VesselManagementContractDetailsResponse _managementDetails;
        /// <summary>
        /// Supplies the management types for SetManagementTypes and the available services and
        /// responsibilities for SetGrids; SetGrids does nothing while this is null.
        /// </summary>
        public VesselManagementContractDetailsResponse ManagementDetails
        {
            get
            {
                return this._managementDetails;
            }
            set
            {
                this.Set(() => this.ManagementDetails, ref this._managementDetails, value);
            }
        }

        /// <summary>
        /// The grid source which holds available services
        /// </summary>
        private SpecialisedObservableCollection<ManagementMappedServiceWrapper> _service;
        /// <summary>
        /// SetGrids replaces this with a new collection for each management type, with one row per
        /// available service.
        /// </summary>
        public SpecialisedObservableCollection<ManagementMappedServiceWrapper> Service
        {
            get
            {
                return _service;
            }

            set
            {
                this.Set(() => this.Service, ref this._service, value);
            }
        }

        /// <summary>
        /// Selected Service
        /// </summary>
        private ManagementMappedServiceWrapper selectedService;
        /// <summary>
        /// After each rebuild this points at the first service row.
        /// </summary>
        public ManagementMappedServiceWrapper SelectedService
        {
            get
            {
                return this.selectedService;
            }

            set
            {
                base.Set(() => this.SelectedService, ref this.selectedService, value);
            }
        }

        /// <summary>
        /// The grid source which holds available responsibilities
        /// </summary>
        private SpecialisedObservableCollection<ManagementMappedResponsibilityWrapper> _responsibilities;
        /// <summary>
        /// SetGrids replaces this with a new collection, with one row per available responsibility;
        /// each row checks for duplicate users through CheckResponsibility.
        /// </summary>
        public SpecialisedObservableCollection<ManagementMappedResponsibilityWrapper> Responsibilities
        {
            get
            {
                return this._responsibilities;
            }

            set
            {
                this.Set(() => this.Responsibilities, ref this._responsibilities, value);
            }
        }

        /// <summary>
        /// The Selected Responsibilities.
        /// </summary>
        private ManagementMappedResponsibilityWrapper _selectedResponsibility;
        public ManagementMappedResponsibilityWrapper SelectedResponsibility
        {
            get
            {
                return this._selectedResponsibility;
            }

            set
            {
                Set(() => this.SelectedResponsibility, ref this._selectedResponsibility, value);
            }
        }

        #endregion

        #region assembly

        /// <summary>
        /// The vessel goes straight into its field, so no change notification fires while the
        /// object is built. ManagementDetails must be assigned before SetManagementTypes, which
        /// reads the field. The grids stay empty until a management type is chosen.
        /// </summary>
        public AddManagementDetailsViewModel(INavigationContext context, VesselViewModel vesselEntity, Action raiseCommandChangesAction, VesselManagementContractDetailsResponse managementDetails) :
            base(context, null, raiseCommandChangesAction, null)
        {
            this._vesselEntity = vesselEntity;
            this.ManagementDetails = managementDetails;
            SetManagementTypes();
        }

        /// <summary>
        /// Sample data for the designer, filled only when IsInDesignMode is true; at run time this
        /// constructor leaves every property unset.
        /// </summary>
        public AddManagementDetailsViewModel() :
            base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                this.ManagementDetails = new VesselManagementContractDetailsResponse();
                // Setting sample management Types.
                this.ManagementDetails.ManagementTypes = new List<VesselManagementOfficeTypeEntityDetails>();

                this.ManagementDetails.ManagementTypes.Add(new VesselManagementOfficeTypeEntityDetails
                {
                    VmoDesc = "Full Management"
                });

                // The available set of services
                this.ManagementDetails.AvailableServices = new List<VesselOfficeTypeEntityDetails>();
                // The available set of Responsibilities
                this.ManagementDetails.AvailableResponsibilities = new List<VesselResponsibilityTypeEntityDetails>();

                // Going through the setter also runs RaiseCommandChanges, just as a user edit
                // would.
                this.ManagementStartDate = DateTime.Now;
                this.Responsibilities = new SpecialisedObservableCollection<ManagementMappedResponsibilityWrapper>();
                VesselResponsibilityServiceEntityDetails initialResp1 = new VesselResponsibilityServiceEntityDetails();
                initialResp1.UserDetail = new UserDetailEntityDetails
                {
                    UsrDisplayName = "Sample User - Sample Shipping"
                };
                initialResp1.VesselResponsibilityType = new VesselResponsibilityTypeEntityDetails
                {
                    VrtDesc = "Secondary Purchasing Contact"
                };
                // Rows here use a fresh design context rather than this view model's
                // NavigationContext.
                this.Responsibilities.Add(new ManagementMappedResponsibilityWrapper(initialResp1, NavigationContext.DesignContext()));
                this.SelectedResponsibility = this.Responsibilities.FirstOrDefault();

                this.Service = new SpecialisedObservableCollection<ManagementMappedServiceWrapper>();
                VesselOfficeServiceEntityDetails initialservice1 = new VesselOfficeServiceEntityDetails();
                initialservice1.Company = new CompanyEntityDetails()
                {
                    CmpName = "Operations Office"
                };
                initialservice1.VesselOfficeType = new VesselOfficeTypeEntityDetails()
                {
                    VotDesc = "Purchasing Office"
                };
                this.Service.Add(new ManagementMappedServiceWrapper(initialservice1, NavigationContext.DesignContext()));
                this.SelectedService = this.Service.FirstOrDefault();
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Clears the dirty flag of every service and responsibility row and of the vessel before
        /// the base class clears its own state. ToList iterates over a snapshot of each collection.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (this.Service != null && this.Service.Any())
            {
                this.Service.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (this.Responsibilities != null && this.Responsibilities.Any())
            {
                this.Responsibilities.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (this.VesselEntity != null)
            {
                this.VesselEntity.ClearIsDirty();
            }
            base.ClearStepIsDirty();
        }

        /// <summary>
        /// Only a chosen type is needed to move forward; dates and mandatory offices are checked
        /// later in Validate.
        /// </summary>
        public override bool CanGoNext()
        {
            return this.SelectedManagementType != null;
        }

        /// <summary>
        /// Reports every problem rather than stopping at the first. For example, with no estimated
        /// start date and two mandatory offices left empty, the user gets three error alerts and
        /// the method returns false.
        /// </summary>
        public override bool Validate()
        {
            bool hasBreak = true;
            if (!_estStartDate.HasValue)
            {
                hasBreak = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Est. Management start date is mandatory.");
            }

            // Check if the mandatory offices are set.
            if (_selectedManagementType != null)
            {
                // A mandatory row counts as missing when it has no company lookup or nothing is
                // selected in it. IsMandatory was set by UpdateIsMandatory from the type chosen
                // when the grid was built.
                var missingOffices = _service.Where(x => x.IsMandatory && (x.CompanyLookupData == null || x.CompanyLookupData.SelectedItem == null));
                if (missingOffices != null && missingOffices.Any())
                {
                    hasBreak = false;
                    missingOffices.ToList().ForEach(office =>
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"{office.Description} cannot be blank.");
                    });
                }
            }

            // The non-short-circuit & makes base.Validate run, and show its own alerts, even when
            // a check above has already failed.
            return base.Validate() & hasBreak;
        }

        /// <summary>
        /// The null check lets the step run when no one has subscribed.
        /// </summary>
        private void RaiseSelectedManagementTypeChanged()
        {
            if (this.SelectedManagementTypeChanged != null)
            {
                this.SelectedManagementTypeChanged(this._selectedManagementType);
            }
        }

        /// <summary>
        /// Maps each management-type record onto a VesselManagementTypeViewModel. A null
        /// VmoNeedElevatedAccess becomes false through GetValueOrDefault. A null or empty list of
        /// types gives an empty ManagementTypes list.
        /// </summary>
        private void SetManagementTypes()
        {
            if (this._managementDetails != null && this._managementDetails.ManagementTypes != null && this._managementDetails.ManagementTypes.Any())
            {
                this.ManagementTypes = this._managementDetails.ManagementTypes.Select(x => new VesselManagementTypeViewModel(new EvraTo.Contracts.Custom.Vessel.VesselManagementType()
                {
                    ApplicableForGeneratingCompany = x.VmoApplicableForGeneratingCompany,
                    ManagementType = x.VmoDesc,
                    ManagementTypeId = x.VmoId,
                    NeedElevatedAccess = x.VmoNeedElevatedAccess.GetValueOrDefault(),
                    Sequence = x.VmoSequence
                }, this.NavigationContext)).ToList();
            }
            else
            {
                this.ManagementTypes = new List<VesselManagementTypeViewModel>();
            }
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy mark the step busy while the grids are rebuilt. When
        /// ManagementDetails is null the method returns before either call, and the current grids
        /// are left as they are.
        /// </summary>
        private void SetGrids()
        {
            if (this._managementDetails == null)
            {
                return;
            }
            this.AddIsBusy();
            // The old collections are cleaned up before new ones are assigned, so rows built for a
            // previous management type are released.
            this.CleanupGrids();
            this.Service = new SpecialisedObservableCollection<ManagementMappedServiceWrapper>(this.NavigationContext);

            this.Responsibilities = new SpecialisedObservableCollection<ManagementMappedResponsibilityWrapper>(this.NavigationContext);

            // Each available office type becomes a new, not-deleted service row that carries the
            // office type's id and record.
            foreach (var source in this._managementDetails.AvailableServices)
            {
                VesselOfficeServiceEntityDetails service = new VesselOfficeServiceEntityDetails
                {
                    VotId = source.VotId,
                    VosDeleted = false,
                    VesselOfficeType = source
                };

                // ManagementTypeId is set in the initializer, so UpdateIsMandatory below runs with
                // the currently selected type; with no selection it gets null.
                var existing = new ManagementMappedServiceWrapper(service, this.NavigationContext, null)
                {
                    Description = source.VotDesc,
                    VotPrimary = source.VotPrimary,
                    ManagementTypeId = this._selectedManagementType != null ? this._selectedManagementType.ManagementTypeId : null
                };

                // The grid asks this view model whether a row's office combination is already in
                // use.
                existing.IsCombinationExists += CheckServiceCombinationExists;

                // Runs after ManagementTypeId is set, so the mandatory flag reflects the selected
                // type.
                existing.UpdateIsMandatory();

                this.Service.Add(existing);

                // This runs for every row, but the selection always ends on the first service row.
                this.SelectedService = this.Service.FirstOrDefault();
            }
            foreach (var source in this._managementDetails.AvailableResponsibilities)
            {

                // The responsibility type's DepId and VrtKeyContact go into the wrapper's
                // constructor alongside the new, empty responsibility entity.
                ManagementMappedResponsibilityWrapper responsibilityWrapper = new ManagementMappedResponsibilityWrapper(new VesselResponsibilityServiceEntityDetails
                {
                    VrtId = source.VrtId,
                    VesselResponsibilityType = source
                }, this.NavigationContext, null, source.DepId, source.VrtKeyContact)
                {
                    Description = source.VrtDesc
                };

                // Each responsibility row asks this view model whether its chosen person already
                // holds another role.
                responsibilityWrapper.IsResponsibilityAssigned += CheckResponsibility;

                this.Responsibilities.Add(responsibilityWrapper);
                // As with services, the selection ends on the first responsibility row.
                this.SelectedResponsibility = this.Responsibilities.FirstOrDefault();
            }

            this.RemoveIsBusy();
        }

        private bool CheckServiceCombinationExists(ManagementMappedServiceWrapper wrapper)
        {
            return false;
        }
        /// <summary>
        /// Returns true when another row, not equal to the one asked about, has the same user
        /// selected. For example, if rows A and B both hold user id 7, a check for A finds B and
        /// returns true. Rows with any missing link in the lookup, selected item or entity chain
        /// never match. When there is no Responsibilities collection the answer is true.
        /// </summary>
        private bool CheckResponsibility(ManagementMappedResponsibilityWrapper wrapper)
        {
            if (this.Responsibilities != null)
            {
                return this.Responsibilities.Where(x => !x.Equals(wrapper) && x.Entity != null && x.UserLookupData != null && x.UserLookupData.SelectedItem != null && x.UserLookupData.SelectedItem.Entity != null
                                                    && wrapper != null && wrapper.UserLookupData != null && wrapper.UserLookupData.SelectedItem != null && wrapper.UserLookupData.SelectedItem.Entity != null &&
                             x.UserLookupData.SelectedItem.Entity.UserId == wrapper.UserLookupData.SelectedItem.Entity.UserId).Any();
            }
            return true;
        }
        #endregion

        #region private

        /// <summary>
        /// The grids are rebuilt before listeners are told, so a SelectedManagementTypeChanged
        /// handler already sees the new Service and Responsibilities for the chosen type.
        /// </summary>
        private void OnSelectedManagementTypeChanged()
        {
            this.SetGrids();
            this.RaiseCommandChanges();
            this.RaiseSelectedManagementTypeChanged();
        }

        /// <summary>
        /// Resolves the argument by ManagementTypeId to the matching instance in ManagementTypes,
        /// so the selection is the list's own object. A null argument or an unknown id clears the
        /// selection, and the grids are then rebuilt with a null ManagementTypeId. Unlike the
        /// setter, PropertyChanged is raised even when nothing changed.
        /// </summary>
        public void SetSelectedManagementType(VesselManagementTypeViewModel type)
        {
            if (type != null && _managementTypes != null && this._managementTypes.Any(t => t.ManagementTypeId == type.ManagementTypeId))
            {
                this._selectedManagementType = _managementTypes.FirstOrDefault(t => t.ManagementTypeId == type.ManagementTypeId);
            }
            else
            {
                this._selectedManagementType = null;
            }

            this.RaisePropertyChanged(() => this.SelectedManagementType);
            this.SetGrids();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// ManagementDetails is cleared before SelectedManagementType, so the setter's call to
        /// SetGrids returns early and builds no new grids. The setter still re-evaluates the
        /// commands and passes null to SelectedManagementTypeChanged listeners.
        /// </summary>
        public override void Cleanup()
        {
            this.CleanupGrids();
            if (this.ManagementDetails != null)
            {
                this.ManagementDetails = null;
            }
            if (this.SelectedManagementType != null)
            {
                this.SelectedManagementType = null;
            }
            if (this.VesselEntity != null)
            {
                this.VesselEntity.Cleanup();
                this.VesselEntity = null;
            }            

            base.Cleanup();
        }

        /// <summary>
        /// Writes the fields directly, so no change notification fires here; SetGrids then assigns
        /// the new collections through the setters, which do notify. The selected responsibility is
        /// cleaned up in its own step, while the selected service reference is left as it is.
        /// </summary>
        private void CleanupGrids()
        {
            if (this._service != null)
            {
                this._service.Cleanup();
                this._service = null;
            }
            if (this._selectedResponsibility != null)
            {
                this._selectedResponsibility.Cleanup();
                this._selectedResponsibility = null;
            }
            if (this._responsibilities != null)
            {
                this._responsibilities.Cleanup();
                this._responsibilities = null;
            }
        }

        #endregion
    }
}

/*
 * Runs the second step of the lube oil grade mapping wizard, working on the setup data object it
 * shares with the wizard and the other step. On construction it copies the vessel header,
 * component hierarchy and component details out of that shared data for binding, so they are the
 * same instances the wizard loaded. Moving on is allowed only once at least one grade has been
 * mapped. GoNext turns each mapped consumable into an entry on the shared save request, and a
 * command opens the add-or-edit component view for the shared component id.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.PMSSpares;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil
{
    public class LubeOilMapConsumablesWizardStepViewModel : WizardStepViewModel<LubeOilSetupSharedData>
    {
        #region Private Members
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentMainViewModel _componentDetails;
        #endregion

        #region Commands
        private RelayCommand _navigateComponentDetailCommand;
        #endregion

        #region Public Members
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentMainViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            // Created lazily on first read and cached; Cleanup drops the cached instance, so a
            // later read would build a new one.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetails)); }
        }
        #endregion

        /// <summary>
        /// The constructor reads the shared data right away, so the wizard must fill it before
        /// building this step.
        /// </summary>
        public LubeOilMapConsumablesWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, LubeOilSetupSharedData sharedData) : base(navigationContext, "Map Consumables", raiseCommandChanges, sharedData, 2)
        {
            InitializeSelectGrades();
        }

        #region Validation
        /// <summary>
        /// Gate for moving past this step: false when the shared data or its mapped grade
        /// collection is null, and false for an empty collection, so a user who has mapped no grade
        /// cannot continue.
        /// </summary>
        public override bool CanGoNext()
        {
            return SharedData is not null && SharedData.MappedGradesScrollCollection is not null && SharedData.MappedGradesScrollCollection.Any();
        }
        public override void GoNext()
        {
            // Make sure the save request has a list to append to; an existing list is kept, and
            // new entries go after whatever it already holds.
            if (SharedData.SaveLubeOilMapGradesRequest.VesInventoryExtraInfoList == null)
            {
                SharedData.SaveLubeOilMapGradesRequest.VesInventoryExtraInfoList = new List<SaveVesInventoryExtraInfoRequest>();
            }

            if (SharedData is not null)
            {
                SharedData.MappedGradesScrollCollection.ForEach(x =>
                {
                    if (x.MappedConsumablesCollection is not null && x.MappedConsumablesCollection.Any())
                    {
                        // Consumables with a null, empty or whitespace VivId are skipped. For
                        // example, a grade whose consumables have VivId values "A", " " and "B"
                        // adds two entries, for "A" and "B", each carrying that consumable's
                        // GrdId.
                        foreach (var consumable in x.MappedConsumablesCollection.Where(y => !string.IsNullOrWhiteSpace(y.VivId)))
                        {
                            // Each entry is tagged with the key of the Consumable part type and
                            // with the vessel id from the header, which is null when no header was
                            // loaded.
                            SharedData.SaveLubeOilMapGradesRequest.VesInventoryExtraInfoList.Add(new SaveVesInventoryExtraInfoRequest()
                            {
                                VivId = consumable.VivId,
                                VesId = _vesselHeaderDetail == null ? null : _vesselHeaderDetail.VesselId,
                                GrdId = consumable.GrdId,
                                MlaIdType = EnumsHelper.GetKeyValue(PartTypeLookup.Consumable)
                            });

                        }
                    }
                });
            }
        }
        #endregion

        #region Methods
        private void InitializeSelectGrades()
        {
            InitialiseDetails();
        }

        private void InitialiseDetails()
        {
            if (SharedData is not null)
            {
                VesselHeaderDetail = SharedData.VesselHeaderDetail;
                ComponentHierarchy = SharedData.ComponentHierarcy;
                ComponentDetails = SharedData.ComponentDetails;
            }
        }

        private void NavigateComponentDetails()
        {
            // Opens the component editor for the shared PtrId with a menu item naming the current
            // vessel; its identifier and display text are null when the header or its vessel
            // detail is missing.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, SharedData.PtrId, null, new UserMenuItem() { Identifier = VesselHeaderDetail != null ? VesselHeaderDetail.VesselId : null, DisplayText = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null });
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // The header and component details are the instances held in the shared data, so
            // cleaning them here also affects the objects the wizard holds.
            if (_vesselHeaderDetail is not null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy is not null)
            {
                _componentHierarchy = null;
            }
            if (_componentDetails is not null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }


}

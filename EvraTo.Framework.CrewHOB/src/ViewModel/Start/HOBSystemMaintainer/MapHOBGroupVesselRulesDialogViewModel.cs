/*
 * Lets the user pick master report rules and apply them either to one vessel or to a list of
 * vessels under a HOB group id. Refresh receives a HOBGroupNavigationParameter, and
 * ExtractParameters reads from it the mode flag, the target vessel or vessels, the master rules
 * and a save callback, then builds a selectable rules collection. In single-vessel mode, rules the
 * vessel already has are dropped from that collection. Save pushes every selected rule to every
 * target vessel through UpdateVesselReportRuleDetails, invokes the callback and closes; each
 * selection change re-evaluates whether Save is enabled. Cleanup unhooks the selection handler and
 * drops every held reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.CrewHOB;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel.Helper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class MapHOBGroupVesselRulesDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Callback taken from the parameter; Save passes it the vessel list with true in
        /// multi-vessel mode, or the single vessel with false otherwise.
        /// </summary>
        private Action<object, bool> _onSaveActionPerformed;
        /// <summary>
        /// Parameter from the last accepted Refresh; CanSave requires it to be non-null, and Save
        /// reads HobGroupId from it.
        /// </summary>
        private HOBGroupNavigationParameter _refershParameter;
        private int _vesselCount;
        private List<CrewVesselDetailViewModel> _vesselDetailsList;
        private CrewVesselDetailViewModel _selectedVessel;
        /// <summary>
        /// Decides whether Save and the callback use _vesselDetailsList or _selectedVessel.
        /// </summary>
        private bool _isForMultipleVessel;

        private SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel> _vesselRulesList;
        private RelayCommand _saveCommand;
        #endregion Variables

        #region Constructors
        public MapHOBGroupVesselRulesDialogViewModel() : base("Vessel Rules", "Vessel Rules", null)
        {
        }

        #endregion Constructors

        #region Properties
        public int VesselCount
        {
            get
            {
                return _vesselCount;
            }
            set
            {
                Set(() => this.VesselCount, ref _vesselCount, value);
            }
        }

        public SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel> VesselRulesList
        {
            get
            {
                return _vesselRulesList;
            }
            set
            {
                Set(() => this.VesselRulesList, ref _vesselRulesList, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; its enabled state is re-queried whenever RaiseCommandChanges
                // calls RaiseCanExecuteChanged.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion Properties

        #region Methods

        #region CommandMethods
        private bool CanSave()
        {
            // Save is enabled only when the rules list is non-empty, at least one rule is selected
            // and a navigation parameter has arrived.
            return VesselRulesList != null && VesselRulesList.Any()
                && VesselRulesList.SelectedItems != null && VesselRulesList.SelectedItems.Any()
                && _refershParameter != null;

        }

        /// <summary>
        /// Save action
        /// </summary>
        private void Save()
        {
            // If this guard fails, nothing is updated, the callback is not invoked and the dialog
            // stays open.
            if (CanSave())
            {
                // Every selected rule is applied to every vessel, so 3 vessels and 2 selected
                // rules give 6 update calls, all with the same group id.
                if (_isForMultipleVessel && _vesselDetailsList != null && _vesselDetailsList.Any())
                {
                    foreach (CrewVesselDetailViewModel vViewModel in _vesselDetailsList)
                    {
                        foreach (HobReportMasterRuleDetailsViewModel eachItem in VesselRulesList.SelectedItems)
                        {
                            vViewModel.UpdateVesselReportRuleDetails(eachItem, _refershParameter.HobGroupId, true, NavigationContext);
                        }
                    }
                }
                else if (_selectedVessel != null)
                {
                    foreach (HobReportMasterRuleDetailsViewModel eachItem in VesselRulesList.SelectedItems)
                    {
                        _selectedVessel.UpdateVesselReportRuleDetails(eachItem, _refershParameter.HobGroupId, true, NavigationContext);
                    }
                }

                // In single-vessel mode the callback still runs when no vessel was resolved, and
                // it then receives null.
                if (_onSaveActionPerformed != null)
                {
                    if (_isForMultipleVessel)
                    {
                        _onSaveActionPerformed.Invoke(_vesselDetailsList, true);
                    }
                    else
                    {
                        _onSaveActionPerformed.Invoke(_selectedVessel, false);
                    }
                }

                Close();
            }
        }
        #endregion CommandMethods

        /// <summary>
        /// Extract parameters
        /// </summary>
        void ExtractParameters()
        {
            // The mode flag and callback are copied first because every branch below depends on
            // the flag.
            _isForMultipleVessel = _refershParameter.IsForMultipleVessel;
            _onSaveActionPerformed = _refershParameter.OnSavePerformed;

            if (_isForMultipleVessel)
            {
                // The shared object is kept only if it is a non-empty
                // List<CrewVesselDetailViewModel>; anything else becomes an empty list, so later
                // code never sees null here.
                _vesselDetailsList = (_refershParameter.SharedObjectSelectedVessels != null
                    && _refershParameter.SharedObjectSelectedVessels is List<CrewVesselDetailViewModel>
                    && (_refershParameter.SharedObjectSelectedVessels as List<CrewVesselDetailViewModel>).Any()) ? _refershParameter.SharedObjectSelectedVessels as List<CrewVesselDetailViewModel> : new List<CrewVesselDetailViewModel>();
            }
            else
            {
                // Anything other than a CrewVesselDetailViewModel leaves the selected vessel null,
                // and Save then skips the updates.
                _selectedVessel = _refershParameter.SharedObjectSelectedVessels != null && _refershParameter.SharedObjectSelectedVessels is CrewVesselDetailViewModel ? _refershParameter.SharedObjectSelectedVessels as CrewVesselDetailViewModel : null;
            }
            // A list of 4 vessels gives 4, while single-vessel mode always gives 1, even when no
            // vessel was resolved.
            VesselCount = _isForMultipleVessel ? (_vesselDetailsList == null ? 0 : _vesselDetailsList.Count) : 1;

            // The master rules follow the same rule: anything other than a non-empty
            // List<HobReportMasterRuleDetails> becomes an empty list.
            var source = (_refershParameter.SharedObjectMasterRulesRules != null
                && _refershParameter.SharedObjectMasterRulesRules is List<HobReportMasterRuleDetails>
                && (_refershParameter.SharedObjectMasterRulesRules as List<HobReportMasterRuleDetails>).Any()) ? _refershParameter.SharedObjectMasterRulesRules as List<HobReportMasterRuleDetails> : new List<HobReportMasterRuleDetails>();

            // Each Refresh replaces the collection with fresh wrappers, so earlier selections are
            // lost.
            VesselRulesList = new SpecialisedObservableCollection<HobReportMasterRuleDetailsViewModel>(this.NavigationContext,
                source.Select(x => new HobReportMasterRuleDetailsViewModel(x, this.NavigationContext)));
            // Ties selection changes to the Save command's enabled state.
            VesselRulesList.OnSelectedItemsChanged += OnMasterRulesSelectedItemsChanges;

            // Filtering happens only for a single resolved vessel; in multi-vessel mode every
            // master rule stays offered.
            if (!_isForMultipleVessel && _selectedVessel != null
                && _selectedVessel.VesselReportRules != null
                && _selectedVessel.VesselReportRules.Any()
                && VesselRulesList != null
                && VesselRulesList.Any())
            {
                // Rules are matched by the vessel rule's ReportRuleMasterId against the master
                // rule's HMRId; if the vessel has ids 5 and 7 and the list holds 5, 6 and 7, only
                // 6 remains.
                var rulesToBeRemoved = VesselRulesList
                    .Where(x => _selectedVessel.VesselReportRules.Select(y => y.ReportRuleMasterId).Contains(x.HMRId)).ToList();

                if (rulesToBeRemoved != null && rulesToBeRemoved.Any())
                {
                    VesselRulesList.RemoveRange(rulesToBeRemoved);
                }
            }
        }

        private void OnMasterRulesSelectedItemsChanges()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Other parameter types leave the current state untouched, but base.Refresh still
            // runs.
            if (parameter != null && parameter is HOBGroupNavigationParameter)
            {
                _refershParameter = parameter as HOBGroupNavigationParameter;
                ExtractParameters();
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command if needed, so this call also instantiates
            // it.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (VesselRulesList != null)
            {
                // Unhooked before the collection is cleaned up and released, so it no longer calls
                // back into this view model.
                VesselRulesList.OnSelectedItemsChanged -= OnMasterRulesSelectedItemsChanges;
                VesselRulesList.Cleanup();
                VesselRulesList = null;
            }

            _vesselDetailsList = null;
            _selectedVessel = null;
            // A later SaveCommand access builds a new command.
            _saveCommand = null;
            _refershParameter = null;
            _onSaveActionPerformed = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}

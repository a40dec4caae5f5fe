/*
 * Manages the responsibilities tab of a vessel management record, which holds a picklist of
 * responsibility types and an editable list of responsibility-to-user mappings. The constructor
 * fills the picklist from the contract setup and the mappings from the management entity, and
 * drops key-contact types that are already mapped from the picklist. Adding turns the selected
 * types into new mappings. Removing puts key-contact types back from a stored copy that is never
 * pruned. Each add, and each property change on a mapping, is passed to the parent through the
 * supplied callback. Validate rejects active mappings that have no user, or a user that another
 * active mapping also has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementResponsibilitiesViewModel : TabItemViewModel<VesselManagementAddEditViewModel>
    {

        /// <summary>
        /// The management record whose VesselResponsibilityServices seed the mappings; Cleanup
        /// calls its Cleanup, so this tab treats it as owned.
        /// </summary>
        public VesselManagementAddEditViewModel VesselManagementDetail
        {
            get { return _vesselManagementDetail; }
            set { Set(() => VesselManagementDetail, ref _vesselManagementDetail, value); }
        }
        /// <summary>
        /// Types the user can still pick. Key-contact types leave this list once mapped and return
        /// when their mapping is removed; other types stay and can be added again.
        /// </summary>
        public SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel> AvailableResponsibilities
        {
            get { return _availableResponsibilities; }
            set { Set(() => AvailableResponsibilities, ref _availableResponsibilities, value); }
        }
        public VesselResponsibilityServiceEditableCollectionViewModel MappedResponsibilities
        {
            get { return _mappedResponsibilities; }
            set { Set(() => MappedResponsibilities, ref _mappedResponsibilities, value); }
        }
        /// <summary>
        /// Setting a new value checks or unchecks every available type through SelectAllAction; an
        /// unchanged value does nothing because Set returns false.
        /// </summary>
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set { if (Set(() => IsSelectAll, ref _isSelectAll, value)) { SelectAllAction(); } }
        }
        public VesselResponsibilityServiceEntityViewModel SelectedMappedResponsibility
        {
            get { return _selectedMappedResponsibility; }
            // A changed selection makes the mapping collection refresh its commands against the
            // new selection.
            set { if (Set(() => SelectedMappedResponsibility, ref _selectedMappedResponsibility, value)) { if (MappedResponsibilities != null) { MappedResponsibilities.RefreshCommands(); } } }
        }

        public RelayCommand<IEnumerable<object>> AddResponsibilityCommand
        {
            // Created on first read; the other methods test the backing field before raising
            // CanExecuteChanged, so a notification never creates the command.
            get { return _addResponsibilityCommand ?? (_addResponsibilityCommand = new RelayCommand<IEnumerable<object>>(AddResponsibilities, CanAdd)); }
        }

        public ManagementResponsibilitiesViewModel(INavigationContext context, VesselManagementAddEditViewModel managementDetails, VesselManagementContractDetailsResponseViewModel vesselManagementContractSetup, Action raiseCommandChange) : base(context, "RESPONSIBILITIES", true, false)
        {
            // The parent's callback, invoked after adds and on any property change of a mapping.
            _raise = raiseCommandChange;

            MappedResponsibilities = new VesselResponsibilityServiceEditableCollectionViewModel(context);
            // Rows the mapping collection marks deleted come back through RemoveResponsibilities.
            MappedResponsibilities.OnSelectedItemsMarksDeleted = RemoveResponsibilities;

            if (vesselManagementContractSetup != null && vesselManagementContractSetup.Entity != null && vesselManagementContractSetup.Entity.AvailableResponsibilities != null &&
                vesselManagementContractSetup.Entity.AvailableResponsibilities.Any())
            {
                // The Select is deferred, so each ToList below runs it again and the stored copy
                // and the displayed list hold separate view model instances for the same types.
                var availableResponsibilities = vesselManagementContractSetup.Entity.AvailableResponsibilities.Select(x => new VesselResponsibilityTypeEntityDetailsViewModel(x, NavigationContext));
                _availableResponsibilitiesStored = new SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel>(availableResponsibilities.ToList());
                AvailableResponsibilities = new SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel>(availableResponsibilities.ToList());
                // Only the displayed items report selection changes; the stored copy is kept for
                // restoring removed key-contact types.
                AvailableResponsibilities.ToList().ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);
            }
            else
            {
                AvailableResponsibilities = new SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel>(NavigationContext);
            }
            VesselManagementDetail = managementDetails;
            // Existing mappings are loaded only when an office type is set.
            if (managementDetails.VesselManagementOfficeType != null)
            {
                if (VesselManagementDetail != null && VesselManagementDetail.Entity != null && VesselManagementDetail.Entity.VesselResponsibilityServices != null)
                {
                    foreach (var responsibility in VesselManagementDetail.Entity.VesselResponsibilityServices)
                    {
                        // Existing mappings take their name and key-contact flag from the linked
                        // type, so each must have a VesselResponsibilityType.
                        var blockedResponsibilityVM = new VesselManagmentResponsibilityServiceEntityViewModel(responsibility, NavigationContext, responsibility.VesselResponsibilityType.DepId) { ResponsibilityName = responsibility.VesselResponsibilityType.VrtDesc, IsKeyContract = responsibility.VesselResponsibilityType.VrtKeyContact };
                        blockedResponsibilityVM.PropertyChanged += RaiseOnPropertyChange;
                        // Lets a mapping ask whether its user is already taken by another active
                        // mapping.
                        blockedResponsibilityVM.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;
                        MappedResponsibilities.Add(blockedResponsibilityVM);
                        // Matching here is by description, whereas RemoveResponsibilities matches
                        // by VrtId; a key-contact type already mapped is dropped from the
                        // picklist.
                        var availableResponsibility = AvailableResponsibilities.FirstOrDefault(obj => obj.VrtDesc == responsibility.VesselResponsibilityType.VrtDesc);
                        if (availableResponsibility != null)
                        {
                            if (availableResponsibility.VrtKeyContact.HasValue && availableResponsibility.VrtKeyContact.Value) AvailableResponsibilities.Remove(availableResponsibility);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer: in design mode it fills one sample type and
        /// one sample mapping, and otherwise leaves both lists unset.
        /// </summary>
        public ManagementResponsibilitiesViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RESPONSIBILITIES", false)
        {
            if (IsInDesignMode)
            {
                var insIssuingUsers = new SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel> { new VesselResponsibilityTypeEntityDetailsViewModel { VrtDesc = "Primary Crew Contact" } };
                AvailableResponsibilities = insIssuingUsers;
                var blocked = new VesselResponsibilityServiceEditableCollectionViewModel { new VesselManagmentResponsibilityServiceEntityViewModel(NavigationContext, "GLAS00053") { ResponsibilityName = "Primary Crew Contact", UserLookupControl = new UserLookupControlViewModel(NavigationContext, new List<UserDepartmentViewModel> { new UserDepartmentViewModel(EvraTo.DataServices.Shared.Enumerations.Common.Departments.OTHR, NavigationContext) }, new UserDepartmentViewModel(EvraTo.DataServices.Shared.Enumerations.Common.Departments.OTHR, NavigationContext), null) } };
                MappedResponsibilities = blocked;
            }
        }

        private Action _raise;
        private VesselManagementAddEditViewModel _vesselManagementDetail;
        /// <summary>
        /// Full list of types from the contract setup, never pruned; RemoveResponsibilities looks
        /// removed mappings up here by VrtId.
        /// </summary>
        private SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel> _availableResponsibilitiesStored;
        private SpecialisedObservableCollection<VesselResponsibilityTypeEntityDetailsViewModel> _availableResponsibilities;
        private VesselResponsibilityServiceEditableCollectionViewModel _mappedResponsibilities;
        private bool _isSelectAll;
        private VesselResponsibilityServiceEntityViewModel _selectedMappedResponsibility;
        private RelayCommand<IEnumerable<object>> _addResponsibilityCommand;


        /// <summary>
        /// Shows at most one alert: the blank-user check runs first, and the duplicate-user check
        /// runs only when no active row is blank. base.Validate is evaluated first, so it runs
        /// whatever the mapping result.
        /// </summary>
        public override bool Validate()
        {
            var hasUsedResponsibility = true;

            if (MappedResponsibilities != null)
            {
                // Rows with VrsDeleted true are ignored, and a null flag counts as not deleted.
                // New rows from AddResponsibilities start without a user, so they fail here until
                // one is chosen.
                if (MappedResponsibilities.Any(obj => obj.VrsDeleted != true && obj.UsrId == null))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Username cannot be blank.");
                    hasUsedResponsibility = false;
                }
                else
                {
                    //Validation for same responsibility and user existing
                    foreach (VesselManagmentResponsibilityServiceEntityViewModel responsibility in MappedResponsibilities.Where(obj => obj.VrsDeleted != true))
                    {
                        // Example: active rows A and B with UsrId 7 and a deleted row C with UsrId
                        // 7. A finds B and the loop stops after one alert; C alone would not
                        // trigger it.
                        if (MappedResponsibilities.Any(obj => !Equals(obj, responsibility) && obj.VrsDeleted != true && obj.UsrId == responsibility.UsrId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Responsibility has already assigned to this user.");
                            hasUsedResponsibility = false;
                            break;
                        }
                    }
                }
            }
            return base.Validate() && hasUsedResponsibility;
        }

        /// <summary>
        /// Pushes the select-all state to every available type. The IsSelectAll assignment inside
        /// sets a value that is already true, so Set returns false and SelectAllAction is not
        /// re-entered.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResponsibilityCommand != null) { AddResponsibilityCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Handler wired to each available type's RaiseSelectionChange. It writes the backing field
        /// instead of the property, so the recomputed value does not run SelectAllAction and reset
        /// every item. An empty list makes All return true, so the checkbox shows selected.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = AvailableResponsibilities.All(obj => obj.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResponsibilityCommand != null) { AddResponsibilityCommand.RaiseCanExecuteChanged(); }
        }
        private void RaiseOnPropertyChange(object sender = null, System.ComponentModel.PropertyChangedEventArgs eventArgs = null)
        {
            if (_raise != null)
            {
                _raise();
            }
        }

        /// <summary>
        /// The command parameter is ignored; enablement comes only from the IsSelected flags.
        /// </summary>
        private bool CanAdd(IEnumerable<object> selectedItems)
        {
            return AvailableResponsibilities != null && AvailableResponsibilities.Any(obj => obj.IsSelected);
        }

        private void AddResponsibilities(IEnumerable<object> selectedItems)
        {
            if (AvailableResponsibilities != null && AvailableResponsibilities.Any())
            {
                // Selected items are copied first because key-contact types are removed from
                // AvailableResponsibilities inside the loop. The copy also keeps the selection
                // reset below from shrinking the batch.
                var selectedAvailableResponsibilities = AvailableResponsibilities.Where(obj => obj.IsSelected).ToList();
                foreach (VesselResponsibilityTypeEntityDetailsViewModel responsibility in selectedAvailableResponsibilities)
                {
                    // The new mapping copies the type's VrtId, deleted flag, description and
                    // key-contact flag but no user.
                    var blockedResponsibilityVM = new VesselManagmentResponsibilityServiceEntityViewModel(NavigationContext, responsibility.DepId)
                    {
                        VrtId = responsibility.VrtId,
                        VrsDeleted = responsibility.VrtDeleted,
                        ResponsibilityName = responsibility.VrtDesc,
                        IsKeyContract = responsibility.VrtKeyContact
                    };
                    blockedResponsibilityVM.PropertyChanged += RaiseOnPropertyChange;
                    blockedResponsibilityVM.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;
                    MappedResponsibilities.Add(blockedResponsibilityVM);
                    if (responsibility.VrtKeyContact.HasValue && responsibility.VrtKeyContact.Value == true)
                    {
                        AvailableResponsibilities.Remove(responsibility);
                    }
                    // Clears every selection after each added type; the batch is unaffected
                    // because it was already copied.
                    AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
                }
            }
            if (_addResponsibilityCommand != null) { AddResponsibilityCommand.RaiseCanExecuteChanged(); }
            // Tells the parent once, after the whole batch.
            RaiseOnPropertyChange();
        }
        /// <summary>
        /// Returns true when another active mapping has the same UsrId as the given one; deleted
        /// rows and the row itself are skipped.
        /// </summary>
        private bool IsResponsibilityDuplicate(VesselResponsibilityServiceDetailsViewModel responsibilityEntity)
        {
            return MappedResponsibilities.Any(obj => obj.VrsDeleted != true && !Equals(obj, responsibilityEntity) && (obj.UsrId == responsibilityEntity.UsrId));
        }

        /// <summary>
        /// For each removed mapping, the matching type is looked up in the stored list by VrtId,
        /// which must be unique there or SingleOrDefault throws. Only key-contact types are
        /// restored, since other types never left AvailableResponsibilities.
        /// </summary>
        private void RemoveResponsibilities(IEnumerable<VesselManagmentResponsibilityServiceEntityViewModel> selectedItems)
        {
            foreach (var item in selectedItems)
            {
                VesselResponsibilityTypeEntityDetailsViewModel availableResponsibilities = _availableResponsibilitiesStored == null ? null : _availableResponsibilitiesStored.SingleOrDefault(obj => obj.VrtId == item.VrtId);
                if (availableResponsibilities != null && availableResponsibilities.VrtKeyContact.HasValue && availableResponsibilities.VrtKeyContact.Value == true)
                {
                    // The restored item is the stored instance, not the one shown originally. The
                    // handler is then assigned to every item, so each item reports selection
                    // changes, including the newly added one.
                    AvailableResponsibilities.Add(availableResponsibilities);
                    AvailableResponsibilities.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                }
            }
            if (_addResponsibilityCommand != null) { AddResponsibilityCommand.RaiseCanExecuteChanged(); }
            // Selection is cleared after restoring, so no type is left selected.
            AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
        }

        /// <summary>
        /// Releases the management record, both lists and their items, then drops the parent
        /// callback and the command, so later mapping changes no longer reach the parent;
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementDetail != null)
            {
                VesselManagementDetail.Cleanup();
                VesselManagementDetail = null;
            }

            if (AvailableResponsibilities != null)
            {
                AvailableResponsibilities.CleanupItems();
                AvailableResponsibilities.Clear();
                AvailableResponsibilities.Cleanup();
                AvailableResponsibilities = null;
            }

            if (MappedResponsibilities != null)
            {
                MappedResponsibilities.CleanupItems();
                MappedResponsibilities.Clear();
                MappedResponsibilities.Cleanup();
                MappedResponsibilities = null;
            }

            if (_raise != null)
            {
                _raise = null;
            }

            if (_addResponsibilityCommand != null)
            {
                _addResponsibilityCommand = null;
            }

            if (_availableResponsibilitiesStored != null)
            {
                _availableResponsibilitiesStored.Cleanup();
                _availableResponsibilitiesStored = null;
            }

            base.Cleanup();
        }
    }
}

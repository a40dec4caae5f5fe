/*
 * Drives the add/edit fuel tank screen. Refresh reads an EumrvNavParameter, builds an editable
 * tank collection for the vessel and listens for the collection's SelectedItemChanged event. When
 * that event fires, a null Entity in the parameter selects add mode and a non-null Entity selects
 * edit mode, and each mode fills the items in its own way. Save, enabled only while the navigation
 * context is dirty, validates the included items, turns their checked option lists into integer
 * factors and equipment records, and sends them to the EU MRV service. On success it shows a
 * message, broadcasts "RefreshFuelTank" and closes the screen.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using MeauringEquipmentSource = EvraTo.DataServices.Shared.Enumerations.Common.MeauringEquipmentSource;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTank
{
    public class AddEditFuelTankNavigationViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        /// <summary>
        /// Kept after Refresh so SelectedItemChanged can later tell add from edit by looking at its
        /// Entity.
        /// </summary>
        private EumrvNavParameter _refreshParameter;

        /// <summary>
        /// The tank being edited; it stays null in add mode, so Save then builds equipment records
        /// only from checked items and leaves their EmmId null.
        /// </summary>
        private MonitoringPlanFuelTank editTank;

        /// <summary>
        /// Chooses between the "updated" and "saved" success messages.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Starts true and is set false only in edit mode.
        /// </summary>
        private bool _isIncludeVisible = true;

        public bool IsIncludeVisible
        {
            get => _isIncludeVisible;
            set
            {
                Set(() => IsIncludeVisible, ref _isIncludeVisible, value);
            }
        }

        private MonitoringPlanFuelTankEditableCollectionViewModel _fuelTankList;

        public MonitoringPlanFuelTankEditableCollectionViewModel FuelTankList
        {
            get => _fuelTankList;
            set
            {
                Set(() => FuelTankList, ref _fuelTankList, value);
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; RaiseCommandChanges makes the UI query CanSave again.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddEditFuelTankNavigationViewModel() : base(string.Empty, string.Empty, null)
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void Refresh(object parameter)
        {
            // A null parameter, or one of another type, leaves FuelTankList unbuilt, so Save and
            // the mode setup do nothing.
            _refreshParameter = parameter as EumrvNavParameter;
            if (_refreshParameter != null)
            {
                _vesselId = _refreshParameter.VesselId;
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // RaiseCommandChanges is handed to the collection as a callback, so edits
                    // inside it can re-enable or disable Save.
                    FuelTankList = new MonitoringPlanFuelTankEditableCollectionViewModel(NavigationContext, _vesselId, _refreshParameter.Entity as MonitoringPlanFuelTank, _refreshParameter.SharedObj as System.Collections.Generic.List<string>, RaiseCommandChanges);
                    FuelTankList.SelectedItemChanged += SelectedItemChanged;
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void SelectedItemChanged()
        {
            // The Entity passed in through the navigation parameter, not the list's current
            // selection, decides the mode.
            if (_refreshParameter.Entity == null)
            {
                Description = Title = "Add Fuel Tank";
                SetData();
                _isEditMode = false;
            }
            else
            {
                editTank = _refreshParameter.Entity as MonitoringPlanFuelTank;
                IsIncludeVisible = false;
                Description = Title = "Edit Fuel Tank";
                SetEditData();
                _isEditMode = true;
            }
        }

        private void SetEditData()
        {
            if (FuelTankList != null)
            {
                FuelTankList.SetEditData();
            }
        }

        private void SetData()
        {
            // In add mode every item prepares its own data.
            if (FuelTankList != null && FuelTankList.Any())
            {
                FuelTankList.ToList().ForEach(x => x.SetData());
            }
        }

        private bool CanSave()
        {
            // Save stays disabled until something in the navigation context has been changed.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // Nothing is saved if any included item fails Validate; items that are not included
            // are neither validated nor saved.
            if (FuelTankList != null && !FuelTankList.Any(x => x.IsIncluded && !x.Validate()))
            {
                foreach (var item in FuelTankList.Where(x => x.IsIncluded))
                {
                    if (item != null)
                    {
                        // The BitValue of each checked fuel type is combined into one integer by
                        // GetActualValueFromBinaryValues; an empty or null option list gives 0.
                        item.Entity.PossibleFuelTypeFactor = item.FuelTypeList != null && item.FuelTypeList.Any() ? (int)item.FuelTypeList.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList().GetActualValueFromBinaryValues() : 0;

                        item.Entity.MonitoringMethodFactor = item.MonitoringMethodList != null && item.MonitoringMethodList.Any() ? (int)item.MonitoringMethodList.Where(x => x.Entity.IsChecked).Select(y => y.Entity.BitValue).ToList().GetActualValueFromBinaryValues() : 0;

                        // The records cover checked equipment and, in edit mode, equipment already
                        // linked to the edited tank even if now unchecked, so that link is sent
                        // with IsDeleted true. EmmId is copied from the tank's existing link for
                        // the same EmeId and is null for new links.
                        item.Entity.MeasuringEquipment = item.MeasuringEquipmentList != null && item.MeasuringEquipmentList.Any() ? item.MeasuringEquipmentList.Where(x => (x.Entity.IsChecked || (!string.IsNullOrWhiteSpace(x.Entity.EmeId) && editTank != null && editTank.MeasuringEquipment != null && editTank.MeasuringEquipment.Any(z => x.Entity.EmeId.Equals(z.MeasuringEquipmentId))))).Select(y => new MeasuringEquipmentSource
                        {
                            EmmId = editTank != null && editTank.MeasuringEquipment!= null && editTank.MeasuringEquipment.Any(x => !string.IsNullOrWhiteSpace(x.MeasuringEquipmentId) && x.MeasuringEquipmentId.Equals(y.Entity.Entity.EmeId)) ? editTank.MeasuringEquipment.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.MeasuringEquipmentId) && x.MeasuringEquipmentId.Equals(y.Entity.Entity.EmeId)).EmmId : null,
                            IsDeleted = !y.Entity.IsChecked,
                            SourceId = EnumsHelper.GetKeyValue(MeauringEquipmentSource.MonitoringPlanFuelTank),
                            MeasuringEquipmentId = y.Entity.EmeId,
                            VesselId = _vesselId
                        }).ToList() : new System.Collections.Generic.List<MeasuringEquipmentSource>();

                        // Stores the selected uncertainty level's Identifier, or null when none is
                        // selected.
                        item.Entity.UncertaintyLevelSourceId = item.SelectedUncertaintyLevel != null ? item.SelectedUncertaintyLevel.Identifier : null;

                        // Density methods are packed into a factor the same way as fuel types and
                        // monitoring methods.
                        item.Entity.DensityMethodFactor = item.DensityMethodList != null && item.DensityMethodList.Any() ? (int)item.DensityMethodList.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList().GetActualValueFromBinaryValues() : 0;
                    }
                }

                SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            // Any earlier save still running is cancelled before a new token is made.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                // Only included items' entities are sent, matching the items filled in by Save.
                result = await VMService.DataService.VesselEUMRVService.SaveMonitoringPlanFuelTank(_vesselId, FuelTankList.Where(y => y.IsIncluded).Select(x => x.Entity).ToList(), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs even on cancel or error, so the busy indicator is always released.
                RemoveIsBusy();
            }

            // A cancelled call or a failed result leaves the screen open and shows no message.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, _isEditMode ? "Fuel tank(s) updated successfully." : "Fuel tank(s) saved successfully.");
                // MonitoringPlanFuelTankTabViewModel listens for this token and reloads its list.
                Messenger.Default.Send(true, "RefreshFuelTank");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Drops the command and cleans up the tank collection before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (FuelTankList != null)
            {
                FuelTankList.OnSelectedItemsChanged -= SelectedItemChanged;
                FuelTankList.Cleanup();
                FuelTankList = null;
            }
            base.Cleanup();
        }
    }
}

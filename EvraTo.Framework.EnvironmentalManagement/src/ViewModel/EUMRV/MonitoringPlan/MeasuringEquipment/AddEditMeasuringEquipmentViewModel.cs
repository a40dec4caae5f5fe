/*
 * Backs a dialog where the user fills in one measuring-equipment record and ticks the source
 * categories it applies to. RefreshAsync reads a dictionary parameter holding the vessel id, the
 * edit and new flags and an optional existing record. It builds SelectedEquipment, loads the
 * selectable categories from the shared attribute service into its AdditionalColumns, subscribes
 * to its property changes and starts its dirty tracking. Each property change re-evaluates the Add
 * command, which only enables once the navigation context is dirty. Add validates the record,
 * writes the checked categories into it both as a combined integer and as a name list, publishes
 * it over the messenger and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.MeasuringEquipment
{
    /// <summary>
    /// AddEditMeasuringEquipment ViewModel
    /// </summary>

    public class AddEditMeasuringEquipmentViewModel : BaseNavigationViewModel
    {

        #region Private Members
        /// <summary>
        /// Read from the "VesselId" key and used only when a fresh record has to be created.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Read from the "IsNew" key (false when absent) and copied onto the record's
        /// IsExistingRecord flag when it is published.
        /// </summary>
        private bool _isNewRecord;
        private EvraTo.Framework.Common.Module.ViewModelBase.MeasuringEquipmentViewModel _selectedEquipment;
        private bool _isInEditMode;
        #endregion

        #region Properties

        public EvraTo.Framework.Common.Module.ViewModelBase.MeasuringEquipmentViewModel SelectedEquipment
        {
            get { return _selectedEquipment; }
            set { Set(() => this.SelectedEquipment, ref _selectedEquipment, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => this.IsInEditMode, ref _isInEditMode, value); }
        }


        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            // Created on first access; RaiseCommandChanges calls RaiseCanExecuteChanged on it so
            // bound buttons re-query CanAdd.
            get { return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd)); }
        }

        private RelayCommand _additionalColumnCheckUnchecked;
        /// <summary>
        /// Gets the additional column check unchecked.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            // Runs when a category checkbox is toggled, so the dropdown's selected count stays in
            // step with the ticks.
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditMeasuringEquipmentViewModel" /> class.
        /// </summary>
        public AddEditMeasuringEquipmentViewModel()
            : base("Add Measuring Equipment", "Add Measuring Equipment", null)
        {
            // Sample data for the designer only; at run time the record and categories come from
            // RefreshAsync.
            if (this.IsInDesignMode)
            {
                SelectedEquipment = new MeasuringEquipmentViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment { EquipmentName = "Sounding Tape", OtherAppliedToSource = "Sound", TechnicalDescription = "Testing" }, NavigationContext.DesignContext());
                var appliedTo = new List<TableAttribute>
                {
                    new TableAttribute{ AttributeDescription="Emission Sources"},
                    new TableAttribute{ AttributeDescription="Exhaust Gas Duct"},
                    new TableAttribute{ AttributeDescription="Fuel Line"},
                };
                SelectedEquipment.AdditionalColumns =
                        new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(appliedTo.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                        {
                            Entity = new MultiSelectDropDownViewModel(x, NavigationContext.DesignContext(), false)
                        }).ToList());
            }
        }
        #endregion Constructor
        /// <summary>
        /// Recounts the checked entries, e.g. three categories with two ticked gives a
        /// SelectedItemCount of 2; with no category list loaded nothing changes.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (SelectedEquipment.AdditionalColumns != null)
            {
                SelectedEquipment.AdditionalColumns.SelectedItemCount = SelectedEquipment.AdditionalColumns.Count(x => x.Entity.IsChecked);
            }
        }

        /// <summary>
        /// Enabled only when a navigation context exists and reports unsaved changes.
        /// </summary>
        private bool CanAdd()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        /// <summary>
        /// Adds the equipment.
        /// </summary>
        private void Add()
        {
            // If validation fails or no categories were loaded, nothing is published and the
            // dialog stays open.
            if (SelectedEquipment != null && SelectedEquipment.Entity != null && SelectedEquipment.Validate()
                       && SelectedEquipment.AdditionalColumns != null && SelectedEquipment.AdditionalColumns.Any())
            {
                // The BitValue of each checked category is folded by
                // StaticMethods.GetActualValueFromBinaryValues into a single value, stored as an
                // int.
                SelectedEquipment.AppliedToFactor = Convert.ToInt32(StaticMethods.GetActualValueFromBinaryValues(SelectedEquipment.AdditionalColumns.Where(y => y.Entity.IsChecked).Select(x => x.Entity.BitValue).ToList()));
                if (SelectedEquipment.Entity.AppliedToSource == null)
                {
                    SelectedEquipment.Entity.AppliedToSource = new System.Collections.Generic.List<string>();
                }
                // Cleared before refilling so a repeated Add replaces the category names rather
                // than appending duplicates.
                SelectedEquipment.Entity.AppliedToSource.Clear();
                SelectedEquipment.Entity.AppliedToSource.AddRange(SelectedEquipment.AdditionalColumns.Where(y => y.Entity.IsChecked).Select(x => x.Entity.AttributeName).ToList());
                SelectedEquipment.IsExistingRecord = _isNewRecord;
                // Published with the "AddEditEquipementDetails" token, so only recipients
                // registered with that same token receive the record.
                Messenger.Default.Send(SelectedEquipment, "AddEditEquipementDetails");
                CloseAfterSave();
            }
        }

        private void SelectedEquipment_PropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
            RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Missing keys fall back to a null vessel id and to false for both flags.
                var refreshParamter = parameter as Dictionary<string, object>;
                _vesselId = refreshParamter.ContainsKey("VesselId") ? Convert.ToString(refreshParamter["VesselId"]) : null;
                IsInEditMode = refreshParamter.ContainsKey("IsInEditMode") && Convert.ToBoolean(refreshParamter["IsInEditMode"]);
                _isNewRecord = refreshParamter.ContainsKey("IsNew") && Convert.ToBoolean(refreshParamter["IsNew"]);
                Title = IsInEditMode ? "Edit Measuring Equipment" : "Add Measuring Equipment";

                var equipment = refreshParamter.ContainsKey("EquipmentDetails") ? refreshParamter["EquipmentDetails"] as EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment : null;

                // A passed record is wrapped as is; without one, any SelectedEquipment left from
                // an earlier refresh is kept, otherwise a blank record for the vessel is made.
                if (equipment != null)
                {
                    SelectedEquipment = new MeasuringEquipmentViewModel(equipment, NavigationContext, false);
                }

                if (SelectedEquipment == null)
                {
                    SelectedEquipment = new MeasuringEquipmentViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment { VesId = _vesselId }, NavigationContext, false);
                }


                // Releases the previous token and creates a fresh one for this category lookup.
                this.ReleaseCurrentCancelationToken();
                var canceltoken = this.CreateCurrentCancelationToken();

                List<TableAttribute> result = null;

                this.AddIsBusy();
                try
                {
                    // Only cancellation is caught below and leaves result null; any other
                    // exception propagates out of RefreshAsync after the busy marker is removed.
                    result = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName(AttributeDefKeyName.ApplicableSourceCategory.ToString(), canceltoken);
                }
                catch (OperationCanceledException oex)
                {
                    System.Diagnostics.Debug.WriteLine(oex);
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null or empty lookup leaves whatever AdditionalColumns the record already had.
                if (result != null && result.Any())
                {
                    SelectedEquipment.AdditionalColumns =
                        new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>>(result.Select(x => new MultiSelectDropdownItemViewModel<MultiSelectDropDownViewModel>()
                        {
                            Entity = new MultiSelectDropDownViewModel(x, NavigationContext, false)
                        }).ToList());

                }
                // Runs whether or not new categories were loaded, after the list is in place.
                SelectedEquipment.SetAdditionalColumns();
                SelectedEquipment.PropertyChanged += SelectedEquipment_PropertyChanged;
                // Called last, once the record, its categories and the change handler are all set
                // up.
                SelectedEquipment.SetStartMarkDirty();
            }
        }
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// The handler is detached before the record is cleaned up and released; nulling the
        /// command fields means any later access builds new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedEquipment != null)
            {
                _selectedEquipment.PropertyChanged -= SelectedEquipment_PropertyChanged;
                _selectedEquipment.Cleanup();
                _selectedEquipment = null;
            }
            _additionalColumnCheckUnchecked = null;
            _addCommand = null;
            base.Cleanup();
        }

    }
}

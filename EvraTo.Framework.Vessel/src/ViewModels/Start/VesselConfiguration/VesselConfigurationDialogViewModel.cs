/*
 * Loads and edits the configuration of one vessel, whose id arrives in a VesselListParameter.
 * RefreshAsync starts three loads that run at the same time. The first is the vessel header,
 * followed by a version check that may enable the inspection option. The second is the
 * configuration details. The third is a vessel-specific attribute that decides whether the
 * inspection option starts checked, and a checked option turns its enabled flag off. Saving
 * validates, writes the checked state into the configuration as InspectionVersionNoInt, and calls
 * its Save. SaveExecuted then closes the dialog on success or shows an alert.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselConfiguration
{
    public class VesselConfigurationDialogViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselConfigurationDetailsViewModel _vesselConfiguration;
        private bool _showDefectCausationMandatoryFlag;
        /// <summary>
        /// Null until the attribute load sets it; every read uses GetValueOrDefault, so null counts
        /// as unchecked.
        /// </summary>
        private bool? _inspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked;
        private bool _inspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled;
        private bool _isAccessToVplatformChecked;
        private RelayCommand _saveConfigCommand;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { this.Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public VesselConfigurationDetailsViewModel VesselConfiguration
        {
            get { return _vesselConfiguration; }
            set { this.Set(() => this.VesselConfiguration, ref _vesselConfiguration, value); }
        }

        public bool ShowDefectCausationMandatoryFlag
        {
            get { return _showDefectCausationMandatoryFlag; }
            set { this.Set(() => this.ShowDefectCausationMandatoryFlag, ref _showDefectCausationMandatoryFlag, value); }
        }

        public bool? InspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked
        {
            get { return _inspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked; }
            set
            {
                // Only changes made through the setter mark the dialog dirty; the attribute load
                // writes the field directly, so loading alone does not.
                if (this.Set(() => this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked, ref _inspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked, value))
                {
                    this.AddIsDirty();
                    // Checking the option turns its enabled flag off, and the version check at
                    // CheckCurrentVesselVersion skips a checked option, so it does not turn back
                    // on there.
                    if (value.Value)
                    {
                        this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled = false;
                    }
                }
            }
        }
        public bool InspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled
        {
            get { return _inspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled; }
            set
            {
                this.Set(() => this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled, ref _inspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled, value);
            }
        }
        public bool IsAccessToVplatformChecked
        {
            get { return _isAccessToVplatformChecked; }
            set
            {
                // The value is pushed into the configuration so Save sends it; before a
                // configuration exists only this flag changes.
                if (this.Set(() => this.IsAccessToVplatformChecked, ref _isAccessToVplatformChecked, value))
                {
                    if (VesselConfiguration != null)
                    {
                        this.VesselConfiguration.HasAccessToVPlatform = value;
                    }
                }
            }
        }
        public RelayCommand SaveConfigCommand
        {
            get
            {
                return _saveConfigCommand ?? (_saveConfigCommand = new RelayCommand(SaveConfiguration));
            }
        }
        public VesselConfigurationDialogViewModel() : base("Vessel Configuration", "Vessel Configuration")
        {
            if (IsInDesignMode)
            {
            }
        }
        public async override Task RefreshAsync(object parameter)
        {
            this.ReleaseCurrentCancelationToken();
            // The new token goes to the configuration and attribute requests; the header refresh
            // does not receive it.
            var token = this.CreateCurrentCancelationToken();
            // Must run before the three tasks start, because two of them read _vesselId.
            ExtractParameters(parameter);
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetVesselConfigurationAsync(token), CheckCanFetchLatestDigitalVerificationDataFromOffice(token));
            // Read after all loads finish; without global settings the flag is false.
            ShowDefectCausationMandatoryFlag = this.VMService.ModuleService.GlobalSettings != null ? this.VMService.ModuleService.GlobalSettings.EnableDefectCausationTab : false;
        }
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                // Built once and reused on later refreshes, with only VesselId changing.
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            // Runs after the header refresh so the vessel detail and its version string are
            // available.
            CheckCurrentVesselVersion();
            this.RemoveIsBusy();
        }

        private void CheckCurrentVesselVersion()
        {
            if (VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(this.VesselHeaderDetail.VesselDetail.ShipsureVersion) && !InspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked.GetValueOrDefault())
            {
                var threshholdVersion = new Version("2.0.29.301");
                var currentVersion = new Version(this.VesselHeaderDetail.VesselDetail.ShipsureVersion);
                this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled = currentVersion >= threshholdVersion;
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the previous _vesselId in place.
            if (parameter is VesselListParameter)
            {
                var p = parameter as VesselListParameter;
                if (p != null)
                {
                    _vesselId = p.VesselId;
                }
            }
        }
        private void SaveConfiguration()
        {
            if (this.Validate())
            {
                // Started without awaiting; the outcome is reported through SaveExecuted, which is
                // subscribed when the configuration loads.
                SaveConfigurationAync();
            }
        }
        private async Task SaveConfigurationAync()
        {
            this.AddIsBusy();
            if (_vesselConfiguration != null)
            {
                // Has to run before Save so the checked state is copied into
                // InspectionVersionNoInt.
                SetSave();
                await this._vesselConfiguration.Save();
            }
            this.RemoveIsBusy();
        }
        private void SetSave()
        {
            // Checked maps to 1, while unchecked or null maps to 0.
            if (InspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked.GetValueOrDefault())
            {
                _vesselConfiguration.InspectionVersionNoInt = 1;
            }
            else
            {
                _vesselConfiguration.InspectionVersionNoInt = 0;
            }
        }
        private async Task GetVesselConfigurationAsync(CancellationToken token)
        {
            this.AddIsBusy();
            VesselConfigurationDetails response = null;
            try
            {
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A cancelled request leaves response null, so the else branch creates an empty
            // configuration.
            if (response != null)
            {
                this.VesselConfiguration = new VesselConfigurationDetailsViewModel(response, this.NavigationContext);
                if (this.VesselConfiguration != null && this.VesselConfiguration.HasAccessToVPlatform != null)
                {
                    // Written to the field so the setter does not push the value back into the
                    // configuration. The configuration's own HasAccessToVPlatform is then set to
                    // null.
                    _isAccessToVplatformChecked = this.VesselConfiguration.HasAccessToVPlatform.GetValueOrDefault();
                    this.RaisePropertyChanged(() => this.IsAccessToVplatformChecked);
                    _vesselConfiguration.HasAccessToVPlatform = null;

                    // Loading should not count as a user edit, so the dirty flags on both view
                    // models are cleared.
                    if (this.IsDirty || this.VesselConfiguration.IsDirty)
                    {
                        this.ClearIsDirty();
                        this.VesselConfiguration.ClearIsDirty();
                    }
                }
            }
            else
            {
                this.VesselConfiguration = new VesselConfigurationDetailsViewModel(this.NavigationContext);
            }
            // Subscribes on the configuration object built by this refresh, whether loaded or
            // empty.
            this._vesselConfiguration.SaveExecuted += this.SaveExecuted;
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Null arguments or a false result both count as a failed save.
            if (e != null && e.Data)
            {
                this.CloseAfterSave();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Alert, "Saving vessel configuration details failed.");
            }
        }

        private async Task CheckCanFetchLatestDigitalVerificationDataFromOffice(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            this.AddIsBusy();
            try
            {
                // Without a vessel id no request is made, the list stays null, and the option ends
                // up unchecked.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = new List<VesselSpecificAttributeType> { VesselSpecificAttributeType.DigitalVerificationAvailableAtOffice }
                    }, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // Defaults to 0. An attribute with ValueInt 1 makes the option checked; a ValueInt of
            // 0 or null, or no matching attribute, leaves it unchecked.
            int? inspectionVersionNo = 0;
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.DigitalVerificationAvailableAtOffice)))
                inspectionVersionNo = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.DigitalVerificationAvailableAtOffice)).ValueInt;


            // Set on the field to avoid the setter's dirty marking, so the change notification is
            // raised by hand.
            this._inspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked = inspectionVersionNo.GetValueOrDefault() > 0;
            this.RaisePropertyChanged(() => this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked);
            if (_inspectionFindingsAndActionsWithResponsibilityAssignmentIsChecked.Value)
            {
                this.InspectionFindingsAndActionsWithResponsibilityAssignmentIsEnabled = false;
            }
        }
        public override void Cleanup()
        {
            // Both child view models are cleaned up before their references are dropped.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_vesselConfiguration != null)
            {
                _vesselConfiguration.Cleanup();
                _vesselConfiguration = null;
            }
            _vesselId = null;
            base.Cleanup();
        }

    }
}

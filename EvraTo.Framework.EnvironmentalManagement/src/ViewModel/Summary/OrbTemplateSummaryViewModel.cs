/*
 * Shared base for summary screens of one environmental discharge record, holding the record
 * parameter, the header text and an additional-detail list that derived classes fill. Edit builds
 * an edit parameter from the record and navigates to the add/edit view named at construction.
 * Submit asks the user to confirm and then broadcasts a status-change request through the
 * MvvmLight messenger, leaving the actual submission to whatever is registered for that token. The
 * command fields are created lazily and cleared in Cleanup so later access builds them again.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class OrbTemplateSummaryViewModel : BaseViewModel
    {
        #region Field

        /// <summary>
        /// Name of the add/edit view Edit navigates to; a blank name turns Edit into a no-op.
        /// </summary>
        private string _viewName;
        private VesselDischargeDetailsResponseViewModel _parameter;

        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList;

        private string _eventHeaderText;

        private bool _isAdditionalDetailVisible;

        private RelayCommand _editCommand;
        private RelayCommand _submitCommand;
        #endregion Field

        #region Properties
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        public string EventHeaderText
        {
            get { return _eventHeaderText; }
            set { Set(() => EventHeaderText, ref _eventHeaderText, value); }
        }

        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }

        public RelayCommand SubmitCommand
        {
            get { return _submitCommand ?? (_submitCommand = new RelayCommand(Submit, CanSubmit)); }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Sets the header text only when a parameter with a discharge type is passed; derived
        /// classes that omit the parameter must set the header themselves.
        /// </summary>
        protected OrbTemplateSummaryViewModel(INavigationContext navigationContext, string viewName, VesselDischargeDetailsResponseViewModel parameter = null)
            : base(navigationContext)
        {
            _viewName = viewName;
            Parameter = parameter;
            if (parameter != null && parameter.DischargeType != null)
            {
                string dischargeTypeDesc = EnumsHelper.GetDescription(parameter.DischargeType.Value);
                EventHeaderText = string.Format("{0} Details", dischargeTypeDesc);
            }
        }
        #endregion Constructor

        #region Commands Execute
        public virtual void Edit()
        {

            // Edit only acts when a record and a target view name are both present.
            if (Parameter != null && !string.IsNullOrWhiteSpace(_viewName))
            {
                EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = Parameter.SelectedVessel,
                    VesselId = Parameter.SelectedVessel.Identifier,
                    WasteDischargeId = Parameter.DischargeId,
                    DischargedType = Parameter.DischargeType == null ? DischargeType.MARPOLTOTALRETENTIONDISCHARGE : Parameter.DischargeType.Value,
                    IsEditMode = true,
                    SharedObject = Parameter.TankTypeList,
                    ApplicableForPort = Parameter.TankTypeList != null ? Parameter.TankTypeList.ApplicableForPort : true,
                    ApplicableForSea = Parameter.TankTypeList != null ? Parameter.TankTypeList.ApplicableForSea : true,
                    QuantityCalculation = Parameter.TankTypeList == null || Parameter.TankTypeList.QuantityCalculation == null ? 0 : Parameter.TankTypeList.QuantityCalculation.Value,
                    Param1 = Parameter.Param1,
                };

                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(this.NavigationContext, parameter, _viewName);
            }

        }

        /// <summary>
        /// Editing is allowed only for an editable, non-deleted record whose status description
        /// matches NOTSUBMITTED or NOTAPPROVED.
        /// </summary>
        public virtual bool CanEdit()
        {
            bool output = true;
            return Parameter != null &&
                   Parameter.IsEditable &&
                   !Parameter.IsDeleted &&
                   (Parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.NOTSUBMITTED) ||
                    Parameter.DischargeStatusDescription == EnumsHelper.GetDescription(EnvironmentalStatus.NOTAPPROVED)) &&
                    output;
        }

        public virtual void Submit()
        {
            // A record that needs an attachment only gets an alert, and no confirmation is shown.
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
            }
            else
            {
                VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?", confirmed =>
                {
                    // Only an explicit true from the dialog proceeds; null or false cancels
                    // silently.
                    if (confirmed != null && confirmed.HasValue && confirmed.Value)
                    {
                        ChangeWasteDischargeStatusRequest resource = new ChangeWasteDischargeStatusRequest()
                        {
                            DischargeType = Parameter.DischargeType == null ? DischargeType.MARPOLTOTALRETENTIONDISCHARGE : Parameter.DischargeType.Value,
                            Status = EnvironmentalStatus.SUBMITTED,
                            WasteId = Parameter.DischargeId,
                            DischargeTypeId = Parameter.DischargeTypeId
                        };
                        // The request goes out under the "SubmitForApprovalToken" token, so only
                        // recipients registered with that token receive it.
                        Messenger.Default.Send(resource, "SubmitForApprovalToken");
                    }
                });
            }
        }

        /// <summary>
        /// Submitting depends only on the record's HasSubmitRight, not on its status.
        /// </summary>
        public virtual bool CanSubmit()
        {
            return Parameter != null && Parameter.HasSubmitRight;
        }
        #endregion Commands Execute

        #region Method
        public override void Cleanup()
        {
            if (AdditionalDetalControlList != null)
            {
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            // Clearing the cached commands makes the properties build new ones on next access.
            _editCommand = null;
            _submitCommand = null;

            base.Cleanup();
        }
        #endregion Method
    }
}

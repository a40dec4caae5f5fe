/*
 * Drives a dialog for adding or editing one hazard with its likelihood, severity and risk factor.
 * Refresh reads the selected hazard, the dialog origin and the job and vessel ids, sets the title
 * and button label, and builds SharedObject from that hazard or as a blank one. It subscribes to
 * SharedObject's events so that every change re-evaluates SaveCommand. Saving validates
 * SharedObject and stamps the date and reporting user. It then either sends the result back
 * through the messenger (CreateJobView origin) or stores it as an additional hazard through the
 * vessel JSA service (JobSafetyAnalysisBrowsePopup origin). Cleanup undoes the subscriptions made
 * in GetHazardData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class AddEditHazardDialogViewModel : BaseNavigationViewModel
    {
        #region Cnstr.

        /// <summary>
        /// Outside design mode the constructor sets nothing and all state comes from Refresh. In
        /// design mode it fills SharedObject with sample text, selections and a six-row risk matrix
        /// for the designer preview.
        /// </summary>
        public AddEditHazardDialogViewModel() : base("", "")
        {
            if (IsInDesignMode)
            {
                SaveButtonLabel = "Save";
                SharedObject = new HazardsDetailViewModel(new HazardsDetail { HazardDescription = "Test description.", HazardConsequences = "Test consequences.", HazardControls = "Test controls." }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                SharedObject.SelectedLikelihood = new RiskTypeViewModel();
                SharedObject.SelectedLikelihood.LikelihoodDescription = "1. Very Unlikely";
                SharedObject.SelectedSeverity = new RiskTypeViewModel();
                SharedObject.SelectedSeverity.SeverityDescription = "3. Severe";
                SharedObject.RiskFactorColor = KPI.Red;
                SharedObject.SelectedRiskFactor = new RiskTypeViewModel();
                SharedObject.SelectedRiskFactor.RiskFactorDescription = "1. Very low";
                SharedObject.RiskMatrix = new SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();
                // Each row is one likelihood level with a short code per severity column. The
                // selected cell is in the Very Unlikely row under Severe, which matches the sample
                // likelihood and severity selections above.
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Very Unlikely", Minor = new RiskTypeViewModel { ShortCode = "V.L" }, Moderate = new RiskTypeViewModel { ShortCode = "V.L" }, Severe = new RiskTypeViewModel { ShortCode = "L", IsSelected = true }, Major = new RiskTypeViewModel { ShortCode = "L" }, Critical = new RiskTypeViewModel { ShortCode = "L" }, Disaster = new RiskTypeViewModel { ShortCode = "M" } });
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Unlikely", Minor = new RiskTypeViewModel { ShortCode = "V.L" }, Moderate = new RiskTypeViewModel { ShortCode = "L" }, Severe = new RiskTypeViewModel { ShortCode = "M" }, Major = new RiskTypeViewModel { ShortCode = "M" }, Critical = new RiskTypeViewModel { ShortCode = "M" }, Disaster = new RiskTypeViewModel { ShortCode = "M" } });
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Remote", Minor = new RiskTypeViewModel { ShortCode = "L" }, Moderate = new RiskTypeViewModel { ShortCode = "M" }, Severe = new RiskTypeViewModel { ShortCode = "M" }, Major = new RiskTypeViewModel { ShortCode = "S" }, Critical = new RiskTypeViewModel { ShortCode = "S" }, Disaster = new RiskTypeViewModel { ShortCode = "S" } });
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Occasional", Minor = new RiskTypeViewModel { ShortCode = "L" }, Moderate = new RiskTypeViewModel { ShortCode = "M" }, Severe = new RiskTypeViewModel { ShortCode = "S" }, Major = new RiskTypeViewModel { ShortCode = "S" }, Critical = new RiskTypeViewModel { ShortCode = "H" }, Disaster = new RiskTypeViewModel { ShortCode = "H" } });
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Likely", Minor = new RiskTypeViewModel { ShortCode = "L" }, Moderate = new RiskTypeViewModel { ShortCode = "M" }, Severe = new RiskTypeViewModel { ShortCode = "S" }, Major = new RiskTypeViewModel { ShortCode = "H" }, Critical = new RiskTypeViewModel { ShortCode = "H" }, Disaster = new RiskTypeViewModel { ShortCode = "V.H" } });
                SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel { LikelihoodDescription = "Highly Likely", Minor = new RiskTypeViewModel { ShortCode = "M" }, Moderate = new RiskTypeViewModel { ShortCode = "M" }, Severe = new RiskTypeViewModel { ShortCode = "S" }, Major = new RiskTypeViewModel { ShortCode = "H" }, Critical = new RiskTypeViewModel { ShortCode = "V.H" }, Disaster = new RiskTypeViewModel { ShortCode = "V.H" } });
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the parameter from the last Refresh; the keys read from it are SelectedHazard,
        /// PopUpOrigin, JobId and VesselId.
        /// </summary>
        private Dictionary<string, object> _refreshParameter = null;
        private string _vesselId = null;
        /// <summary>
        /// "CreateJobView" or "JobSafetyAnalysisBrowsePopup" selects the save path; any other value
        /// makes Save do nothing after setting the vessel id.
        /// </summary>
        private string _popUpOrigin = null;
        private HazardsDetailViewModel _sharedObject;
        /// <summary>
        /// Null means add mode and non-null means edit mode. This choice sets the title, the
        /// messenger token and the JahId that is sent.
        /// </summary>
        private JSAHazardDetailViewModel _hazardEntity = null;
        private string _jobId = null;
        /// <summary>
        /// Built only on the browse-popup save path, from the current SharedObject values.
        /// </summary>
        private JSAHazardDetailViewModel _additionalHazard;
        #endregion

        #region Properties

        public JSAHazardDetailViewModel AdditionalHazard
        {
            get { return _additionalHazard; }
            set { Set(() => AdditionalHazard, ref _additionalHazard, value); }
        }

        /// <summary>
        /// Recreated on every Refresh, so bindings and handlers refer to the latest instance.
        /// </summary>
        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private string _saveButtonLabel;

        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        /// <summary>
        /// Its CanExecute is CanSave, which is re-evaluated each time RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(SaveCommandExecution, CanSave));
            }
        }

        #endregion

        #region RefreshControl.

        /// <summary>
        /// A dictionary parameter must contain all four keys, since the indexer throws for a
        /// missing key. PopUpOrigin must also be non-null, because Equals is called on it. The
        /// title and description follow add or edit mode.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _refreshParameter = parameter as Dictionary<string, object>;
            if (_refreshParameter != null)
            {
                _hazardEntity = _refreshParameter["SelectedHazard"] as JSAHazardDetailViewModel;
                _popUpOrigin = _refreshParameter["PopUpOrigin"] as string;
                _jobId = _refreshParameter["JobId"] as string;
                _vesselId = _refreshParameter["VesselId"] as string;
                // An unrecognised origin leaves the save button label unchanged.
                if (_popUpOrigin.Equals("CreateJobView"))
                {
                    SaveButtonLabel = "Add";
                }
                else if (_popUpOrigin.Equals("JobSafetyAnalysisBrowsePopup"))
                {
                    SaveButtonLabel = "Save";
                }
                if (_hazardEntity == null)
                {
                    Title = "Add Hazard";
                    Description = "Add Hazard";
                }
                else
                {
                    Title = "Edit Hazard";
                    Description = "Edit Hazard";
                }
            }
            // Runs even when the parameter is not a dictionary. In that case the hazard from an
            // earlier refresh, or null on the first one, decides add or edit.
            GetHazardData(_hazardEntity);
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called both from SharedObject property changes and from its ExternalRaiseCommand event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            // Only when the rule list exists and has no HazardControls key does this make control
            // measures mandatory and add validation; the key check stops it repeating once such a
            // rule exists.
            if (SharedObject != null && SharedObject.ValidationRules != null && !SharedObject.ValidationRules.Any(x => x.Key.Equals("HazardControls")))
            {
                SharedObject.IsControlMeasureMandatory = true;
                SharedObject.AddValidation();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Edit mode copies the hazard into a HazardsDetail through MapHazardDetailEntity, and add
        /// mode starts from a blank HazardsDetail. In both cases the new SharedObject gets the two
        /// handlers that Cleanup removes.
        /// </summary>
        private void GetHazardData(JSAHazardDetailViewModel selectedHazard)
        {
            if (selectedHazard == null)
            {
                SharedObject = new HazardsDetailViewModel(new HazardsDetail(), NavigationContext);
            }
            else
            {
                if (selectedHazard != null)
                {
                    var hazardDetailEntity = MapHazardDetailEntity(selectedHazard);

                    SharedObject = new HazardsDetailViewModel(hazardDetailEntity, NavigationContext);
                }
            }
            SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            SharedObject.ExternalRaiseCommand += this.RaiseCommandChanges;
        }

        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The initial likelihood and severity ids are copied from the current ones, so an edit
        /// starts with current and initial values equal, and the active status is forced to true.
        /// RghId and RagId are stored as the risk assessment hazard and vessel ids.
        /// </summary>
        private HazardsDetail MapHazardDetailEntity(JSAHazardDetailViewModel selectedHazard)
        {
            HazardsDetail hazardDetail = new HazardsDetail();
            hazardDetail.HazardActiveStatus = true;
            hazardDetail.HazardConsequences = selectedHazard.Consequences;
            hazardDetail.HazardControls = selectedHazard.ControlMeasures;
            hazardDetail.HazardDescription = selectedHazard.Description;
            hazardDetail.HazardLikelihoodDescription = selectedHazard.LikelihoodDescription;
            hazardDetail.HazardLikelihoodId = selectedHazard.LikelihoodId;
            hazardDetail.HazardInitialLikelihoodId = selectedHazard.LikelihoodId;
            hazardDetail.HazardInitialSeverityId = selectedHazard.SeverityId;
            hazardDetail.InitialRiskCount = selectedHazard.InitialRiskCount;
            hazardDetail.HazardNo = selectedHazard.HazardNumber;
            hazardDetail.HazardRiskFactor = selectedHazard.RiskFactorDescription;
            hazardDetail.InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription;
            hazardDetail.HazardseverityDescription = selectedHazard.SeverityDescription;
            hazardDetail.HazardSeverityId = selectedHazard.SeverityId;
            // ReportedDate is nullable on the source; without a value, the target keeps its
            // default.
            if (selectedHazard.ReportedDate != null && selectedHazard.ReportedDate != null)
            {
                hazardDetail.ReportedDate = selectedHazard.ReportedDate.Value;
            }
            hazardDetail.RiskAssessmentHazardId = selectedHazard.RghId;
            hazardDetail.RiskAssessmentVesselId = selectedHazard.RagId;
            hazardDetail.RiskCount = selectedHazard.RiskCount;
            return hazardDetail;
        }

        /// <summary>
        /// Enabled when SharedObject is dirty or any entry in its further-control-measures list is
        /// dirty; a null list counts as not dirty.
        /// </summary>
        private bool CanSave()
        {
            return SharedObject != null && (SharedObject.IsDirty || (SharedObject.FurtherControlMeasuresList != null && SharedObject.FurtherControlMeasuresList.Any(x => x.IsDirty)));
        }

        private void SaveCommandExecution()
        {
            // The save task is started without being awaited, so the command returns at once.
            var ignored = SaveHazardDetails();
        }

        private async Task SaveHazardDetails()
        {
            // Two checks run: the view model's own rules first, then non-blank likelihood id and
            // description and severity id and description. The alert names the risk factor, but
            // only these four fields are tested.
            if (SharedObject != null && SharedObject.Validate())
            {
                if ((string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId)
                    || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription)))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                }
                else
                {
                    // DateTime.Today has no time of day, so the reported date is the local date at
                    // midnight.
                    SharedObject.ReportedDate = DateTime.Today;
                    // New hazards are marked active and visible; edits keep their existing flags.
                    if (_hazardEntity == null)
                    {
                        SharedObject.HazardActiveStatus = true;

                        SharedObject.IsHazardVisible = true;
                    }
                    // The token is replaced before the user lookup. A cancelled lookup leaves
                    // _reportedBy null, and the save still goes ahead without a reporter.
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    User _reportedBy = null;
                    AddIsBusy();
                    try
                    {
                        _reportedBy = await VMService.UserSessionData.GetCurrentUser();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // ReportedBy receives the display name, not the user id, and only when that
                    // name is non-blank.
                    if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                    {
                        SharedObject.ReportedBy = _reportedBy.UserDisplayName;
                    }
                    var ignored = Save();
                }
            }
            else
            {
                //show message box
                if ((string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId) || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription)))
                {
                    // If validation fails for another reason while these four fields are filled,
                    // no alert is shown here.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Likelihood, severity, risk factor cannot be blank.");
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// The vessel id from Refresh is written onto the entity before either path runs.
        /// </summary>
        private async Task Save()
        {
            SharedObject.Entity.VesselId = _vesselId;
            if (_popUpOrigin.Equals("CreateJobView"))
            {
                // The create-job path stores nothing itself. It clears the dirty flag, closes the
                // dialog, and then sends SharedObject to listeners of the HazardAdded or
                // HazardEdited token.
                base.ClearIsDirty();
                CloseAfterSave();
                if (_hazardEntity == null)
                {
                    Messenger.Default.Send(SharedObject, "HazardAdded");
                }
                else
                {
                    Messenger.Default.Send(SharedObject, "HazardEdited");
                }
            }
            else if (_popUpOrigin.Equals("JobSafetyAnalysisBrowsePopup"))
            {
                var ignored = AddEditHazard();
            }
        }

        /// <summary>
        /// setAdditionalHazard must run first, because JobId and JahId are set on the object it
        /// creates. JahId comes from the edited hazard and is null when adding.
        /// </summary>
        private async Task AddEditHazard()
        {
            setAdditionalHazard();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Built in advance so that, if the call is cancelled, the OperationSuccess check reads
            // this empty response rather than a null reference.
            UpdateResponse<JSAHazardDetail> hazardResponse = new UpdateResponse<JSAHazardDetail>();
            AdditionalHazard.Entity.JobId = _jobId;
            AdditionalHazard.JahId = _hazardEntity != null ? _hazardEntity.JahId : null;
            AddIsBusy();
            try
            {
                hazardResponse = await VMService.DataService.VesselJSAService.AddEditAdditionalHazard(AdditionalHazard.Entity, token);
            }
            catch (OperationCanceledException)
            {
            }
            // Only cancellation is caught, with no finally block. After a completed or cancelled
            // call, the dialog closes whether or not the service reported success.
            RemoveIsBusy();
            base.ClearIsDirty();
            CloseAfterSave();
            if (hazardResponse.OperationSuccess)
            {
                // Unlike the create-job path, this sends a bool true rather than the view model,
                // and uses the HazardAdded token for both adds and edits.
                Messenger.Default.Send(true, "HazardAdded");
            }
        }

        private void setAdditionalHazard()
        {
            // Reads SelectedLikelihood, SelectedSeverity and SelectedRiskFactor, so each must be
            // set. Every initial value mirrors its current value, and ParentId is always
            // "Additional Job Hazards".
            AdditionalHazard = new JSAHazardDetailViewModel(NavigationContext, false)
            {
                HazardActive = true,
                ReportedDate = SharedObject.ReportedDate,
                Description = SharedObject.HazardDescription,
                Consequences = SharedObject.HazardConsequences,
                ControlMeasures = SharedObject.HazardControls,
                LikelihoodDescription = SharedObject.SelectedLikelihood.LikelihoodDescription,
                InitialLikelihoodDescription = SharedObject.SelectedLikelihood.LikelihoodDescription,
                SeverityDescription = SharedObject.SelectedSeverity.SeverityDescription,
                InitialSeverityDescription = SharedObject.SelectedSeverity.SeverityDescription,
                LikelihoodId = SharedObject.SelectedLikelihood.LikelihoodId,
                InitialLikelihoodId = SharedObject.SelectedLikelihood.LikelihoodId,
                SeverityId = SharedObject.SelectedSeverity.SeverityId,
                InitialSeverityId = SharedObject.SelectedSeverity.SeverityId,
                RiskFactorDescription = SharedObject.SelectedRiskFactor.RiskFactorDescription,
                InitialRiskFactorDescription = SharedObject.SelectedRiskFactor.RiskFactorDescription,
                IsAdditionalHazard = true,
                ParentId = "Additional Job Hazards"
            };
        }
        #endregion

        #region Cleanup.

        /// <summary>
        /// Handlers are removed before SharedObject.Cleanup runs and before the reference is
        /// cleared, matching the two subscriptions made in GetHazardData.
        /// </summary>
        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                SharedObject.ExternalRaiseCommand -= this.RaiseCommandChanges;
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (_hazardEntity != null)
            {
                _hazardEntity = null;
            }
            if (AdditionalHazard != null)
            {
                AdditionalHazard.Cleanup();
                AdditionalHazard = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Drives a navigation page that adds a new hazard or edits an existing one, then returns the
 * result to whoever opened it. Refresh reads the parameters: a supplied hazard switches the page
 * to edit mode and is copied into a new editable detail, and with no hazard an empty detail is
 * used. The save command is enabled only once that detail or one of its further control measures
 * is dirty. Saving validates, checks that likelihood and severity are filled, stamps the report
 * date and current user, closes the page and sends the detail through the messenger under a token
 * built from the parent id.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Risk_Assessment
{
    internal partial class AddEditHazardNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Fields copied from the last RiskAssessmentParameters passed to Refresh; Save reads the
        /// vessel id and parent id from them.
        /// </summary>
        private RiskAssessmentParameters _refreshParameter;
        private string _vesselId;
        /// <summary>
        /// Null means add mode; this choice sets the titles, whether active and visible flags are
        /// forced on, and which message token Save uses.
        /// </summary>
        private HazardDetailViewModel _hazardEntity;
        private string _sourceId;
        private string _parentId;

        private HazardDetailViewModel _additionalHazard;
        public HazardDetailViewModel AdditionalHazard
        {
            get { return _additionalHazard; }
            set
            {
                Set(() => AdditionalHazard, ref _additionalHazard, value);
            }
        }

        private HazardsDetailViewModel _sharedObject;
        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// CanSave is re-evaluated only when RaiseCommandChanges calls RaiseCanExecuteChanged.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(SaveCommandExecution, CanSave));

        /// <summary>
        /// Starts with add-mode titles; Refresh replaces them once parameters arrive.
        /// </summary>
        public AddEditHazardNavigationViewModel() : base("Add Hazard", "Add Hazard", null)
        {
        }


        protected override void Refresh(object parameter)
        {
            // If the parameter is not RiskAssessmentParameters, the fields keep their values from
            // the previous refresh, and GetHazardData still runs with the old hazard.
            _refreshParameter = parameter as RiskAssessmentParameters;
            if (_refreshParameter != null)
            {
                _hazardEntity = _refreshParameter.SharedObject as HazardDetailViewModel;
                 _parentId = _refreshParameter.ParentId;
                _sourceId = _refreshParameter.SourceId;
                _vesselId = _refreshParameter.VesselId;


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

            GetHazardData(_hazardEntity);
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            // Turns on mandatory control measures and adds validation for as long as no rule keyed
            // HazardControls is present.
            if (SharedObject != null && SharedObject.ValidationRules != null && !SharedObject.ValidationRules.Any(x => x.Key.Equals("HazardControls")))
            {
                SharedObject.IsControlMeasureMandatory = true;
                SharedObject.AddValidation();
            }
            base.RaiseCommandChanges();

        }



        /// <summary>
        /// The hazard is edited on a new detail mapped from the chosen one, so the chosen hazard
        /// changes only when the edit is saved; without one, a new hazard starts empty.
        /// </summary>
        private void GetHazardData(HazardDetailViewModel selectedHazard)
        {
            SharedObject = selectedHazard != null
                ? new HazardsDetailViewModel(MapHazardDetailEntity(selectedHazard), NavigationContext)
                : new HazardsDetailViewModel(new HazardsDetail(), NavigationContext);
            RaiseCommandChanges();
        }

        private void SaveCommandExecution()
        {
            // The returned task is discarded, so the command returns before the save finishes.
            _ = SaveHazardDetails();
        }

        private HazardsDetail MapHazardDetailEntity(HazardDetailViewModel selectedHazard)
        {
            // The initial likelihood and severity are seeded from the current ones, and the mapped
            // hazard is always marked active.
            var entity = new HazardsDetail()
            {
                HazardActiveStatus = true,
                HazardConsequences = selectedHazard.Consequences,
                HazardControls = selectedHazard.Controls,
                HazardDescription = selectedHazard.Description,
                HazardLikelihoodDescription = selectedHazard.LikelihoodDescription,
                HazardLikelihoodId = selectedHazard.LikelihoodId,
                HazardInitialLikelihoodId = selectedHazard.LikelihoodId,
                HazardInitialSeverityId = selectedHazard.SeverityId,
                InitialRiskCount = selectedHazard.InitialRiskCount,
                HazardNo = selectedHazard.HazardNumber,
                HazardRiskFactor = selectedHazard.RiskFactorDescription,
                InitialHazardRiskFactor = selectedHazard.InitialRiskFactorDescription,
                HazardseverityDescription = selectedHazard.SeverityDescription,
                HazardSeverityId = selectedHazard.SeverityId,
            };

            // A missing reported date is left as whatever a new HazardsDetail holds.
            if (selectedHazard.ReportedDate.HasValue)
            {
                entity.ReportedDate = selectedHazard.ReportedDate.Value;
            }


            entity.RiskAssessmentHazardId = selectedHazard.RghId;
            entity.RiskAssessmentVesselId = selectedHazard.RagId;
            entity.RiskCount = selectedHazard.RiskCount;

            return entity;
        }

        private bool CanSave()
        {
            return SharedObject != null && (SharedObject.IsDirty || (SharedObject.FurtherControlMeasuresList != null && SharedObject.FurtherControlMeasuresList.Any(x => x.IsDirty)));
        }
        private async Task SaveHazardDetails()
        {
            // Validation must pass before the likelihood and severity fields are checked; a blank
            // value in any of the four stops the save with a warning.
            if (SharedObject != null && SharedObject.Validate())
            {
                if (string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId) || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Likelihood, severity, risk factor cannot be blank.");
                }
                else
                {
                    // The report date is overwritten with today's date on every save, for edits as
                    // well as new hazards.
                    SharedObject.ReportedDate = DateTime.Today;
                    if (_hazardEntity == null)
                    {
                        SharedObject.HazardActiveStatus = true;
                        SharedObject.IsHazardVisible = true;
                    }

                    // The previous cancellation token is released and a new one taken before the
                    // user lookup starts.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = GetCurrentCancellationToken();

                    User _reportedBy = null;

                    AddIsBusy();
                    try
                    {
                        // The busy indicator covers only this lookup; a cancellation is swallowed,
                        // so the save still goes ahead without changing ReportedBy.
                        _reportedBy = await VMService.UserSessionData.GetCurrentUser();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // ReportedBy changes only when a user with a non-blank display name came back.
                    if (_reportedBy != null && !string.IsNullOrWhiteSpace(_reportedBy.UserDisplayName))
                    {
                        SharedObject.ReportedBy = _reportedBy.UserDisplayName;
                    }

                    Save();
                }
            }
            else
            {
                // When validation fails, the same blank check decides whether the warning is also
                // shown.
                if (string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodId) || string.IsNullOrWhiteSpace(SharedObject.HazardLikelihoodDescription) || string.IsNullOrWhiteSpace(SharedObject.HazardSeverityId) || string.IsNullOrWhiteSpace(SharedObject.HazardseverityDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Likelihood, severity, risk factor cannot be blank.");
                }
            }


        }

        private void Save()
        {
            // The vessel id from the parameters is written straight to the entity just before the
            // dirty state is cleared.
            SharedObject.Entity.VesselId = _vesselId;
            ClearIsDirty();
            // The page closes before the message is sent, so receivers get the detail after
            // navigation has left this page.
            CloseAfterSave();
            if (_hazardEntity == null)
            {
                // Only recipients registered with this exact parent-id token receive the detail;
                // for example, parent "A1" sends on "A1HazardAdded".
                Messenger.Default.Send<HazardsDetailViewModel>(SharedObject, _parentId + "HazardAdded");
            }
            else
            {
                Messenger.Default.Send<HazardsDetailViewModel>(SharedObject, _parentId + "HazardEdited");
            }
        }
    }
}

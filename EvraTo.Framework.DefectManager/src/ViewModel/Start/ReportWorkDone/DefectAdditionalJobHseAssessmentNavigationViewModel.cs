/*
 * Keeps an editable list of HSE risk rows for a screen and lets the user confirm it with a single
 * Add command. Refresh builds the list from the rows handed over in a navigation dictionary. Rows
 * arriving by messenger under the token "AdditionalJobOrigin" either overwrite the row with the
 * same risk number or are appended with the next number. The risk level and colour of each row
 * come from its impact and likelihood ids through the shared _riskLevel field. Add sends the rows'
 * entities under "AdditionalJobHSE" and closes the screen, and Cleanup drops the registration and
 * the list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectAdditionalJobHseAssessmentNavigationViewModel : BaseNavigationViewModel
    {

        #region Fields

        /// <summary>
        /// Written by SetRiskDescription and then read by GetRiskColor, so the description must be
        /// computed before the colour for the same row. It starts at 0, which GetRiskColor maps to
        /// Warning.
        /// </summary>
        private int _riskLevel;
        private ScheduleTaskHSERiskCollectionViewModel _hseAssessmentList;

        private RelayCommand _addCommand;

        #endregion

        #region Properties

        public ScheduleTaskHSERiskCollectionViewModel HseAssessmentList
        {
            get { return this._hseAssessmentList; }
            set
            {
                base.Set(() => this.HseAssessmentList, ref _hseAssessmentList, value);
            }
        }

        public RelayCommand AddCommand
        {
            get
            {
                // Created on first access with CanSave as its guard, so the command is enabled
                // only while the list holds at least one row.
                return _addCommand ?? (_addCommand = new RelayCommand(SaveHseAssessment, CanSave));
            }
        }

        #endregion

        #region Constructor

        public DefectAdditionalJobHseAssessmentNavigationViewModel()
            : base("HSE Assessment", "HSE Assessment", null)
        {
            // From here until Cleanup, every DefectReportWorkOrderHSEViewModel sent with this
            // token is routed to SetHSEAssessment, including messages that arrive before Refresh
            // has built a list.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<DefectReportWorkOrderHSEViewModel>(this, "AdditionalJobOrigin", SetHSEAssessment);

            // Gives the designer one sample row so the layout can be previewed without live data.
            if (this.IsInDesignMode)
            {
                HseAssessmentList = new ScheduleTaskHSERiskCollectionViewModel(NavigationContext.DesignContext(), new List<ScheduleTaskHSERiskViewModel>());
                HseAssessmentList.Add(new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk()
                {
                    RiskDate = DateTime.Now,
                    VesselTaskRiskHazard = "Accidental start of main engine.",
                    ImpactId = "HSETYPE00001",
                    Impact = "Low",
                    LikelehoodId = "HSETYPE00001",
                    Likelihood = "Low",
                    VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                    RnkId = "",
                    Rank = "2ND ENG",
                }, NavigationContext.DesignContext()));

            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the list each time the screen is refreshed, so any rows added or edited since
        /// the last refresh are replaced.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            List<ScheduleTaskHSERiskViewModel> HseItem = null;
            // A parameter that is not a dictionary leaves HseItem null and falls through to the
            // empty-source branch below.
            var dictOriginalReport = parameter as Dictionary<string, object>;
            if (dictOriginalReport != null)
            {
                // The indexer requires each of the four keys to be present in the dictionary;
                // HseItem is null when the stored value is not a
                // List<ScheduleTaskHSERiskViewModel>.
                var vesselId = Convert.ToString(dictOriginalReport["VesselId"]);
                var ScheduleTaskId = Convert.ToString(dictOriginalReport["ScheduleTaskId"]);
                var WorkOrderID = Convert.ToString(dictOriginalReport["WorkOrderId"]);
                HseItem = dictOriginalReport["HseAssessmentKey"] as List<ScheduleTaskHSERiskViewModel>;
            }

            if (HseItem != null && HseItem.Any())
            {
                // Each incoming row passes through Clone before it is placed in the new
                // collection.
                HseAssessmentList = new ScheduleTaskHSERiskCollectionViewModel(NavigationContext, HseItem.Select(x => x.Clone(x)).ToList());
            }
            else
            {
                HseAssessmentList = new ScheduleTaskHSERiskCollectionViewModel(NavigationContext, null);
            }
            // The handler is attached to the newly built collection, so adding a row re-evaluates
            // whether Add can run.
            HseAssessmentList.CollectionChanged += (sender, e) =>
            {
                this.RaiseCommandChanges();
            };

        }

        /// <summary>
        /// Asks Add to re-query CanSave before the base class refreshes its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return HseAssessmentList != null && HseAssessmentList.Any();
        }

        /// <summary>
        /// The guard repeats CanSave, so running the command on an empty or cleared list neither
        /// sends a message nor closes the screen.
        /// </summary>
        private void SaveHseAssessment()
        {
            if (HseAssessmentList != null && HseAssessmentList.Any())
            {
                // Recipients registered for a List of the entity type with the token
                // "AdditionalJobHSE" receive the rows' underlying entities, without their
                // view-model wrappers.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(HseAssessmentList.Select(x => x.Entity).ToList(), "AdditionalJobHSE");
                base.CloseAfterSave();
            }
        }


        /// <summary>
        /// A message is dropped if Refresh has not yet built a list or if it carries no row. Rows
        /// are matched by risk number, so a message whose HSENumber equals an existing row's number
        /// updates that row instead of adding a new one.
        /// </summary>
        private void SetHSEAssessment(DefectReportWorkOrderHSEViewModel hseRisk)
        {
            if (HseAssessmentList != null && hseRisk != null)
            {
                if (HseAssessmentList.Any(x => x.VesselTaskRiskNumber == hseRisk.HSENumber))
                {
                    ScheduleTaskHSERiskViewModel hseAssessmentDeatil = HseAssessmentList.Where(x => x.VesselTaskRiskNumber == hseRisk.HSENumber).FirstOrDefault();
                    if (hseAssessmentDeatil != null)
                    {
                        // Every field is copied from the message, and RiskDate takes the message's
                        // assessment date rather than the current time.
                        hseAssessmentDeatil.VesselTaskRiskNumber = hseRisk.HSENumber;
                        hseAssessmentDeatil.VesselTaskRiskHazard = hseRisk.HSEHazard;
                        hseAssessmentDeatil.VesselTaskRiskControlsRequired = hseRisk.ControlRequired;
                        hseAssessmentDeatil.Impact = hseRisk.HSEImpact;
                        hseAssessmentDeatil.ImpactId = hseRisk.HSEImpactId;
                        hseAssessmentDeatil.LikelehoodId = hseRisk.HSELikelihoodId;
                        hseAssessmentDeatil.Likelihood = hseRisk.HSELikelihood;
                        hseAssessmentDeatil.Rank = hseRisk.Responsibility;
                        hseAssessmentDeatil.RnkId = hseRisk.RnkId;
                        hseAssessmentDeatil.IsDeleted = hseRisk.IsDeleted;
                        hseAssessmentDeatil.RiskDate = hseRisk.AssessmentDate;
                        // SetRiskDescription sets _riskLevel as a side effect, so these three
                        // lines must stay in this order for RiskLevel and RiskColor to match the
                        // description.
                        hseAssessmentDeatil.RiskLevelDescription = SetRiskDescription(hseRisk.HSEImpactId, hseRisk.HSELikelihoodId);
                        hseAssessmentDeatil.RiskLevel = _riskLevel;
                        hseAssessmentDeatil.RiskColor = GetRiskColor();
                        hseAssessmentDeatil.VesId = hseRisk.VesId;
                        hseAssessmentDeatil.PstId = hseRisk.PstId;
                    }
                }
                else
                {
                    // The new number is one above the current maximum. Numbers 1, 2 and 5 give 6,
                    // and an empty list gives 0 + 1 = 1. Max skips null numbers, but if every
                    // number is null it returns null, and the new number is then null as well.
                    int? MaxVesselTaskRiskNumber = 0;
                    if (HseAssessmentList != null && HseAssessmentList.Any())
                    {
                        MaxVesselTaskRiskNumber = HseAssessmentList.Max(x => x.VesselTaskRiskNumber);
                    }
                    ScheduleTaskHSERisk scheduleTaskHSERisk = new ScheduleTaskHSERisk()
                    {
                        VesselTaskRiskNumber = MaxVesselTaskRiskNumber + 1,
                        VesselTaskRiskHazard = hseRisk.HSEHazard,
                        VesselTaskRiskControlsRequired = hseRisk.ControlRequired,
                        Impact = hseRisk.HSEImpact,
                        ImpactId = hseRisk.HSEImpactId,
                        LikelehoodId = hseRisk.HSELikelihoodId,
                        Likelihood = hseRisk.HSELikelihood,
                        Rank = hseRisk.Responsibility,
                        RnkId = hseRisk.RnkId,
                        IsDeleted = hseRisk.IsDeleted,
                        RiskDate = DateTime.Now,
                        PstId = hseRisk.PstId
                    };

                    // The object initializer assigns in textual order, so RiskLevelDescription
                    // runs before RiskColor and GetRiskColor reads the level it just set.
                    // RiskLevel itself is taken from the message.
                    ScheduleTaskHSERiskViewModel item = new ScheduleTaskHSERiskViewModel(scheduleTaskHSERisk, NavigationContext, false)
                    {
                        RiskLevelDescription = SetRiskDescription(hseRisk.HSEImpactId, hseRisk.HSELikelihoodId),
                        RiskLevel = hseRisk.RiskLevel,
                        RiskColor = GetRiskColor(),
                        VesId = hseRisk.VesId
                    };
                    item.SetStartMarkDirty();

                    HseAssessmentList.Add(item);
                }
            }
            // Runs on both paths, because updating an existing row does not raise
            // CollectionChanged.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Maps the 3×3 impact and likelihood grid to levels 1–5. Counting Low=1, Medium=2 and
        /// High=3, the level equals impact + likelihood − 1. For example, Medium impact with High
        /// likelihood gives 2 + 3 − 1 = 4, "Medium to High".
        /// </summary>
        private string SetRiskDescription(string HSEImpactId, string HSELikelihoodId)
        {
            // A blank id, or an id pair matching no branch, returns null and leaves _riskLevel at
            // the value from the previous call.
            if(!String.IsNullOrWhiteSpace(HSEImpactId) && !String.IsNullOrWhiteSpace(HSELikelihoodId))
            {
                if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low) &&
                   HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low))
                {
                    _riskLevel = 1;
                    return "1. Low Risk : Acceptable";
                }
                else if(HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low) &&
                    HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium))
                {
                    _riskLevel = 2;
                    return "2. Low to Medium : Acceptable - Action should be considered";
                }
                else if(HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low) &&
                    HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High))
                {
                    _riskLevel = 3;
                    return "3. Medium Risk : Action required";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium) &&
                    HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low))
                {
                    _riskLevel = 2;
                    return "2. Low to Medium : Acceptable - Action should be considered";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium) &&
                    HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium))
                {
                    _riskLevel = 3;
                    return "3. Medium Risk : Action required";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium)
                    && HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High))
                {
                    _riskLevel = 4;
                    return "4. Medium to High : Action required";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High) &&
                            HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Low))
                {
                    _riskLevel = 3;
                    return "3. Medium Risk : Action required";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High) &&
                            HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.Medium))
                {
                    _riskLevel = 4;
                    return "4. Medium to High : Action required";
                }
                else if (HSEImpactId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High) &&
                       HSELikelihoodId == EnumsHelper.GetKeyValue<HSEImpactAndLiklihoodType>(HSEImpactAndLiklihoodType.High))
                {
                    _riskLevel = 5;
                    return "5. High Risk : Unacceptable";
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the level set by the last SetRiskDescription call. Levels 3 and 4 share Problem,
        /// and any other value, including the initial 0, falls to Warning.
        /// </summary>
        private KPI GetRiskColor()
        {
            switch (_riskLevel)
            {
                case 1:
                    return KPI.Ok;
                case 2:
                    return KPI.Warning;
                case 3:
                    return KPI.Problem;
                case 4:
                    return KPI.Problem;
                case 5:
                    return KPI.Error;
                default:
                    return KPI.Warning;
            }
        }

        public override void Cleanup()
        {
            // The type, token and handler given here must match the Register call in the
            // constructor, or this instance keeps receiving messages.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<DefectReportWorkOrderHSEViewModel>(this, "AdditionalJobOrigin", SetHSEAssessment);
            if (HseAssessmentList != null)
            {
                HseAssessmentList.Cleanup();
                // With the list cleared, CanSave and SaveHseAssessment both treat the view model
                // as empty, and SetHSEAssessment ignores any later message.
                HseAssessmentList = null;
            }

            if (this._addCommand != null)
            {
                // Clearing the field means a later read of AddCommand builds a new command.
                _addCommand = null;
            }

            base.Cleanup();

        }

        #endregion





    }
}

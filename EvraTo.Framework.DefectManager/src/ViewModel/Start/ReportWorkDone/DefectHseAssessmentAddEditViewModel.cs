/*
 * Backs a popup that adds or edits a single HSE assessment. RefreshAsync reads IsInEditMode,
 * PopUpOrigin and SelectedHSE from a dictionary. It then builds HseAssessment either empty or as a
 * copy of the selected record, and the record is either a DefectReportWorkOrderHSE or a
 * ScheduleTaskHSERisk mapped to the same shape. Next it loads the impact and likelihood lists and
 * hooks HseAssessment's changes to re-check AddCommand. On save, the result goes out through the
 * MvvmLight Messenger with the origin string as token, and the popup closes. RefreshAsync has to
 * run before AddCommand can do anything, because CanAdd needs HseAssessment.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectHseAssessmentAddEditViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Only one of these two fields is set from SelectedHSE, depending on its runtime type;
        /// _popUpOrigin also picks which one is read.
        /// </summary>
        DefectReportWorkOrderHSE _defectHSEEntity;
        ScheduleTaskHSERisk _defectScheduleTaskEntity;
        string _popUpOrigin;

        /// <summary>
        /// Filled from the HSE types that GetHSETypes returns.
        /// </summary>
        private List<HseRiskType> _impactList;
        public List<HseRiskType> ImpactList
        {
            get
            {
                return _impactList;
            }
            set
            {
                Set(() => ImpactList, ref _impactList, value);
            }
        }

        private List<HseRiskType> _likelihoodList;
        public List<HseRiskType> LikelihoodList
        {
            get
            {
                return _likelihoodList;
            }
            set
            {
                Set(() => LikelihoodList, ref _likelihoodList, value);
            }
        }
        /// <summary>
        /// The working copy that the popup edits; each refresh replaces it with a new instance.
        /// </summary>
        private DefectReportWorkOrderHSEViewModel _hseAssessment;
        public DefectReportWorkOrderHSEViewModel HseAssessment
        {
            get
            {
                return _hseAssessment;
            }
            set
            {
                Set(() => HseAssessment, ref _hseAssessment, value);
            }
        }
        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get
            {
                return _isInEditMode;
            }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }
        public DefectHseAssessmentAddEditViewModel()
        : base("", "")
        {
            // Design-time sample values only.
            if (IsInDesignMode)
            {
                ImpactList = new List<HseRiskType>();
                ImpactList.Add(new HseRiskType { HseDescription = "Test Impact", HseId = "1" });

                LikelihoodList = new List<HseRiskType>();
                LikelihoodList.Add(new HseRiskType { HseDescription = "test Likelihood", HseId = "1" });

                var dummyDwoHSe = new DefectReportWorkOrderHSE { HSEHazard = "Test HSE hazards.\n\n\n\n\n\n\n\n", ControlRequired = "Test controls.\n\n\n\n\n\n\n\n\n\nTest controls.", HSEImpact = "Test" };
                HseAssessment = new DefectReportWorkOrderHSEViewModel(dummyDwoHSe, NavigationContext);
                HseAssessment.RiskLevelDescription = "1. Low Risk.";
                HseAssessment.RiskLevel = 1;
                // FirstOrDefault is safe here because each list was just given one item.
                HseAssessment.HSEImpactId = ImpactList.FirstOrDefault().HseId;
                HseAssessment.HSEImpact = ImpactList.FirstOrDefault().HseDescription;
                HseAssessment.HSELikelihoodId = LikelihoodList.FirstOrDefault().HseId;
                HseAssessment.HSELikelihood = LikelihoodList.FirstOrDefault().HseDescription;
                HseAssessment.RankLookup = new RankLookupControlViewModel(NavigationContext);
                HseAssessment.RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankDescription = "Engineer" }, NavigationContext); ;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // If the parameter is not a dictionary, the origin and mode from the previous refresh
            // are reused.
            var hseRefreshParameter = parameter as Dictionary<string, object>;
            if (hseRefreshParameter != null)
            {
                // The cast throws if the key is missing or the value is not a bool.
                IsInEditMode = (bool)hseRefreshParameter["IsInEditMode"];
                _popUpOrigin = hseRefreshParameter["PopUpOrigin"] as string;
                if (IsInEditMode)
                {
                    // The as casts give null for whichever type SelectedHSE is not. In add mode
                    // both fields keep any values from an earlier refresh.
                    _defectHSEEntity = hseRefreshParameter["SelectedHSE"] as DefectReportWorkOrderHSE;
                    _defectScheduleTaskEntity = hseRefreshParameter["SelectedHSE"] as ScheduleTaskHSERisk;
                }
            }

            // A blank origin builds nothing and loads no lists.
            if (!string.IsNullOrWhiteSpace(_popUpOrigin))
            {
                if (_popUpOrigin.Equals(@"HSEStepOrigin") && !IsInEditMode)
                {
                    Description = Title = "Add HSE Assessment";
                    HseAssessment = new DefectReportWorkOrderHSEViewModel(NavigationContext);
                }
                else if (_popUpOrigin.Equals(@"HSEStepOrigin") && IsInEditMode)
                {
                    Description = Title = "Edit HSE Assessment";
                    // The fields are copied into a new entity, so edits in the popup do not touch
                    // the object the caller passed in.
                    HseAssessment = new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE
                    {
                        AssessmentDate = _defectHSEEntity.AssessmentDate,
                        ControlRequired = _defectHSEEntity.ControlRequired,
                        DhrId = _defectHSEEntity.DhrId,
                        DrwId = _defectHSEEntity.DrwId,
                        HSEHazard = _defectHSEEntity.HSEHazard,
                        HSEImpact = _defectHSEEntity.HSEImpact,
                        HSEImpactId = _defectHSEEntity.HSEImpactId,
                        HSELikelihood = _defectHSEEntity.HSELikelihood,
                        HSELikelihoodId = _defectHSEEntity.HSELikelihoodId,
                        HSENumber = _defectHSEEntity.HSENumber,
                        Responsibility = _defectHSEEntity.Responsibility,
                        RnkId = _defectHSEEntity.RnkId,
                        VesId = _defectHSEEntity.VesId
                    }, NavigationContext, false);
                    HseAssessment.SetStartMarkDirty();
                }

                else if (_popUpOrigin.Equals(@"AdditionalJobOrigin") && !IsInEditMode)
                {
                    Description = Title = "Add HSE Assessment";
                    HseAssessment = new DefectReportWorkOrderHSEViewModel(NavigationContext);
                }
                else if (_popUpOrigin.Equals(@"AdditionalJobOrigin") && IsInEditMode)
                {
                    Description = Title = "Edit HSE Assessment";
                    // Maps the schedule task risk onto the defect shape. RiskDate becomes
                    // AssessmentDate, HsvId becomes DhrId, VesselTaskRiskNumber becomes HSENumber
                    // and Rank becomes Responsibility. PstId is set on the view model itself.
                    HseAssessment = new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE
                    {
                        AssessmentDate = _defectScheduleTaskEntity.RiskDate,
                        ControlRequired = _defectScheduleTaskEntity.VesselTaskRiskControlsRequired,
                        DhrId = _defectScheduleTaskEntity.HsvId,
                        HSEHazard = _defectScheduleTaskEntity.VesselTaskRiskHazard,
                        HSEImpact = _defectScheduleTaskEntity.Impact,
                        HSEImpactId = _defectScheduleTaskEntity.ImpactId,
                        HSELikelihood = _defectScheduleTaskEntity.Likelihood,
                        HSELikelihoodId = _defectScheduleTaskEntity.LikelehoodId,
                        HSENumber = _defectScheduleTaskEntity.VesselTaskRiskNumber,
                        Responsibility = _defectScheduleTaskEntity.Rank,
                        RnkId = _defectScheduleTaskEntity.RnkId,
                        VesId = _defectScheduleTaskEntity.VesId
                    }, NavigationContext, false)
                    {
                        PstId = _defectScheduleTaskEntity.PstId
                    };
                    HseAssessment.SetStartMarkDirty();
                }

                // Runs after HseAssessment is assigned, because GetDropDownValues fills the lists
                // only when HseAssessment is not null.
                await GetDropDownValues();

                // The handler is attached to the instance made in this refresh, so any property
                // change re-checks CanAdd.
                HseAssessment.PropertyChanged += (sender, e) =>
                    {
                        RaiseCommandChanges();
                    };
            }
        }

        RelayCommand _addCommand;

        /// <summary>
        /// Created on first access; the view cannot execute it until CanAdd returns true.
        /// </summary>
        public RelayCommand AddCommand { get { return _addCommand ?? (_addCommand = new RelayCommand(AddHseAssessment, CanAdd)); } }

        /// <summary>
        /// Does nothing until AddCommand has been read at least once.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if(_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Uses the same token and busy handling as other loads. After a cancel or an empty result,
        /// both lists keep their previous values.
        /// </summary>
        async Task GetDropDownValues()
        {
            ReleaseCurrentCancelationToken();
            var canceltoken = CreateCurrentCancelationToken();

            List<HseRiskType> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetHSETypes(canceltoken);
            }
            catch (OperationCanceledException)
            {
                //Do nothing when cancel
            }
            finally
            {
                RemoveIsBusy();
            }

            // Both lists come from one GetHSETypes call, split by comparing HseType with the
            // enum's integer value.
            if (result != null && result.Any() && HseAssessment != null)
            {
                ImpactList = result.Where(x => x.HseType == (int)HSETypeEnum.Impact).ToList();
                LikelihoodList = result.Where(x => x.HseType == (int)HSETypeEnum.Impact).ToList();
            }
        }

        bool CanAdd()
        {
            // An untouched form, whether new or a fresh copy, keeps Add disabled until a property
            // makes the assessment dirty.
            return HseAssessment != null && HseAssessment.IsDirty;
        }

        void AddHseAssessment()
        {
            // If validation fails, nothing is sent and the popup stays open.
            if (HseAssessment != null && HseAssessment.Validate())
            {
                if (!string.IsNullOrWhiteSpace(_popUpOrigin))
                {
                    if (_popUpOrigin.Equals(@"HSEStepOrigin"))
                    {
                        // Receivers registered with the "HSEStepOrigin" token get the entity that
                        // HseAssessment wraps.
                        Messenger.Default.Send(HseAssessment.Entity, "HSEStepOrigin");
                    }
                    else if (_popUpOrigin.Equals(@"AdditionalJobOrigin"))
                    {
                        // Receivers on this token get a separate view model, built on a blank
                        // entity with each property copied, including PstId and the risk fields.
                        // They do not get the popup's own HseAssessment.
                        DefectReportWorkOrderHSEViewModel hseAssessmentAdded = new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE(), NavigationContext, false)
                        {
                            AssessmentDate = HseAssessment.AssessmentDate,
                            ControlRequired = HseAssessment.ControlRequired,
                            DhrId = HseAssessment.DhrId,
                            DrwId = HseAssessment.DrwId,
                            HSEHazard = HseAssessment.HSEHazard,
                            HSEImpact = HseAssessment.HSEImpact,
                            HSEImpactId = HseAssessment.HSEImpactId,
                            HSELikelihood = HseAssessment.HSELikelihood,
                            HSELikelihoodId = HseAssessment.HSELikelihoodId,
                            HSENumber = HseAssessment.HSENumber,
                            IsDeleted = HseAssessment.IsDeleted,
                            PstId = HseAssessment.PstId,
                            Responsibility = HseAssessment.Responsibility,
                            RiskColor = HseAssessment.RiskColor,
                            RiskLevel = HseAssessment.RiskLevel,
                            RiskLevelDescription = HseAssessment.RiskLevelDescription,
                            RnkId = HseAssessment.RnkId,
                            VesId = HseAssessment.VesId
                        };

                        Messenger.Default.Send(hseAssessmentAdded, "AdditionalJobOrigin");
                    }
                }

                // Runs whenever validation passes, even if the origin matched neither token and no
                // message was sent.
                CloseAfterSave();
            }

        }

        public override void Cleanup()
        {
            // Drops the references to the records passed in, so they are not kept for a later
            // refresh.
            if (_defectHSEEntity != null)
                _defectHSEEntity = null;
            if (_defectScheduleTaskEntity != null)
                _defectScheduleTaskEntity = null;
            if (_addCommand != null)
                _addCommand = null;
            if (ImpactList != null)
            {
                ImpactList.Clear();
                ImpactList = null;
            }
            if (LikelihoodList != null)
            {
                LikelihoodList.Clear();
                LikelihoodList = null;
            }
            if (HseAssessment != null)
            {
                // HseAssessment is cleaned up before being set to null; it is the instance the
                // PropertyChanged handler was attached to.
                HseAssessment.Cleanup();
                HseAssessment = null;
            }

            base.Cleanup();
        }
    }
}

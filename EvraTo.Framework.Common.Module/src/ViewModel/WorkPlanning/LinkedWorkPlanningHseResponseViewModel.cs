/*
 * Wraps a LinkedWorkPlanningHseResponse entity as a bindable view model for an HSE risk assessment
 * linked to work planning, and opens the HSE assessment screen to view or edit it. Entity-backed
 * properties write straight through to the entity, mark it dirty on real changes and call optional
 * partial hooks. The risk level, color and description are held in fields beside the entity. The
 * view and edit commands copy the current values into a fresh ScheduleTaskHSERiskViewModel and
 * pass it through planned-maintenance navigation. When built with a work-plan id and callback, the
 * instance listens on a messenger token built from its ID, copies returned HSE data back into
 * itself, and stops listening in Cleanup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class LinkedWorkPlanningHseResponseViewModel : BaseEntityWrapper<LinkedWorkPlanningHseResponse>
    {
        #region Private Fields

        /// <summary>
        /// Callback passed on as OnHseAddedOrLinked when editing; it is stored as given and never
        /// invoked here, and is null unless the four-argument constructor supplied it.
        /// </summary>
        private Action<bool> _onHseUpdated;
        /// <summary>
        /// Work-plan id sent as SourceId when editing; a non-blank value also switches IsFinalSave
        /// on in EditHse.
        /// </summary>
        private string _ppwId;

        /// <summary>
        /// Display-only risk state kept beside the entity; changing it never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private int _riskLevel;
        private KPI _riskColor;
        private string _riskLevelDescription;

        /// <summary>
        /// Created on first access to the matching command property and reset to null in Cleanup.
        /// </summary>
        private RelayCommand _viewHseCommand;
        private RelayCommand _editHseCommand;

        #endregion Private Fields

        #region Properties

        #region For LinkedWorkPlanningHse

        /// <summary>
        /// Pass-through to Entity.HsvId; with no entity, get returns null and set does nothing, not
        /// even a change notification.
        /// </summary>
        public string HsvId
        {
            get { return Entity == null ? null : Entity.HsvId; }
            set
            {
                if (Entity == null) return;
                // The Changing hook receives the value by ref and may replace it before the
                // comparison; with no partial implementation the call does nothing.
                OnHsvIdChanging(ref value);
                // Dirty marking and the Changed hook run only when the stored value actually
                // differs, so writing the same id twice marks dirty once.
                if (!Equals(Entity.HsvId, value))
                {
                    Entity.HsvId = value;
                    AddConditionalIsDirty();
                    OnHsvIdChanged();
                }
                // Raised whether or not the value changed, so every set on a present entity
                // notifies bindings.
                RaisePropertyChanged(() => HsvId);
            }
        }

        /// <summary>
        /// Same pass-through pattern as HsvId; Rank is the rank description paired with RankId.
        /// </summary>
        public string Rank
        {
            get { return Entity == null ? null : Entity.Rank; }
            set
            {
                if (Entity == null) return;
                OnRankChanging(ref value);
                if (!Equals(Entity.Rank, value))
                {
                    Entity.Rank = value;
                    AddConditionalIsDirty();
                    OnRankChanged();
                }
                RaisePropertyChanged(() => Rank);
            }
        }

        public string RankId
        {
            get { return Entity == null ? null : Entity.RankId; }
            set
            {
                if (Entity == null) return;
                OnRankIdChanging(ref value);
                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                    OnRankIdChanged();
                }
                RaisePropertyChanged(() => RankId);
            }
        }

        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity == null) return;
                OnVesIdChanging(ref value);
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        public string TaskName
        {
            get { return Entity == null ? null : Entity.TaskName; }
            set
            {
                if (Entity == null) return;
                OnTaskNameChanging(ref value);
                if (!Equals(Entity.TaskName, value))
                {
                    Entity.TaskName = value;
                    AddConditionalIsDirty();
                    OnTaskNameChanged();
                }
                RaisePropertyChanged(() => TaskName);
            }
        }

        /// <summary>
        /// Equals compares the boxed nullable values, so two nulls count as equal and clearing an
        /// already empty number leaves the entity clean.
        /// </summary>
        public int? VesselTaskRiskNumber
        {
            get { return Entity == null ? null : Entity.VesselTaskRiskNumber; }
            set
            {
                if (Entity == null) return;
                OnVesselTaskRiskNumberChanging(ref value);
                if (!Equals(Entity.VesselTaskRiskNumber, value))
                {
                    Entity.VesselTaskRiskNumber = value;
                    AddConditionalIsDirty();
                    OnVesselTaskRiskNumberChanged();
                }
                RaisePropertyChanged(() => VesselTaskRiskNumber);
            }
        }

        /// <summary>
        /// Same pass-through pattern; a null date on both sides is treated as unchanged.
        /// </summary>
        public DateTime? RiskDate
        {
            get { return Entity == null ? null : Entity.RiskDate; }
            set
            {
                if (Entity == null) return;
                OnRiskDateChanging(ref value);
                if (!Equals(Entity.RiskDate, value))
                {
                    Entity.RiskDate = value;
                    AddConditionalIsDirty();
                    OnRiskDateChanged();
                }
                RaisePropertyChanged(() => RiskDate);
            }
        }

        public string VesselTaskRiskHazard
        {
            get { return Entity == null ? null : Entity.VesselTaskRiskHazard; }
            set
            {
                if (Entity == null) return;
                OnVesselTaskRiskHazardChanging(ref value);
                if (!Equals(Entity.VesselTaskRiskHazard, value))
                {
                    Entity.VesselTaskRiskHazard = value;
                    AddConditionalIsDirty();
                    OnVesselTaskRiskHazardChanged();
                }
                RaisePropertyChanged(() => VesselTaskRiskHazard);
            }
        }

        public string Impact
        {
            get { return Entity == null ? null : Entity.Impact; }
            set
            {
                if (Entity == null) return;
                OnImpactChanging(ref value);
                if (!Equals(Entity.Impact, value))
                {
                    Entity.Impact = value;
                    AddConditionalIsDirty();
                    OnImpactChanged();
                }
                RaisePropertyChanged(() => Impact);
            }
        }

        public string Likelihood
        {
            get { return Entity == null ? null : Entity.Likelihood; }
            set
            {
                if (Entity == null) return;
                OnLikelihoodChanging(ref value);
                if (!Equals(Entity.Likelihood, value))
                {
                    Entity.Likelihood = value;
                    AddConditionalIsDirty();
                    OnLikelihoodChanged();
                }
                RaisePropertyChanged(() => Likelihood);
            }
        }

        public string VesselTaskRiskControlsRequired
        {
            get { return Entity == null ? null : Entity.VesselTaskRiskControlsRequired; }
            set
            {
                if (Entity == null) return;
                OnVesselTaskRiskControlsRequiredChanging(ref value);
                if (!Equals(Entity.VesselTaskRiskControlsRequired, value))
                {
                    Entity.VesselTaskRiskControlsRequired = value;
                    AddConditionalIsDirty();
                    OnVesselTaskRiskControlsRequiredChanged();
                }
                RaisePropertyChanged(() => VesselTaskRiskControlsRequired);
            }
        }

        /// <summary>
        /// ImpactId and LikelihoodId hold keys from HSEImpactAndLiklihoodType, which SetRiskLevel
        /// compares against; Impact and Likelihood hold the matching display text.
        /// </summary>
        public string ImpactId
        {
            get { return Entity == null ? null : Entity.ImpactId; }
            set
            {
                if (Entity == null) return;
                OnImpactIdChanging(ref value);
                if (!Equals(Entity.ImpactId, value))
                {
                    Entity.ImpactId = value;
                    AddConditionalIsDirty();
                    OnImpactIdChanged();
                }
                RaisePropertyChanged(() => ImpactId);
            }
        }

        public string LikelihoodId
        {
            get { return Entity == null ? null : Entity.LikelihoodId; }
            set
            {
                if (Entity == null) return;
                OnLikelihoodIdChanging(ref value);
                if (!Equals(Entity.LikelihoodId, value))
                {
                    Entity.LikelihoodId = value;
                    AddConditionalIsDirty();
                    OnLikelihoodIdChanged();
                }
                RaisePropertyChanged(() => LikelihoodId);
            }
        }

        #endregion For LinkedWorkPlanningHse

        /// <summary>
        /// Set from MvvmLight raises PropertyChanged only when the new value differs from the
        /// field.
        /// </summary>
        public int RiskLevel
        {
            get { return _riskLevel; }
            set { Set(() => RiskLevel, ref _riskLevel, value); }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        public string RiskLevelDescription
        {
            get { return _riskLevelDescription; }
            set { Set(() => RiskLevelDescription, ref _riskLevelDescription, value); }
        }

        /// <summary>
        /// The lazily created command opens the HSE assessment read-only; see ViewHse.
        /// </summary>
        public RelayCommand ViewHseCommand
        {
            get { return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse)); }
        }

        /// <summary>
        /// The lazily created command opens the HSE assessment for editing with work-plan source
        /// data; see EditHse.
        /// </summary>
        public RelayCommand EditHseCommand
        {
            get { return _editHseCommand ?? (_editHseCommand = new RelayCommand(EditHse)); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Wraps a brand-new empty entity; OnCreated runs before OnInitialised, and
        /// isStartMarkingDirty is forwarded to the base wrapper unchanged.
        /// </summary>
        public LinkedWorkPlanningHseResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedWorkPlanningHseResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a loaded entity.
        /// </summary>
        public LinkedWorkPlanningHseResponseViewModel(LinkedWorkPlanningHseResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Adds the work-plan id and callback on top of the loaded-entity constructor, which runs
        /// first and calls OnInitialised before these fields are set.
        /// </summary>
        public LinkedWorkPlanningHseResponseViewModel(LinkedWorkPlanningHseResponse entity, INavigationContext context, string ppwId, Action<bool> onHseUpdated)
                : this(entity, context)
        {
            _ppwId = ppwId;
            _onHseUpdated = onHseUpdated;

            // The token ID + "LinkHse" scopes delivery so only messages sent with that exact token
            // reach UpdateHseItem; EditHse passes the same ID as ParentId, and the registration
            // stays until Cleanup removes it.
            Messenger.Default.Register<ScheduleTaskHSERiskViewModel>(this, ID + "LinkHse", UpdateHseItem);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Maps the Impact and Likelihood keys onto a three-by-three matrix giving level, color and
        /// description; if either key is blank, or matches none of the nine pairs, the current risk
        /// values are left as they were.
        /// </summary>
        private void SetRiskLevel()
        {
            if (!string.IsNullOrWhiteSpace(ImpactId) && !string.IsNullOrWhiteSpace(LikelihoodId))
            {
                // Each pair is tested by its own if rather than else-if; with distinct Low, Medium
                // and High keys only one block can match, so order does not change the result.
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    RiskLevelDescription = "1. Low Risk : Acceptable";
                    RiskLevel = 1;
                    RiskColor = KPI.KPI_0;
                }
                // The matrix is symmetric: Low with Medium in either order gives level 2 and
                // KPI_1, and Low with High gives level 3 like Medium with Medium.
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
                    RiskLevel = 2;
                    RiskColor = KPI.KPI_1;
                }
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    RiskLevelDescription = "3. Medium Risk : Action required";
                    RiskLevel = 3;
                    RiskColor = KPI.KPI_5;
                }
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
                    RiskLevel = 2;
                    RiskColor = KPI.KPI_1;
                }

                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    RiskLevelDescription = "3. Medium Risk : Action required";
                    RiskLevel = 3;
                    RiskColor = KPI.KPI_5;
                }

                // Example: ImpactId Medium and LikelihoodId High give "4. Medium to High",
                // RiskLevel 4 and KPI_5, the same color used for level 3.
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    RiskLevelDescription = "4. Medium to High : Action required";
                    RiskLevel = 4;
                    RiskColor = KPI.KPI_5;
                }

                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    RiskLevelDescription = "3. Medium Risk : Action required";
                    RiskLevel = 3;
                    RiskColor = KPI.KPI_5;
                }

                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    RiskLevelDescription = "4. Medium to High : Action required";
                    RiskLevel = 4;
                    RiskColor = KPI.KPI_5;
                }

                // Only the High and High pair reaches level 5 and KPI_6.
                if (ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && LikelihoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    RiskLevelDescription = "5. High Risk : Unacceptable";
                    RiskLevel = 5;
                    RiskColor = KPI.KPI_6;
                }
            }
        }

        #endregion

        #region Commnad methods

        /// <summary>
        /// Builds a new, separate ScheduleTaskHSERiskViewModel from the current values, so edits
        /// made on the target screen do not touch this entity until UpdateHseItem copies them back.
        /// </summary>
        private ScheduleTaskHSERiskViewModel TransformObjectToScheduleTaskHSERisk()
        {
            // PstId is forced to null and TaskName is not copied; SelectedRank wraps the current
            // RankId and Rank in a scroll item so the rank value travels both as plain fields and
            // as a selection object.
            return new ScheduleTaskHSERiskViewModel(NavigationContext, false)
            {
                VesselTaskRiskNumber = VesselTaskRiskNumber,
                VesId = VesId,
                PstId = null,
                VesselTaskRiskControlsRequired = VesselTaskRiskControlsRequired,
                VesselTaskRiskHazard = VesselTaskRiskHazard,

                ImpactId = ImpactId,
                Impact = Impact,
                LikelehoodId = LikelihoodId,
                Likelihood = Likelihood,
                Rank = Rank,
                RnkId = RankId,
                SelectedRank = new BaseScrollItem<SearchCrewRankResponse>
                {
                    Entity = new SearchCrewRankResponse
                    {
                        RankId = RankId,
                        RankDescription = Rank
                    }
                },
                RiskLevelDescription = RiskLevelDescription,
                RiskLevel = RiskLevel,
                RiskColor = RiskColor,
                RiskDate = RiskDate,
                HsvId = HsvId
            };
        }

        /// <summary>
        /// Navigates with IsInViewMode set and no source, callback or ParentId, so no result is
        /// routed back to this instance.
        /// </summary>
        private void ViewHse()
        {
            var data = TransformObjectToScheduleTaskHSERisk();

            // ScheduleTaskId is null here, whereas EditHse passes an empty string.
            var param = new PMSNavigationParameter
            {
                VesselId = VesId,
                ScheduleTaskId = null,
                SharedObject = data,
                IsInViewMode = true,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, param);
        }

        /// <summary>
        /// Navigates in edit mode carrying the work-plan source, the stored callback and this
        /// instance's ID as ParentId.
        /// </summary>
        private void EditHse()
        {
            var data = TransformObjectToScheduleTaskHSERisk();

            // When the instance came from a constructor without ppwId, SourceId and
            // OnHseAddedOrLinked are null and IsFinalSave is false.
            var param = new PMSNavigationParameter
            {
                VesselId = VesId,
                ScheduleTaskId = string.Empty,
                SourceId = _ppwId,
                SourceTypeId = EnumsHelper.GetKeyValue(HSESource.WorkPlanning),
                IsFinalSave = !string.IsNullOrWhiteSpace(_ppwId),
                OnHseAddedOrLinked = _onHseUpdated,
                ParentId = ID,
                SharedObject = data,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHseAssessment(NavigationContext, param);
        }

        /// <summary>
        /// Message handler registered in the four-argument constructor; it copies each field of the
        /// returned HSE view model through the public setters, so real changes mark the entity
        /// dirty and raise notifications.
        /// </summary>
        private void UpdateHseItem(ScheduleTaskHSERiskViewModel scheduleTaskHSE)
        {
            // A null message is ignored and leaves every value unchanged.
            if (scheduleTaskHSE != null)
            {
                // VesId is not among the copied fields, so the vessel stays as it was before
                // editing.
                RankId = scheduleTaskHSE.RnkId;
                Rank = scheduleTaskHSE.Rank;
                RiskDate = scheduleTaskHSE.RiskDate;
                VesselTaskRiskControlsRequired = scheduleTaskHSE.VesselTaskRiskControlsRequired;
                VesselTaskRiskHazard = scheduleTaskHSE.VesselTaskRiskHazard;
                VesselTaskRiskNumber = scheduleTaskHSE.VesselTaskRiskNumber;
                ImpactId = scheduleTaskHSE.ImpactId;
                Impact = scheduleTaskHSE.Impact;
                // The source spells this property LikelehoodId; it maps onto LikelihoodId here.
                LikelihoodId = scheduleTaskHSE.LikelehoodId;
                Likelihood = scheduleTaskHSE.Likelihood;
                TaskName = scheduleTaskHSE.TaskName;
                HsvId = scheduleTaskHSE.HsvId;
                // The risk level, color and description are taken as sent, not recomputed from the
                // new Impact and Likelihood keys.
                RiskLevelDescription = scheduleTaskHSE.RiskLevelDescription;
                RiskLevel = scheduleTaskHSE.RiskLevel;
                RiskColor = scheduleTaskHSE.RiskColor;
                RiskDate = scheduleTaskHSE.RiskDate;
            }
        }

        #endregion Commnad methods

        #region Counstructor,Cleanup

        /// <summary>
        /// Drops the cached commands so a later access builds new ones, removes the messenger
        /// handler, then lets the base wrapper clean up.
        /// </summary>
        public override void Cleanup()
        {
            _viewHseCommand = null;
            _editHseCommand = null;

            // Must use the same token and handler as the registration, or the messenger would keep
            // delivering to this instance; unregistering a view model that never registered simply
            // finds nothing to remove.
            Messenger.Default.Unregister<ScheduleTaskHSERiskViewModel>(this, ID + "LinkHse", UpdateHseItem);

            base.Cleanup();
        }

        #endregion Counstructor,Cleanup
        /// <summary>
        /// Optional extension points called by the property setters; each Changing hook can rewrite
        /// the incoming value by ref, each Changed hook runs only after a real change, and any hook
        /// left unimplemented does nothing.
        /// </summary>
        partial void OnHsvIdChanging(ref string value);
        partial void OnHsvIdChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnTaskNameChanging(ref string value);
        partial void OnTaskNameChanged();
        partial void OnVesselTaskRiskNumberChanging(ref int? value);
        partial void OnVesselTaskRiskNumberChanged();
        partial void OnRiskDateChanging(ref DateTime? value);
        partial void OnRiskDateChanged();
        partial void OnVesselTaskRiskHazardChanging(ref string value);
        partial void OnVesselTaskRiskHazardChanged();
        partial void OnImpactChanging(ref string value);
        partial void OnImpactChanged();
        partial void OnLikelihoodChanging(ref string value);
        partial void OnLikelihoodChanged();
        partial void OnVesselTaskRiskControlsRequiredChanging(ref string value);
        partial void OnVesselTaskRiskControlsRequiredChanged();
        partial void OnImpactIdChanging(ref string value);
        partial void OnImpactIdChanged();
        partial void OnLikelihoodIdChanging(ref string value);
        partial void OnLikelihoodIdChanged();
    }
}

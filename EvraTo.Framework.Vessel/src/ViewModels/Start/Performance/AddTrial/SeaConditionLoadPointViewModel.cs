/*
 * Represents one load point of a sea trial, which always holds two run view models for run slots 1
 * and 2. The runs report selection changes, speed changes and command changes through delegates
 * wired in the constructor. In response, the load point updates its own applicability and
 * percentage, writes averaged speeds back into each run and broadcasts change messages on the
 * default messenger. Validity combines the percentage rule with every run's own validation, and
 * Cleanup detaches the outward callback before releasing the runs.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial
{
    public class SeaConditionLoadPointViewModel : BaseViewModel
    {
        /// <summary>
        /// Outward callback fired whenever a run or this load point changes; it is set to null in
        /// Cleanup, so invocations go through the null check in RaiseCommandChanges.
        /// </summary>
        public Action RaiseCommandChanged;
        #region Private Fields
        private int _loadPointIndex;
        private bool _isLoadPointApplicable;
        private int? _loadPointPercentage;
        private SpecialisedObservableCollection<SeaConditionRunViewModel> _runsList;
        #endregion
        #region Public Properties

        public int LoadPointIndex
        {
            get { return _loadPointIndex; }
            set { Set(() => LoadPointIndex, ref _loadPointIndex, value); }
        }

        public bool IsLoadPointApplicable
        {
            get { return _isLoadPointApplicable; }
            set { Set(() => IsLoadPointApplicable, ref _isLoadPointApplicable, value); }
        }

        public int? LoadPointPercentage
        {
            get { return _loadPointPercentage; }
            set
            {
                // Set returns true only when the stored value actually changes, so assigning the
                // same percentage sends no change messages.
                if (Set(() => LoadPointPercentage, ref _loadPointPercentage, value))
                {
                    OnLoadPointDetailsChanged();
                }

            }
        }

        public SpecialisedObservableCollection<SeaConditionRunViewModel> RunsList
        {
            get { return _runsList; }
            set { Set(() => RunsList, ref _runsList, value); }
        }



        #endregion

        #region Constructors
        public SeaConditionLoadPointViewModel(INavigationContext context, List<VesselPerformanceTrialLoadPointDetail> runsList) : base(context)
        {
            RunsList = new SpecialisedObservableCollection<SeaConditionRunViewModel>(NavigationContext);

            // Exactly two runs are created whatever the supplied list holds. A slot with no detail
            // whose RunNo matches gets an empty sea-condition list and starts not applicable. If
            // two details share a RunNo, only the first is used, and a null list makes Where
            // throw.
            for (int runSlot = 1; runSlot <= 2; runSlot++)
            {
                var run = runsList.Where(x => x.RunNo == runSlot).FirstOrDefault();
                // When no detail matched, RunIndex falls back to the loop slot, so the two runs
                // are always indexed 1 and 2.
                var runViewModel = new SeaConditionRunViewModel(NavigationContext, run?.VesselPerformanceTrialSeaConditionDetails ?? new List<VesselPerformanceTrialSeaConditionDetail>())
                {
                    RunIdentifier = run?.LpdId,
                    RunIndex = run?.RunNo == null ? runSlot : Convert.ToInt16(run.RunNo),
                    IsRunApplicable = (run != null)
                };
                runViewModel.IsRunSelectionChangedAction = OnRunSelectionChanged;
                // Both handlers are added to one multicast delegate, so a single invocation of
                // CalculateAverageAction recomputes both averages.
                runViewModel.CalculateAverageAction += CalculateAverageSpeedOverGround;
                runViewModel.CalculateAverageAction += CalculateAverageSpeedOverWater;
                runViewModel.RaiseCommandChanged += RaiseCommandChanges;
                RunsList.Add(runViewModel);
            }
            AddValidations();
        }
        #endregion
        public override bool IsValid
        {
            get
            {
                bool isRunsValid = true;
                // Validate is evaluated before the && so every run is validated even after an
                // earlier one fails.
                foreach (var run in RunsList)
                {
                    isRunsValid = run.Validate() && isRunsValid;
                }
                return base.IsValid && isRunsValid;
            }
        }
        private void RaiseCommandChanges()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
        }
        /// <summary>
        /// Applicability is recomputed first because the percentage reset, the averages and the
        /// percentage validation all read it.
        /// </summary>
        private void OnRunSelectionChanged()
        {
            IsLoadPointApplicable = RunsList != null && RunsList.Any(x => x.IsRunApplicable);
            if (!IsLoadPointApplicable)
            {
                LoadPointPercentage = null; // Reset when not applicable for any run within the load point                
            }
            // Raised explicitly because Set raises nothing when the percentage was already null or
            // remains unchanged.
            RaisePropertyChanged(() => LoadPointPercentage);
            CalculateAverageSpeedOverGround();
            CalculateAverageSpeedOverWater();
            OnLoadPointDetailsChanged();
            Messenger.Default.Send("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
            RaiseCommandChanges();
        }
        private void OnLoadPointDetailsChanged()
        {
            // The message carries the navigation context ID, or an empty string when there is no
            // context.
            Messenger.Default.Send(new EntityChangedMessage<SeaConditionLoadPointViewModel>(this, EvraTo.Framework.Common.Messaging.ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
            Messenger.Default.Send("RefreshAddTrialPreviousPerformanceToken", "RefreshAddTrialPreviousPerformanceToken");
            RaiseCommandChanges();
        }

        private void CalculateAverageSpeedOverGround()
        {
            if (RunsList != null && RunsList.Any())
            {
                // The Any guard keeps the division below from dividing by zero.
                if (RunsList.Any(x => x.IsRunApplicable))
                {
                    // A null speed counts as 0 but still counts in the divisor. For example,
                    // speeds of 12.4 and 13.0 average to 12.7, while 12.4 and null average to 6.2.
                    // If only run 1 is applicable at 12.4, it gets 12.4 and run 2 gets 0.
                    var averageSpeedOverGround = RunsList.Sum(x => x.IsRunApplicable ? (x.SpeedOverGround.ParameterValue ?? 0) : 0) / RunsList.Count(x => x.IsRunApplicable);
                    RunsList.Where(x => x.IsRunApplicable).ToList().ForEach(x => x.AvgSpeedOverGround.ParameterValue = averageSpeedOverGround);
                    RunsList.Where(x => !x.IsRunApplicable).ToList().ForEach(x => x.AvgSpeedOverGround.ParameterValue = default(decimal));
                }
                else
                {
                    RunsList.ToList().ForEach(x => x.AvgSpeedOverGround.ParameterValue = null);
                }
            }
        }

        private void CalculateAverageSpeedOverWater()
        {
            if (RunsList != null && RunsList.Any())
            {
                if (RunsList.Where(x => x.IsRunApplicable).Any())
                {
                    var averageSpeedOverWater = RunsList.Sum(x => x.IsRunApplicable ? (x.SpeedOverWater.ParameterValue ?? 0) : 0) / RunsList.Count(x => x.IsRunApplicable);
                    RunsList.Where(x => x.IsRunApplicable).ToList().ForEach(x => x.AvgSpeedOverWater.ParameterValue = averageSpeedOverWater);
                    // Non-applicable runs get null for the water average, whereas the ground
                    // average sets them to 0.
                    RunsList.Where(x => !x.IsRunApplicable).ToList().ForEach(x => x.AvgSpeedOverWater.ParameterValue = null);
                }
                else
                {
                    // No run applicable, so every run's average is cleared to null.
                    RunsList.ToList().ForEach(x => x.AvgSpeedOverWater.ParameterValue = null);
                }
            }
        }

        private void AddValidations()
        {
            // The rule applies only to an applicable load point, which needs a non-null, non-zero
            // percentage of at most 9999. A load point that is not applicable always passes.
            AddPropertyValidation(() => LoadPointPercentage, () =>
              {
                  if (IsLoadPointApplicable)
                  {
                      if (!LoadPointPercentage.HasValue)
                      {
                          return "Percentage cannot be less than or equal to zero for applicable load points.";
                      }
                      else if (LoadPointPercentage.Value.Equals(default(int)))
                      {
                          return "Percentage cannot be less than or equal to zero for applicable load points.";
                      }
                      else if (LoadPointPercentage.HasValue && LoadPointPercentage.Value > 9999)
                      {
                          return string.Format("Value exceeds {0}.", 9999);
                      }
                  }
                  return null;
              });
        }
        public void ResetSeaTrialPropertiesFromRuns()
        {
            if (RunsList != null && RunsList.Any(x => x.IsRunApplicable))
            {
                // Only applicable runs are reset, and the others keep their values.
                RunsList.Where(x => x.IsRunApplicable).ForEach(x => x.ResetRun());
            }
        }
        public override void Cleanup()
        {
            // The callback is cleared before the runs are cleaned up, so nothing raised during run
            // cleanup reaches an outside subscriber. The methods above null-check RunsList because
            // it becomes null here.
            RaiseCommandChanged = null;
            if (RunsList != null)
            {
                RunsList.Cleanup();
                RunsList = null;
            }
            base.Cleanup();
        }
    }
}

/*
 * Groups the per-cylinder view models for one trial run, exposing the run's identifier, position
 * and applicability, and combining validation across cylinders. The constructor adds the main
 * engine trial cylinder rules to each cylinder whose own IsRunApplicable is set. It then wraps the
 * list in an observable collection bound to the navigation context, and a null list yields an
 * empty collection. Cleanup cleans up and releases that collection before base cleanup.
 */
using System.Collections.Generic;

using Microsoft.Practices.ObjectBuilder2;

using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class VesPerformanceTrialCylinderLoadPointViewModel : BaseViewModel
    {
        private string _runIdentifier;
        private int _runIndex;
        private bool _isRunApplicable;
        private SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel> _cylinderList;


        /// <summary>
        /// Plain auto-property, so changing it raises no property notification.
        /// </summary>
        public int CylinderNumber { get; set; }

        public string RunIdentifier
        {
            get
            {
                return _runIdentifier;
            }
            set
            {
                Set(() => RunIdentifier, ref _runIdentifier, value);
            }
        }
        public int RunIndex
        {
            get
            {
                return _runIndex;
            }
            set
            {
                Set(() => RunIndex, ref _runIndex, value);
            }
        }
        public bool IsRunApplicable
        {
            get
            {
                return _isRunApplicable;
            }
            set
            {
                Set(() => IsRunApplicable, ref _isRunApplicable, value);
            }
        }
        public SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel> CylinderList
        {
            get
            {
                return _cylinderList;
            }
            set
            {
                Set(() => CylinderList, ref _cylinderList, value);
            }
        }

        public override bool IsValid
        {
            get
            {
                bool isValid = true;
                // Validate runs on every cylinder even after one has failed, because the call sits
                // before the && and is never short-circuited. Example: results true, false, true
                // give isValid false, and all three cylinders have been validated.
                CylinderList.ForEach
                    (cylinder =>
                    {
                        isValid = cylinder.Validate() && isValid;
                    }
                    );

                // The cylinder result is combined with base validity, so errors on the run itself
                // also make it invalid.
                return base.IsValid && isValid;
            }
        }
        public VesPerformanceTrialCylinderLoadPointViewModel(INavigationContext context,
            List<VesPerformanceTrialCylinderViewModel> cylinders) : base(context)
        {
            if (cylinders != null)
            {
                cylinders.ForEach(cylinder =>
                {
                    // Only cylinders flagged applicable for the run receive the extra rules, and
                    // the others keep whatever rules they already have.
                    if (cylinder.IsRunApplicable)
                    {
                        cylinder.AddMainEngineTrialCylinderValidations();
                    }
                });
                CylinderList = new SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel>(NavigationContext, cylinders);
            }
            else
            {
                CylinderList = new SpecialisedObservableCollection<VesPerformanceTrialCylinderViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (_cylinderList != null)
            {
                _cylinderList.Cleanup();
                _cylinderList = null;
            }

            base.Cleanup();
        }
    }
}

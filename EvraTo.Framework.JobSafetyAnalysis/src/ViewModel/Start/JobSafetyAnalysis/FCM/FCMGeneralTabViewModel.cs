/*
 * Presents the "GENERAL" tab for one hazard. The view binds to a HazardsDetailViewModel that the
 * caller passes in rather than one the tab creates, so edits land on an object the caller also
 * holds. The parameterless constructor serves the designer: in design mode it fills a sample
 * hazard with a selected likelihood, severity and risk factor and a six-row risk matrix. Cleanup
 * cleans up the shared object, then drops the reference before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.FCM
{
    public class FCMGeneralTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {
    #region Constructors
        public FCMGeneralTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject) : base(context, "GENERAL", true, true)
        {
            // Stored as given; a null sharedObject is accepted here, and Cleanup checks for null
            // before touching it.
            this.SharedObject = sharedObject;
        }

        /// <summary>
        /// Design-time constructor using a design navigation context; outside design mode it leaves
        /// SharedObject null.
        /// </summary>
        public FCMGeneralTabViewModel() : base(NavigationContext.DesignContext(), "GENERAL", false)
        {
            if (this.IsInDesignMode)
            {
                this.SharedObject = new HazardsDetailViewModel(new HazardsDetail() { HazardDescription = "Test description.", HazardConsequences = "Test consequences.", HazardControls = "Test controls." }, NavigationContext.DesignContext());
                // The likelihood and severity selections are created empty and then given
                // descriptions, which the view shows as the chosen pair.
                this.SharedObject.SelectedLikelihood = new RiskTypeViewModel();
                this.SharedObject.SelectedLikelihood.LikelihoodDescription = "1. Very Unlikely";
                this.SharedObject.SelectedSeverity = new RiskTypeViewModel();
                this.SharedObject.SelectedSeverity.SeverityDescription = "3. Severe";
                this.SharedObject.RiskFactorColor = Common.Model.KPI.Poor;
                this.SharedObject.SelectedRiskFactor = new RiskTypeViewModel() { RiskFactorDescription = "1. Very low" };
                // Sample matrix with one row per likelihood description, each row holding a short
                // code in six severity columns from Minor to Disaster.
                this.SharedObject.RiskMatrix = new Common.ViewModel.SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();
                // The first row's Severe cell is marked selected, matching the "Very Unlikely"
                // likelihood and "Severe" severity set above, so the design view shows one
                // highlighted cell.
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Very Unlikely",
                    Minor = new RiskTypeViewModel() { ShortCode = "V.L" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "V.L" },
                    Severe = new RiskTypeViewModel() { ShortCode = "L", IsSelected = true },
                    Major = new RiskTypeViewModel() { ShortCode = "L" },
                    Critical = new RiskTypeViewModel() { ShortCode = "L" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "M" }
                });
                // Rows appear in the order they are added, so reordering these calls reorders the
                // sample grid.
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Unlikely",
                    Minor = new RiskTypeViewModel() { ShortCode = "V.L" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "L" },
                    Severe = new RiskTypeViewModel() { ShortCode = "M" },
                    Major = new RiskTypeViewModel() { ShortCode = "M" },
                    Critical = new RiskTypeViewModel() { ShortCode = "M" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "M" }
                });
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Remote",
                    Minor = new RiskTypeViewModel() { ShortCode = "L" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "M" },
                    Severe = new RiskTypeViewModel() { ShortCode = "M" },
                    Major = new RiskTypeViewModel() { ShortCode = "S" },
                    Critical = new RiskTypeViewModel() { ShortCode = "S" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "S" }
                });
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Occasional",
                    Minor = new RiskTypeViewModel() { ShortCode = "L" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "M" },
                    Severe = new RiskTypeViewModel() { ShortCode = "S" },
                    Major = new RiskTypeViewModel() { ShortCode = "S" },
                    Critical = new RiskTypeViewModel() { ShortCode = "H" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "H" }
                });
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Likely",
                    Minor = new RiskTypeViewModel() { ShortCode = "L" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "M" },
                    Severe = new RiskTypeViewModel() { ShortCode = "S" },
                    Major = new RiskTypeViewModel() { ShortCode = "H" },
                    Critical = new RiskTypeViewModel() { ShortCode = "H" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "V.H" }
                });
                this.SharedObject.RiskMatrix.Add(new RiskTypeDetailMatrixViewModel()
                {
                    LikelihoodDescription = "Highly Likely",
                    Minor = new RiskTypeViewModel() { ShortCode = "M" },
                    Moderate = new RiskTypeViewModel() { ShortCode = "M" },
                    Severe = new RiskTypeViewModel() { ShortCode = "S" },
                    Major = new RiskTypeViewModel() { ShortCode = "H" },
                    Critical = new RiskTypeViewModel() { ShortCode = "V.H" },
                    Disaster = new RiskTypeViewModel() { ShortCode = "V.H" }
                });
            }
        }
        #endregion

    #region Properties

    #region Shared
        private HazardsDetailViewModel _sharedObject;
        public HazardsDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                // Set raises change notification only when a different instance is assigned, so
                // the view rebinds when the hazard object is swapped.
                this.Set(() => this.SharedObject, ref this._sharedObject, value);
            }
        }
    #endregion

    #endregion

    #region Methods
        public override void Cleanup()
        {
            // The guard lets Cleanup run on a tab that never received a shared object, or run
            // again after the reference was cleared.
            if(this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                // Clearing the reference after cleaning it means a repeated Cleanup skips the
                // shared object.
                this.SharedObject = null;
            }

            base.Cleanup();
        }
    #endregion
    }
}

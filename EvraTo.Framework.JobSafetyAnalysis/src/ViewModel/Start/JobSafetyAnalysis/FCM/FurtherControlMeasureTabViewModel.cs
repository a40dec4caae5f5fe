/*
 * Runs the "FURTHER CONTROL MEASURES" tab over a HazardsDetailViewModel passed in by the caller.
 * When the shared object has an entity, construction starts GetLoggedInUser. That method asks the
 * user session for the current user and, on a non-blank display name, stores it and hands it to
 * the further control measure list, creating the list if it is missing. SetSaveData copies the
 * list items' entities back into the entity's AdditionalControlMeasureDetails, replacing what was
 * there. The parameterless constructor builds designer sample data, and Cleanup cleans the shared
 * object and clears its dirty state while keeping the reference.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.FCM
{
    public class FurtherControlMeasureTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {
    #region Fields
        #region Local
        /// <summary>
        /// Display name of the logged-in user; it stays null until GetLoggedInUser succeeds and is
        /// then given to the measure list as ReportedBy.
        /// </summary>
        private string _reportedBy;
        #endregion
    #endregion

    #region Constructors
        public FurtherControlMeasureTabViewModel(INavigationContext context, HazardsDetailViewModel sharedObject) : base(context, "FURTHER CONTROL MEASURES", true, false)
        {
            this.SharedObject = sharedObject;
            // The user lookup starts only when there is an entity to edit; with no entity, the
            // list is left as the caller built it.
            if (this.SharedObject != null && this.SharedObject.Entity != null)
            {
                // Started without being awaited, so the constructor returns before the user is
                // known, and the list is set up later when the lookup completes.
                var t = this.GetLoggedInUser();
            }
      }

        public FurtherControlMeasureTabViewModel() : base(NavigationContext.DesignContext(), "FURTHER CONTROL MEASURES", true, false)
        {
            if (this.IsInDesignMode)
            {
                // Same sample hazard and six-row risk matrix as the general tab's designer data.
                this.SharedObject = new HazardsDetailViewModel(new HazardsDetail() { HazardDescription = "Test description.", HazardConsequences = "Test consequences.", HazardControls = "Test controls." }, NavigationContext.DesignContext());
                this.SharedObject.SelectedLikelihood = new RiskTypeViewModel();
                this.SharedObject.SelectedLikelihood.LikelihoodDescription = "1. Very Unlikely";
                this.SharedObject.SelectedSeverity = new RiskTypeViewModel();
                this.SharedObject.SelectedSeverity.SeverityDescription = "3. Severe";
                this.SharedObject.RiskFactorColor = Common.Model.KPI.Poor;
                this.SharedObject.SelectedRiskFactor = new RiskTypeViewModel() { RiskFactorDescription = "1. Very low" };
                this.SharedObject.RiskMatrix = new Common.ViewModel.SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();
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
                // Second design object whose list holds one sample measure; the collection
                // initialiser adds that item through the list's Add.
                HazardsDetailViewModel detailViewModel = new HazardsDetailViewModel(new HazardsDetail(), NavigationContext.DesignContext())
                    {
                        FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(base.NavigationContext) { new AdditionalControlMeasureViewModel(new AdditionalControlMeasure(), NavigationContext.DesignContext()){
                            AdditionalControlRARNumber = "1",
                            FurtherRisk = "Test FCM.",
                            ActionDate = new DateTime(2017,5,20),
                            UpdatedBy = "Doe, Jane"
                        }}
                    };
                // Replaces the object built above, so the designer binds to this one, with the
                // sample measure but without the matrix sample.
                this.SharedObject = detailViewModel;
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
                this.Set(() => this.SharedObject, ref this._sharedObject, value);
            }
        }
    #endregion

    #endregion

    #region Methods

        private void InitialiseData()
        {
            // An existing list keeps its items and only has ReportedBy updated; a new list is
            // built with the name only when none exists.
            if (this.SharedObject.FurtherControlMeasuresList == null)
            {
                this.SharedObject.FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(base.NavigationContext, _reportedBy);
            }
            else
            {
                this.SharedObject.FurtherControlMeasuresList.ReportedBy = _reportedBy;
            }
        }

        private async Task GetLoggedInUser()
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.Common.User reportedBy = null;

            // Busy is raised here and lowered in finally, so the indicator clears whether the call
            // completes, is cancelled or throws.
            this.AddIsBusy();
            try
            {
                reportedBy = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Cancellation leaves reportedBy null, and a user with a blank display name is ignored
            // as well; in both cases the list is neither created nor given a name.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                _reportedBy = reportedBy.UserDisplayName;
                this.InitialiseData();
            }
        }

        public void SetSaveData()
        {
            // Nothing is written unless the shared object, its entity and the list all exist.
            if (this.SharedObject != null && this.SharedObject.Entity != null && this.SharedObject.FurtherControlMeasuresList != null)
            {
                // A missing detail list is created and an existing one is emptied, so calling this
                // twice does not duplicate entries: three measures in the list still give three
                // details after the second call.
                if (this.SharedObject.Entity != null && this.SharedObject.Entity.AdditionalControlMeasureDetails == null)
                {
                    this.SharedObject.Entity.AdditionalControlMeasureDetails = new List<AdditionalControlMeasure>();
                }
                else
                {
                    this.SharedObject.Entity.AdditionalControlMeasureDetails.Clear();
                }
                // Each list item contributes its Entity in list order, so the detail list mirrors
                // the current list contents at the moment of the call.
                this.SharedObject.Entity.AdditionalControlMeasureDetails.AddRange(this.SharedObject.FurtherControlMeasuresList.Select(x => x.Entity).ToList());
            }
        }

        public override void Cleanup()
        {
            if (this.SharedObject != null)
            {
                this.SharedObject.Cleanup();
                // The reference is kept after cleanup, and the shared object's dirty flag is
                // cleared so it no longer reports unsaved edits.
                this.SharedObject.ClearIsDirty();
            }

            base.Cleanup();
        }
    #endregion
    }
}

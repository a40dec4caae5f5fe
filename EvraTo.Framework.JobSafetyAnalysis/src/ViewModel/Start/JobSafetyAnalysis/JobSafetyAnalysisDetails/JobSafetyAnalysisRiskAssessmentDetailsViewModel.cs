/*
 * Holds the risk assessment view of one hazard: SelectedHazard with its further control measures
 * and operational manuals, plus counters for safety cards and operational manuals. Refresh does
 * not show the entity it receives as it is. It builds a new DJSAHazardDetail that copies only the
 * risk factor description and the description, fills the other fields with fixed text and today's
 * date, and attaches two further control measures and an empty operational manuals collection. The
 * design constructor fills the same shape with fixed values. Cleanup releases SelectedHazard
 * before the base cleanup.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Represents the risk assessment details for a hazard.
    /// </summary>
    public class JobSafetyAnalysisRiskAssessmentDetailsViewModel : BaseDetailsViewModel<DJSAHazardDetail>
    {
        #region Fields
        /// <summary>
        /// _selectedHazard.
        /// </summary>
        private DJSAHazardDetail _selectedHazard;

        /// <summary>
        /// _safetyCards
        /// </summary>
        private int _safetyCardsCount;
        /// <summary>
        /// _operationalManuals
        /// </summary>
        private int _operationalManualsCount;

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="SelectedHazard"/> property.
        /// </summary>        
        public DJSAHazardDetail SelectedHazard
        {
            get
            {
                
                return _selectedHazard;
            }
            set
            {
                Set(() => SelectedHazard, ref _selectedHazard, value);
            }
        }

        /// <summary>
        /// Within this class, only the design constructor assigns this count.
        /// </summary>
        public int SafetyCardsCount
        {
            get
            {
                
                return _safetyCardsCount;
            }
            set
            {
                Set(() => SafetyCardsCount, ref _safetyCardsCount, value);
            }
        }
        /// <summary>
        /// No code in this class assigns it, so it keeps its default of 0 unless it is set from
        /// outside.
        /// </summary>
        public int OperationalManualsCount
        {
            get
            {
                
                return _operationalManualsCount;
            }
            set
            {
                Set(() => OperationalManualsCount, ref _operationalManualsCount, value);
            }
        }
        #endregion
        #region Contractors
        /// <summary>
        /// The default constructor.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isVisible">Whether the details are visible.</param>
        public JobSafetyAnalysisRiskAssessmentDetailsViewModel(INavigationContext context, bool isVisible) : base(context)
        {
            // Visibility is fixed by the caller at construction.
            this.IsVisible = isVisible;
        }
        /// <summary>
        /// The design constructor which is not passed a navigation context.
        /// </summary>
        public JobSafetyAnalysisRiskAssessmentDetailsViewModel() : base(NavigationContext.DesignContext())
        {
            // Fixed values are built only when IsInDesignMode is true; otherwise this constructor
            // leaves SelectedHazard null.
            if (IsInDesignMode)
            {
                
                SelectedHazard = new DJSAHazardDetail()
                {
                    AddedFurtherControlMeasureId = "1.1",
                    Consequences = "Test consequences",
                    ControlMeasures = "Test existing control measure" + "\n" + "\n" + "\n" + "\n" + "\n" + "\n" + "\n" + "\n" + "\n",
                    RiskColor = KPI.Red,
                    RiskFactorDescription = "6. Very High Risk",
                    Description = "Test description",
                    ReportedDate = DateTime.Today
                };
                // The object initializer above does not set the measure list, so it is created
                // here before items are added.
                SelectedHazard.FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(NavigationContext);
                
                // Each measure wraps a new AdditionalControlMeasure; FurtherRisk and
                // DecimalSerialNumber are set on the wrapper through its initializer after
                // construction.
                SelectedHazard.FurtherControlMeasuresList.Add(new AdditionalControlMeasureViewModel(new AdditionalControlMeasure(), NavigationContext)
                {
                    FurtherRisk = "Test FCM 1",
                    DecimalSerialNumber = "1.1"
                });
                SelectedHazard.FurtherControlMeasuresList.Add(new AdditionalControlMeasureViewModel(new AdditionalControlMeasure(), NavigationContext)
                {
                    FurtherRisk = "Test FCM 2",
                    DecimalSerialNumber = "1.2"
                });

                SafetyCardsCount = SelectedHazard.SafetyCardsList.ItemsCount;
            }

        }

        #endregion

        #region Methods
        /// <summary>
        /// Resets the view model to its default state.
        /// </summary>
        protected override void Reset()
        {
        }

        /// <summary>
        /// Runs synchronously and returns a task that has already completed.
        /// </summary>
        protected override Task Refresh(DJSAHazardDetail entity, CancellationToken token)
        {
            // Only RiskFactorDescription and Description come from entity, so a null entity throws
            // a NullReferenceException here; ReportedDate is the date on which the refresh runs.
            SelectedHazard = new DJSAHazardDetail()
            {
                AddedFurtherControlMeasureId = "1.1",
                Consequences = "Life threatening injuries from single exposure.",
                ControlMeasures = "a) Maintenance procedures - SSTRB / SEP 9 / Makers manual / MSC Circ 1206 Rev1 " + "\n" + " b) Use of Fall Preventer devices - SEP 9 If no FPDs in use, boat to be lowered / raised without personnel. " + "\n" + " c) Inspection by Competent person - SEP 9 & Flag requirements",
                RiskFactorDescription = entity.RiskFactorDescription,
                Description = entity.Description,
                ReportedDate = DateTime.Today
            };

            // Each refresh replaces the measure list, so exactly the two entries 1.1 and 1.2 are
            // present afterwards instead of accumulating.
            SelectedHazard.FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(NavigationContext);
            // Here FurtherRisk is set on the wrapped AdditionalControlMeasure before wrapping,
            // whereas the design constructor sets it on the wrapper.
            SelectedHazard.FurtherControlMeasuresList.Add(new AdditionalControlMeasureViewModel(new AdditionalControlMeasure() { FurtherRisk = "Test FCM 1" }, NavigationContext)
            {
                DecimalSerialNumber = "1.1"
            });
            SelectedHazard.FurtherControlMeasuresList.Add(new AdditionalControlMeasureViewModel(new AdditionalControlMeasure() { FurtherRisk = "Test FCM 2" }, NavigationContext)
            {
                DecimalSerialNumber = "1.2"
            });

            // Created empty; OperationalManualsCount is not updated from it.
            SelectedHazard.OperationalManualsList = new OperationalManualsCollectionViewModel(NavigationContext);

            // Task.FromResult(entity) is a completed Task<DJSAHazardDetail>, which satisfies the
            // Task return type.
            return Task.FromResult(entity);
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedHazard != null)
            {
                // The hazard cleans up its own resources before the property is set to null, and
                // later reads of SelectedHazard return null.
                SelectedHazard.Cleanup();
                SelectedHazard = null;
            }

            base.Cleanup();
        }
        #endregion

    }
}

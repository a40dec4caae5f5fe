/*
 * Shows the HSE assessments of a defect work order summary as a tab titled HSE ASSESSMENT. The
 * runtime constructor builds the assessment collection only when the summary, its entity and a
 * non-empty assessment list are all present. Otherwise HSEAssessmentList stays null, and bindings
 * must handle that. The parameterless constructor fills one sample assessment for the designer,
 * and Cleanup releases the collection before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.DefectManager;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    public class HSEAssessmentHistoryTabViewModel : TabItemViewModel<DefectReportWorkOrderSummaryViewModel>
    {
        #region Fields
        private DefectHSECollectionViewModel _hSEAssessmentList;
        #endregion

        #region Properties
        public DefectHSECollectionViewModel HSEAssessmentList
        {
            get { return this._hSEAssessmentList; }
            set { Set(() => HSEAssessmentList, ref this._hSEAssessmentList, value); }
        }
        #endregion

        #region Constructors
        public HSEAssessmentHistoryTabViewModel(INavigationContext context, DefectReportWorkOrderSummaryViewModel sharedObject)
            : base(context, "HSE ASSESSMENT", true, false)
        {
            // The checks run left to right, so Entity and HSEAssessment are read only when the
            // earlier parts exist. An empty assessment list gives no collection at all rather than
            // an empty one.
            if (sharedObject?.Entity != null && sharedObject.Entity.HSEAssessment != null && sharedObject.Entity.HSEAssessment.Any())
            {
                this.HSEAssessmentList = new DefectHSECollectionViewModel(base.NavigationContext,  sharedObject.Entity.HSEAssessment);
            }
        }

        /// <summary>
        /// Builds on a design context, so it can be created with no arguments. The sample row is
        /// added only when IsInDesignMode is true, so a runtime call leaves HSEAssessmentList null.
        /// </summary>
        public HSEAssessmentHistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "HSE ASSESSMENT", true, false)
        {
            if (IsInDesignMode)
            {
                // The collection starts from a null source, and the single sample is added to it
                // afterwards.
                this.HSEAssessmentList = new DefectHSECollectionViewModel(NavigationContext, null);
                this.HSEAssessmentList.Add(new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE(), this.NavigationContext)
                {
                    AssessmentDate = new DateTime(2015, 4, 28),
                    ControlRequired = "Test controls",
                    HSEHazard = "Test Hazards",
                    HSEImpact = "Test Impact",
                    HSELikelihood = "Test Likelihood",
                    HSENumber = 45,
                    Responsibility = "Smith, Alex",
                    RiskColor = KPI.RedLight,
                    RiskLevel = 4,
                    RiskLevelDescription = "4. Significant Risk"
                });
            }
        }
        #endregion

        #region Load Data

        #endregion

        #region Additional methods
        /// <summary>
        /// The collection is cleaned before its reference is dropped, and only then does the base
        /// cleanup run.
        /// </summary>
        public override void Cleanup()
        {
            if (this.HSEAssessmentList != null)
            {
                this.HSEAssessmentList.Cleanup();
                this.HSEAssessmentList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Represents one hazard of a job safety analysis for display and editing. Risk ratings arrive as
 * description strings, and three read-only color properties turn the leading digit of each into a
 * KPI color through GetColorBrush. The plain auto-properties carry the loaded record. The control
 * measure, report date, operational manual and safety card properties go through the base Set
 * helper. Child hazards can be attached through Hazards alongside ParentId.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class DJSAHazardDetail : BaseViewModel
    {
        public string JahId { get; set; }
        public string RahId { get; set; }
        public string RavId { get; set; }
        public string JobId { get; set; }
        public int HazardNumber { get; set; }
        public string Description { get; set; }
        public string ControlMeasures { get; set; }
        public string Consequences { get; set; }
        public bool HazardActive { get; set; }

        public string LikelihoodId { get; set; }
        public string SeverityId { get; set; }

        public string LikelihoodDescription { get; set; }
        public string SeverityDescription { get; set; }
        public string RiskFactorDescription { get; set; }
        public int RiskCount { get; set; }

        public string ParentId { get; set; }
        public List<JSAHazardDetail> Hazards { get; set; }

        /// <summary>
        /// The first character of the description is read as the rating. For "5 ..."
        /// Convert.ToInt16 gives 5 and GetColorBrush returns Orange. An empty or blank description
        /// gives Black without parsing. A first character that is not a digit makes Convert.ToInt16
        /// throw when the property is read.
        /// </summary>
        public KPI LikelihoodColor => !string.IsNullOrWhiteSpace(LikelihoodDescription) ? GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1))) : KPI.Black;
        /// <summary>
        /// Applies the same leading-digit rule as LikelihoodColor to the severity description.
        /// </summary>
        public KPI SeverityColor => !string.IsNullOrWhiteSpace(SeverityDescription) ? GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1))) : KPI.Black;
        /// <summary>
        /// Applies the same leading-digit rule to the risk factor description.
        /// </summary>
        public KPI RiskFactorColor => !string.IsNullOrWhiteSpace(RiskFactorDescription) ? GetColorBrush(Convert.ToInt16(RiskFactorDescription.Substring(0, 1))) : KPI.Black;

        /// <summary>
        /// Unlike the three computed colors, this one is assigned from outside and is not derived
        /// here.
        /// </summary>
        public KPI RiskColor { get; set; }
        public string RiskArea { get; set; }
        public string AverageRisk { get; set; }
        public string SystemArea { get; set; }
        public DateTime? DueDate { get; set; }

        private string _addedFurtherControlMeasureId;
        /// <summary>
        /// Goes through Set, unlike the auto-properties above, which raise no notification of their
        /// own when assigned.
        /// </summary>
        public string AddedFurtherControlMeasureId
        {
            get
            {
                return _addedFurtherControlMeasureId;
            }

            set
            {
                Set(() => AddedFurtherControlMeasureId, ref _addedFurtherControlMeasureId, value);
            }
        }

        private DateTime? _reportedDate;
        public DateTime? ReportedDate
        {
            get
            {
                return _reportedDate;
            }

            set
            {
                Set(() => ReportedDate, ref _reportedDate, value);
            }
        }

        private FurtherControlMeasureCollectionViewModel _furtherControlMeasuresList;
        public FurtherControlMeasureCollectionViewModel FurtherControlMeasuresList
        {
            get
            {
                return _furtherControlMeasuresList;
            }

            set
            {
                Set(() => FurtherControlMeasuresList, ref _furtherControlMeasuresList, value);
            }
        }

        private OperationalManualsCollectionViewModel _operationalManualsList;
        public OperationalManualsCollectionViewModel OperationalManualsList
        {
            get
            {
                return _operationalManualsList;
            }

            set
            {
                Set(() => OperationalManualsList, ref _operationalManualsList, value);
            }
        }

        private OperationalManualsCollectionViewModel _selectedOperationalManuals;
        /// <summary>
        /// Uses the same collection type as OperationalManualsList but is a separate field, so the
        /// two collections can hold different contents.
        /// </summary>
        public OperationalManualsCollectionViewModel SelectedOperationalManuals
        {
            get
            {
                return _selectedOperationalManuals;
            }

            set
            {
                Set(() => SelectedOperationalManuals, ref _selectedOperationalManuals, value);
            }
        }

        private SafetyCardsCollectionViewModel _safetyCardsList;
        public SafetyCardsCollectionViewModel SafetyCardsList
        {
            get
            {
                return _safetyCardsList;
            }

            set
            {
                Set(() => SafetyCardsList, ref _safetyCardsList, value);
            }
        }

        private SafetyCardsCollectionViewModel _selectedSafetyCards;
        public SafetyCardsCollectionViewModel SelectedSafetyCards
        {
            get
            {
                return _selectedSafetyCards;
            }

            set
            {
                Set(() => SelectedSafetyCards, ref _selectedSafetyCards, value);
            }
        }

        /// <summary>
        /// Maps ratings 1 to 6 in pairs: 1 and 2 give Black, 3 and 4 give Green, and 5 and 6 give
        /// Orange. Any other value, including 0, 7 to 9 and negatives, falls through to Black.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Black;
                case 3:
                case 4:
                    return KPI.Green;
                case 5:
                case 6:
                    return KPI.Orange;
            }

            return KPI.Black;
        }
    }
}

/*
 * Holds one risk assessment entry and, through Hazards, a list of child entries of the same type,
 * so one instance can act as a parent with nested hazards. Most values go through the Set helper
 * inherited from BaseViewModel, while the four hazard description strings and MaxRiskFactor are
 * plain auto-properties. The likelihood, severity and risk-factor colours are not stored: each
 * read takes the first character of the matching description, turns it into a number and maps it
 * through GetColorBrush to a KPI value. The constructor sets nothing, so the three collection view
 * models stay null until assigned.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class RiskAssessmentDetails: BaseViewModel
    {
        public RiskAssessmentDetails() {

        }

        private FurtherControlMeasureCollectionViewModel _furtherControlMeasuresList;
        public FurtherControlMeasureCollectionViewModel FurtherControlMeasuresList {
            get {
                return _furtherControlMeasuresList;
            }
            set {
                Set(() => FurtherControlMeasuresList, ref _furtherControlMeasuresList, value);
            }
        }

        private OperationalManualsCollectionViewModel _operationalManualsList;
        public OperationalManualsCollectionViewModel OperationalManualsList {
            get {
                return _operationalManualsList;
            }
            set {
                Set(() => OperationalManualsList, ref _operationalManualsList, value);
            }
        }

        private SafetyCardsCollectionViewModel _safetyCardsList;
        public SafetyCardsCollectionViewModel SafetyCardsList {
            get {
                return _safetyCardsList;
            }
            set {
                Set(() => SafetyCardsList, ref _safetyCardsList, value);
            }
        }
        private string _addedFurtherControlMeasureId;
        public string AddedFurtherControlMeasureId {
            get {
                return _addedFurtherControlMeasureId;
            }
            set {
                Set(() => AddedFurtherControlMeasureId, ref _addedFurtherControlMeasureId, value);
            }
        }

        private string _hazardConsequences;
        public string HazardConsequences {
            get {
                return _hazardConsequences;
            }
            set {
                Set(() => HazardConsequences, ref _hazardConsequences, value);
            }
        }

        private string _hazardControls;
        public string HazardControls {
            get {
                return _hazardControls;
            }
            set {
                Set(() => HazardControls, ref _hazardControls, value);
            }
        }

        private string _controls;
        public string Controls {
            get {
                return _controls;
            }
            set {
                Set(() => Controls, ref _controls, value);
            }
        }

        private string _consequences;
        public string Consequences {
            get {
                return _consequences;
            }
            set {
                Set(() => Consequences, ref _consequences, value);
            }
        }

        private DateTime? _reportedDate;
        public DateTime? ReportedDate {
            get {
                return _reportedDate;
            }
            set {
                Set(() => ReportedDate, ref _reportedDate, value);
            }
        }

        private string _parentId;
        public string ParentId {
            get {
                return _parentId;
            }
            set {
                Set(() => ParentId, ref _parentId, value);
            }
        }

        private string _averageRisk;
        public string AverageRisk {
            get {
                return _averageRisk;
            }
            set {
                Set(() => AverageRisk, ref _averageRisk, value);
            }
        }

        private DateTime? _dueDate;
        public DateTime? DueDate {
            get {
                return _dueDate;
            }
            set {
                Set(() => DueDate, ref _dueDate, value);
            }
        }

        private string _systemArea;
        public string SystemArea {
            get {
                return _systemArea;
            }
            set {
                Set(() => SystemArea, ref _systemArea, value);
            }
        }

        /// <summary>
        /// These four descriptions are plain auto-properties, so assigning them makes no Set call,
        /// and the colour properties below that read three of them are recomputed on every get
        /// rather than updated on set.
        /// </summary>
        public string HazardDescription { get; set; }

        public string HazardLikelihoodDescription { get; set; }

        public string HazardSeverityDescription { get; set; }

        public string HazardRiskFactorDescription { get; set; }

        private string _serialNumber;
        public string SerialNumber {
            get {
                return _serialNumber;
            }
            set {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        private string _riskArea;
        public string RiskArea {
            get {
                return _riskArea;
            }
            set {
                Set(() => RiskArea, ref _riskArea, value);
            }
        }

        private string _riskDescription;
        public string RiskDescription {
            get {
                return _riskDescription;
            }
            set {
                Set(() => RiskDescription, ref _riskDescription, value);
            }
        }

        /// <summary>
        /// RiskColor is stored through Set, whereas MaxRiskFactor below is a plain auto-property of
        /// the same KPI type; neither is derived from the descriptions.
        /// </summary>
        private Common.Model.KPI _riskColor;
        public Common.Model.KPI RiskColor {
            get {
                return _riskColor;
            }
            set {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        public Common.Model.KPI MaxRiskFactor { get; set; }

        /// <summary>
        /// Reads only the first character of the likelihood description: '4...' gives 4, which
        /// GetColorBrush maps to NonCompliance, and '12...' gives 1, not 12. Null, empty or
        /// whitespace-only text returns None without parsing; text whose first character is not a
        /// digit, leading whitespace included, makes Convert.ToInt16 throw a FormatException on the
        /// get.
        /// </summary>
        public Common.Model.KPI LikelihoodColor {
            get {
                if (!string.IsNullOrWhiteSpace(HazardLikelihoodDescription)) {
                    return GetColorBrush(Convert.ToInt16(HazardLikelihoodDescription.Substring(0, 1)));
                }
                return Common.Model.KPI.None;
            }
        }

        /// <summary>
        /// Same rule as LikelihoodColor applied to the severity description: for example, '6...'
        /// gives 6 and maps to Compliance.
        /// </summary>
        public Common.Model.KPI SeverityColor {
            get {
                if (!string.IsNullOrWhiteSpace(HazardSeverityDescription)) {
                    return GetColorBrush(Convert.ToInt16(HazardSeverityDescription.Substring(0, 1)));
                }
                return Common.Model.KPI.None;
            }
        }

        /// <summary>
        /// Same rule for the risk-factor description; a leading '2' gives 2 and maps to None, the
        /// same result as an empty description.
        /// </summary>
        public Common.Model.KPI RiskFactorColor {
            get {
                if (!string.IsNullOrWhiteSpace(HazardRiskFactorDescription)) {
                    return GetColorBrush(Convert.ToInt16(HazardRiskFactorDescription.Substring(0, 1)));
                }
                return Common.Model.KPI.None;
            }
        }
        /// <summary>
        /// Maps a 1–6 score in pairs: 1 and 2 to None, 3 and 4 to NonCompliance, 5 and 6 to
        /// Compliance. Any other value, such as 0 or 7 to 9 from a single digit, falls to the
        /// default and also yields None, so None does not tell a low score from an out-of-range
        /// one.
        /// </summary>
        private Common.Model.KPI GetColorBrush(int count) {
            switch (count) {
                case 1:
                case 2:
                    return Common.Model.KPI.None;
                case 3:
                case 4:
                    return Common.Model.KPI.NonCompliance;
                case 5:
                case 6:
                    return Common.Model.KPI.Compliance;
                default:
                    return Common.Model.KPI.None;
            }
        }

        /// <summary>
        /// Kept apart from SerialNumber; nothing here copies one into the other.
        /// </summary>
        private string _hazardSerialNumber;
        public string HazardSerialNumber {
            get {
                return _hazardSerialNumber;
            }
            set {
                Set(() => HazardSerialNumber, ref _hazardSerialNumber, value);
            }
        }

        /// <summary>
        /// Each child is a full RiskAssessmentDetails, so children can hold their own Hazards in
        /// turn. Replacing the list goes through Set, but adding to or removing from the existing
        /// list does not touch this setter; the list is null until assigned.
        /// </summary>
        private List<RiskAssessmentDetails> _hazards;
        public List<RiskAssessmentDetails> Hazards {
            get {
                return _hazards;
            }
            set {
                Set(() => Hazards, ref _hazards, value);
            }
        }


    }
}

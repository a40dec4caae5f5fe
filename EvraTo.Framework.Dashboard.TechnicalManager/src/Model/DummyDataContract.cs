/*
 * Holds a flat set of integer counters, each exposed as a property that notifies through
 * BaseViewModel. Every setter passes the base Set helper three things: an expression naming its
 * own property, its backing field by reference and the new value. Every getter returns its field.
 * No property is computed from or depends on another, so callers fill each one on its own, and all
 * of them stay at 0 until set.
 */
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    public class DummyDataContract : BaseViewModel
    {
        /// <summary>
        /// The backing fields are plain ints, so they hold only whole counts and a negative value
        /// is not rejected.
        /// </summary>
        int _seriousIncident;
        public int SeriousIncident
        {
            get
            {
                return _seriousIncident;
            }
            set
            {
                // The lambda must name this same property; a setter copied without updating it
                // would notify under the wrong name.
                base.Set<int>(() => this.SeriousIncident, ref _seriousIncident, value);
            }
        }

        /// <summary>
        /// This is separate from BusinessPortStateControlDetention further down, and setting one
        /// does not touch the other.
        /// </summary>
        int _hazoccPortStateControlDetention;
        public int HazoccPortStateControlDetention
        {
            get
            {
                return _hazoccPortStateControlDetention;
            }
            set
            {
                base.Set<int>(() => this.HazoccPortStateControlDetention, ref _hazoccPortStateControlDetention, value);
            }
        }

        /// <summary>
        /// Nothing in this class ties this count to Constant.CertificateOverdueView.
        /// </summary>
        int _certificatesOverdue;
        public int CertificatesOverdue
        {
            get
            {
                return _certificatesOverdue;
            }
            set
            {
                base.Set<int>(() => this.CertificatesOverdue, ref _certificatesOverdue, value);
            }
        }
        /// <summary>
        /// ConditionOfClass is stored as a count like the others, not as a status or a flag.
        /// </summary>
        int _conditionOfClass;
        public int ConditionOfClass
        {
            get
            {
                return _conditionOfClass;
            }
            set
            {
                base.Set<int>(() => this.ConditionOfClass, ref _conditionOfClass, value);
            }
        }

        /// <summary>
        /// InspectionsOverdue and EnvironmentalInspectionsOverdue below are independent, and
        /// neither is kept as a subtotal of the other.
        /// </summary>
        int _inspectionsOverdue;
        public int InspectionsOverdue
        {
            get
            {
                return _inspectionsOverdue;
            }
            set
            {
                base.Set<int>(() => this.InspectionsOverdue, ref _inspectionsOverdue, value);
            }
        }

        int _environmentalInspectionsOverdue;
        public int EnvironmentalInspectionsOverdue
        {
            get
            {
                return _environmentalInspectionsOverdue;
            }
            set
            {
                base.Set<int>(() => this.EnvironmentalInspectionsOverdue, ref _environmentalInspectionsOverdue, value);
            }
        }

        /// <summary>
        /// WPF binding paths match property names case-sensitively, so keep the lower-case w in
        /// this name and the lower-case f in OverdueFindingsforDefects.
        /// </summary>
        int _suptInspectionwithFindings;
        public int SuptInspectionwithFindings
        {
            get
            {
                return _suptInspectionwithFindings;
            }
            set
            {
                base.Set<int>(() => this.SuptInspectionwithFindings, ref _suptInspectionwithFindings, value);
            }
        }

        int _overdueFindingsforDefects;
        public int OverdueFindingsforDefects
        {
            get
            {
                return _overdueFindingsforDefects;
            }
            set
            {
                base.Set<int>(() => this.OverdueFindingsforDefects, ref _overdueFindingsforDefects, value);
            }
        }

        /// <summary>
        /// VettingWithFindings and VettingRejection are stored separately, and no rule here keeps
        /// rejections at or below findings.
        /// </summary>
        int _vettingWithFindings;
        public int VettingWithFindings
        {
            get
            {
                return _vettingWithFindings;
            }
            set
            {
                base.Set<int>(() => this.VettingWithFindings, ref _vettingWithFindings, value);
            }
        }
        int _vettingRejection;
        public int VettingRejection
        {
            get
            {
                return _vettingRejection;
            }
            set
            {
                base.Set<int>(() => this.VettingRejection, ref _vettingRejection, value);
            }
        }

        /// <summary>
        /// OnTechnicalHold is a count, not a boolean, so zero rather than false means none.
        /// </summary>
        int _onTechnicalHold;
        public int OnTechnicalHold
        {
            get
            {
                return _onTechnicalHold;
            }
            set
            {
                base.Set<int>(() => this.OnTechnicalHold, ref _onTechnicalHold, value);
            }
        }

        /// <summary>
        /// OverdueMaintenance and OverdueCriricalMaintenance below are independent fields, and the
        /// class does not require the second to be at most the first.
        /// </summary>
        int _overdueMaintenance;
        public int OverdueMaintenance
        {
            get
            {
                return _overdueMaintenance;
            }
            set
            {
                base.Set<int>(() => this.OverdueMaintenance, ref _overdueMaintenance, value);
            }
        }

        /// <summary>
        /// Renaming this property also means updating the setter lambda and any binding that names
        /// it.
        /// </summary>
        int _overdueCriricalMaintenance;
        public int OverdueCriricalMaintenance
        {
            get
            {
                return _overdueCriricalMaintenance;
            }
            set
            {
                base.Set<int>(() => this.OverdueCriricalMaintenance, ref _overdueCriricalMaintenance, value);
            }
        }

        /// <summary>
        /// DrydockinnextMonths holds a single int with no month window attached; any window is
        /// decided by the code that sets it.
        /// </summary>
        int _drydockinnextMonths;
        public int DrydockinnextMonths
        {
            get
            {
                return _drydockinnextMonths;
            }
            set
            {
                base.Set<int>(() => this.DrydockinnextMonths, ref _drydockinnextMonths, value);
            }
        }

        /// <summary>
        /// OverDueDefects is a separate counter from OverdueFindingsforDefects above.
        /// </summary>
        int _overDueDefects;
        public int OverDueDefects
        {
            get
            {
                return _overDueDefects;
            }
            set
            {
                base.Set<int>(() => this.OverDueDefects, ref _overDueDefects, value);
            }
        }

        /// <summary>
        /// This is the counterpart of HazoccPortStateControlDetention, and the two can hold
        /// different numbers at the same time.
        /// </summary>
        int _businessPortStateControlDetention;
        public int BusinessPortStateControlDetention
        {
            get
            {
                return _businessPortStateControlDetention;
            }
            set
            {
                base.Set<int>(() => this.BusinessPortStateControlDetention, ref _businessPortStateControlDetention, value);
            }
        }

        /// <summary>
        /// UnplannedOffHire and OffCharter further down are separate counters.
        /// </summary>
        int _unplannedOffHire;
        public int UnplannedOffHire
        {
            get
            {
                return _unplannedOffHire;
            }
            set
            {
                base.Set<int>(() => this.UnplannedOffHire, ref _unplannedOffHire, value);
            }
        }

        /// <summary>
        /// Download at sea and downtime in port are each split into Technical and Commercial
        /// fields, four in all, and no total of them is kept.
        /// </summary>
        int _downloadAtSeaTechnical; 
        public int DownloadAtSeaTechnical
        {
            get
            {
                return _downloadAtSeaTechnical;
            }
            set
            {
                base.Set<int>(() => this.DownloadAtSeaTechnical, ref _downloadAtSeaTechnical, value);
            }
        }

        int _downloadAtSeaCommercial;
        public int DownloadAtSeaCommercial
        {
            get
            {
                return _downloadAtSeaCommercial;
            }
            set
            {
                base.Set<int>(() => this.DownloadAtSeaCommercial, ref _downloadAtSeaCommercial, value);
            }
        }

        int _downtimeInPortTechnical;
        public int DowntimeInPortTechnical
        {
            get
            {
                return _downtimeInPortTechnical;
            }
            set
            {
                base.Set<int>(() => this.DowntimeInPortTechnical, ref _downtimeInPortTechnical, value);
            }
        }

        int _downtimeInPortCommercial;
        public int DowntimeInPortCommercial
        {
            get
            {
                return _downtimeInPortCommercial;
            }
            set
            {
                base.Set<int>(() => this.DowntimeInPortCommercial, ref _downtimeInPortCommercial, value);
            }
        }

        /// <summary>
        /// Charter underperformance is split into a speed count and a fuel count, with no combined
        /// value.
        /// </summary>
        int _charterUnderperformanceSpeed;
        public int CharterUnderperformanceSpeed
        {
            get
            {
                return _charterUnderperformanceSpeed;
            }
            set
            {
                base.Set<int>(() => this.CharterUnderperformanceSpeed, ref _charterUnderperformanceSpeed, value);
            }
        }

        int _charterUnderperformanceFuel;
        public int CharterUnderperformanceFuel
        {
            get
            {
                return _charterUnderperformanceFuel;
            }
            set
            {
                base.Set<int>(() => this.CharterUnderperformanceFuel, ref _charterUnderperformanceFuel, value);
            }
        }

        int _offCharter;
        public int OffCharter
        {
            get
            {
                return _offCharter;
            }
            set
            {
                base.Set<int>(() => this.OffCharter, ref _offCharter, value);
            }
        }

        /// <summary>
        /// Like every other counter here, NewBusiness is written only through its setter and is
        /// never derived.
        /// </summary>
        int _newBusiness;
        public int NewBusiness
        {
            get
            {
                return _newBusiness;
            }
            set
            {
                base.Set<int>(() => this.NewBusiness, ref _newBusiness, value);
            }
        }

        /// <summary>
        /// The in, entering and leaving technical management counts are three unlinked values, and
        /// setting one never adjusts the others.
        /// </summary>
        int _inTechnicalManagement;
        public int InTechnicalManagement
        {
            get
            {
                return _inTechnicalManagement;
            }
            set
            {
                base.Set<int>(() => this.InTechnicalManagement, ref _inTechnicalManagement, value);
            }
        }

        int _enteringTechnicalManagement;

        public int EnteringTechnicalManagement
        {
            get
            {
                return _enteringTechnicalManagement;
            }
            set
            {
                base.Set<int>(() => this.EnteringTechnicalManagement, ref _enteringTechnicalManagement, value);
            }
        }

        int _leavingTechnicalManagement;
        public int LeavingTechnicalManagement
        {
            get
            {
                return _leavingTechnicalManagement;
            }
            set
            {
                base.Set<int>(() => this.LeavingTechnicalManagement, ref _leavingTechnicalManagement, value);
            }
        }

        /// <summary>
        /// OpexBudget is an int, so a budget figure has to be rounded or truncated to a whole
        /// number before it is assigned.
        /// </summary>
        int _opexBudget;
        public int OpexBudget
        {
            get
            {
                return _opexBudget;
            }
            set
            {
                base.Set<int>(() => this.OpexBudget, ref _opexBudget, value);
            }
        }

        /// <summary>
        /// The backing field starts with a lower-case p to keep the underscore-camel pattern of the
        /// other fields.
        /// </summary>
        int _pOsRequiringManagementApproval;
        public int POsRequiringManagementApproval
        {
            get
            {
                return _pOsRequiringManagementApproval;
            }
            set
            {
                base.Set<int>(() => this.POsRequiringManagementApproval, ref _pOsRequiringManagementApproval, value);
            }
        }

        /// <summary>
        /// SuptELearningLMSNotCompleted and SuptNotEnteringPMSDays share a prefix but are unrelated
        /// fields.
        /// </summary>
        int _suptELearningLMSNotCompleted;
        public int SuptELearningLMSNotCompleted
        {
            get
            {
                return _suptELearningLMSNotCompleted;
            }
            set
            {
                base.Set<int>(() => this.SuptELearningLMSNotCompleted, ref _suptELearningLMSNotCompleted, value);
            }
        }

        /// <summary>
        /// The name ends in Days, but the value is a bare int with no unit attached or checked.
        /// </summary>
        int _suptNotEnteringPMSDays;
        public int SuptNotEnteringPMSDays
        {
            get
            {
                return _suptNotEnteringPMSDays;
            }
            set
            {
                base.Set<int>(() => this.SuptNotEnteringPMSDays, ref _suptNotEnteringPMSDays, value);
            }
        }


        /// <summary>
        /// EnvironmentalTrainingCompliance and SeafarerDeclarationCompliance are ints, so they
        /// cannot hold a fractional value such as 0.87; such a value has to be scaled to a whole
        /// number first.
        /// </summary>
        int _environmentalTrainingCompliance;
        public int EnvironmentalTrainingCompliance
        {
            get
            {
                return _environmentalTrainingCompliance;
            }
            set
            {
                base.Set<int>(() => this.EnvironmentalTrainingCompliance, ref _environmentalTrainingCompliance, value);
            }
        }

        /// <summary>
        /// To add a counter, copy this field, getter and setter as a group and change the setter
        /// lambda to the new property name.
        /// </summary>
        int _seafarerDeclarationCompliance;
        public int SeafarerDeclarationCompliance
        {
            get
            {
                return _seafarerDeclarationCompliance;
            }
            set
            {
                base.Set<int>(() => this.SeafarerDeclarationCompliance, ref _seafarerDeclarationCompliance, value);
            }
        }
    }
}

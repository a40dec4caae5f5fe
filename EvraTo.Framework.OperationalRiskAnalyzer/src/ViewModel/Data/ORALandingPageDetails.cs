/*
 * Holds the figures for one landing page as bindable properties: age, type, risk texts,
 * service-time counts and PSC/OMV risk lists with their visibility flags. Every property except
 * PscRiskScoreColor stores a backing field through Set. PscRiskScoreColor has no field and is
 * computed from PSCRiskTotal each time it is read. The class does no loading itself, so whoever
 * fills it must set the values.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public class ORALandingPageDetails : BaseViewModel
    {
        #region Private Members

        /// <summary>
        /// The int fields start at 0 and the strings and lists start at null until a caller assigns
        /// them.
        /// </summary>
        int _ageInYears;
        string _generalType;
        string _vesselRisk;
        int _fleetVesselTimeCount;
        int _riskScore;
        int _pSCRiskTotal;
        bool _isRiskScoreNegative;
        int _fleetCompanyTimeCount;
        int _marineVesselTimeCount;
        int _marineCompanyTimeCount;
        int _masterRankTimeCount;
        int _masterCompanyTimeCount;
        int _chiefRankTimeCount;
        int _chiefCompanyTimeCount;
        /// <summary>
        /// These counts are separate from the PscRisk and OmvRisk lists, and nothing keeps them in
        /// step with the list lengths.
        /// </summary>
        int _pscRiskScoreCount;
        int _omvRiskScoreCount;
        bool _isPscRiskVisible;
        bool _isOmvRiskVisible;
        /// <summary>
        /// These lists start null, so readers must check for null before reading elements.
        /// </summary>
        List<int?> _pscRisk;
        List<int?> _omvRisk;
        List<int?> _pscRiskDummy;
        #endregion
        #region Public Properties

        public int AgeInYears
        {
            get => _ageInYears;
            set => Set(() => AgeInYears, ref _ageInYears, value);
        }
        public string GeneralType
        {
            get => _generalType;
            set => Set(() => GeneralType, ref _generalType, value);
        }
        public string VesselRisk
        {
            get => _vesselRisk;
            set => Set(() => VesselRisk, ref _vesselRisk, value);
        }
        public int FleetVesselTimeCount
        {
            get => _fleetVesselTimeCount;
            set => Set(() => FleetVesselTimeCount, ref _fleetVesselTimeCount, value);
        }
        public int RiskScore
        {
            get => _riskScore;
            set => Set(() => RiskScore, ref _riskScore, value);
        }
        public int PSCRiskTotal
        {
            get => _pSCRiskTotal;
            set => Set(() => PSCRiskTotal, ref _pSCRiskTotal, value);
        }
        /// <summary>
        /// The Set call in the PSCRiskTotal setter names only PSCRiskTotal. This value has no field
        /// of its own and is worked out again on each read.
        /// </summary>
        public string PscRiskScoreColor { 
            get 
            {
                // The thresholds work as follows. A total of 5 or more gives RED. A total of 0 or
                // below, such as 0 or -1, gives GREEN. Totals from 1 to 4, such as 3, give AMBER.
                if(PSCRiskTotal>4)
                {
                    return "RED";
                }
                else if(PSCRiskTotal<1)
                {
                    return "GREEN";
                }
                else 
                {
                    return "AMBER";
                }
            }
        }
         public bool IsRiskScoreNegative
        {
            get => _isRiskScoreNegative;
            set => Set(() => IsRiskScoreNegative, ref _isRiskScoreNegative, value);
        }
        public int FleetCompanyTimeCount
        {
            get => _fleetCompanyTimeCount;
            set => Set(() => FleetCompanyTimeCount, ref _fleetCompanyTimeCount, value);
        }
        public int MarineVesselTimeCount
        {
            get => _marineVesselTimeCount;
            set => Set(() => MarineVesselTimeCount, ref _marineVesselTimeCount, value);
        }
        public int MarineCompanyTimeCount
        {
            get => _marineCompanyTimeCount;
            set => Set(() => MarineCompanyTimeCount, ref _marineCompanyTimeCount, value);
        }
        public int MasterRankTimeCount
        {
            get => _masterRankTimeCount;
            set => Set(() => MasterRankTimeCount, ref _masterRankTimeCount, value);
        }
        public int MasterCompanyTimeCount
        {
            get => _masterCompanyTimeCount;
            set => Set(() => MasterCompanyTimeCount, ref _masterCompanyTimeCount, value);
        }
        public int ChiefRankTimeCount
        {
            get => _chiefRankTimeCount;
            set => Set(() => ChiefRankTimeCount, ref _chiefRankTimeCount, value);
        }
        public int ChiefCompanyTimeCount
        {
            get => _chiefCompanyTimeCount;
            set => Set(() => ChiefCompanyTimeCount, ref _chiefCompanyTimeCount, value);
        }
        public int PscRiskScoreCount
        {
            get => _pscRiskScoreCount;
            set => Set(() => PscRiskScoreCount, ref _pscRiskScoreCount, value);
        }
        public int OmvRiskScoreCount
        {
            get => _omvRiskScoreCount;
            set => Set(() => OmvRiskScoreCount, ref _omvRiskScoreCount, value);
        }
        public bool IsPscRiskVisible
        {
            get => _isPscRiskVisible;
            set => Set(() => IsPscRiskVisible, ref _isPscRiskVisible, value);
        }
        public bool IsOmvRiskVisible
        {
            get => _isOmvRiskVisible;
            set => Set(() => IsOmvRiskVisible, ref _isOmvRiskVisible, value);
        }
        /// <summary>
        /// Only assigning a new list goes through Set. Adding to or removing from the current list
        /// uses List&lt;T&gt;, which raises no notification.
        /// </summary>
        public List<int?> PscRisk
        {
            get => _pscRisk;
            set => Set(() => PscRisk, ref _pscRisk, value);
        }
        public List<int?> OmvRisk
        {
            get => _omvRisk;
            set => Set(() => OmvRisk, ref _omvRisk, value);
        }
        public List<int?> PscRiskDummy
        {
            get => _pscRiskDummy;
            set => Set(() => PscRiskDummy, ref _pscRiskDummy, value);
        }

        #endregion
    }
}

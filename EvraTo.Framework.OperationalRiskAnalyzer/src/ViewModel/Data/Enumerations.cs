/*
 * Defines the operational risk overview metrics, each tagged through EnumValueData with a display
 * Name and a KeyValue string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public static class Enumerations
    {
        #region OperationalRisk             


        /// <summary>
        /// Members come in pairs sharing a prefix (Fleet, Marine, Master, Chief), each a
        /// vessel-time or rank-time entry followed by a company-time entry, then the two risk
        /// scores; numeric values run 0 to 9 without gaps.
        /// </summary>
        public enum OperationalRiskAnalyzerOverviewEnum
        {
            [EnumValueData(Name = "Time in Charge of the Vessel",  KeyValue = "FleetVesselTime")]
            FleetVesselTime = 0,
            /// <summary>
            /// Display names repeat across pairs ("Time with Company" appears four times), so only
            /// KeyValue, which matches each member name, tells the members apart.
            /// </summary>
            [EnumValueData(Name = "Time with Company", KeyValue = "FleetCompanyTime")]
            FleetCompanyTime = 1,
            [EnumValueData(Name = "Time in Charge of the Vessel", KeyValue = "MarineVesselTime")]
            MarineVesselTime = 2,
            [EnumValueData(Name = "Time with Company", KeyValue = "MarineCompanyTime")]
            MarineCompanyTime = 3,
            [EnumValueData(Name = "Time in Rank", KeyValue = "MasterRankTime")]
            MasterRankTime = 4,
            [EnumValueData(Name = "Time with Company", KeyValue = "MasterCompanyTime")]
            MasterCompanyTime = 5,
            [EnumValueData(Name = "Time in Rank", KeyValue = "ChiefRankTime")]
            ChiefRankTime = 6,
            [EnumValueData(Name = "Time with Company", KeyValue = "ChiefCompanyTime")]
            ChiefCompanyTime = 7,
            [EnumValueData(Name = "PSC - Risk Score", KeyValue = "PscRiskScore")]
            PscRiskScore = 8,
            [EnumValueData(Name = "OMV - Risk Score", KeyValue = "OmvRiskScore")]
            OmvRiskScore = 9

        }

        #endregion
    }
}

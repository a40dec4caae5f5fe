/*
 * Works out boolean classification flags for an office hazard/occurrence report from its report
 * type, status and category keys and its vessel type description. The constructor stores the
 * report type and sets the status and passenger-vessel flags. It then calls SetReportTypeFlags,
 * which sets the type flags and ParentReportType. The computed properties combine those flags so
 * callers can test report groups.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccIncidentCommon
    {
        #region Public Property

        /// <summary>
        /// Near misses and observations give false here. Only an incident, or an accident whose
        /// crew, passenger or third-party flag is set, gives true.
        /// </summary>
        public bool IsAccidentIncident
        {
            get
            {
                return IsIncident || IsAccident;
            }

        }

        public bool IsAccident
        {
            get { return IsCrewAccident || IsPassengerAccident || IsThirdPartyAccident; }
        }

        public bool IsCrewOrThirtyPrtyAccident
        {
            get { return IsCrewAccident || IsThirdPartyAccident; }
        }

        public bool IsObservationOrNearMs
        {
            get { return IsObservation || IsNearMiss; }

        }

        /// <summary>
        /// The constructor sets none of the illness flags, so this stays false unless a caller sets
        /// one through its setter.
        /// </summary>
        public bool IsIllnessReport
        {
            get
            {
                return IsCrewIllness || IsPassengerIllness || IsThirdPartyIllness;
            }
        }



        /// <summary>
        /// The report type key the flags were worked out from.
        /// </summary>
        public string ReportTypeID { get; set; }

        /// <summary>
        /// The description of the report's parent type.
        /// </summary>
        public string ParentReportType { get; set; }

        /// <summary>
        /// Set only in the incident branch, when the category equals the IE key.
        /// </summary>
        public bool EquipmentFailure { get; set; }

        public bool IsCrewAccident { get; set; }

        public bool IsCrewIllness { get; set; }

        public bool IsPassengerAccident { get; set; }

        public bool IsPassengerIllness { get; set; }

        public bool IsThirdPartyAccident { get; set; }

        public bool IsThirdPartyIllness { get; set; }

        public bool IsIncident { get; set; }

        public bool IsNearMiss { get; set; }

        public bool IsObservation { get; set; }

        /// <summary>
        /// For an observation whose category matches neither SA nor OB, both this and IsUnsafeObs
        /// stay false.
        /// </summary>
        public bool IsSafeObs { get; set; }

        public bool IsUnsafeObs { get; set; }

        public bool IsClosed { get; set; }

        public bool IsDraft { get; set; }

        public bool IsPassengerVessel { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        ///  constractor
        /// </summary>
        public OfficeHazOccIncidentCommon(string reportTypeId, string statusId, string categoryId, string VtyDesc)
        {
            ReportTypeID = reportTypeId;
            // Matches the status by exact string equality against the enum key values. Any other
            // status, including null, leaves both IsClosed and IsDraft false.
            IsClosed = statusId == EnumsHelper.GetKeyValue(HazOccReportStatus.CLOSED);
            IsDraft = statusId == EnumsHelper.GetKeyValue(HazOccReportStatus.DRAFT);
            // Case-insensitive substring search under the current culture, with null giving false.
            // For example, "passenger ship (cruise)" gives true and "Bulk Carrier" gives false.
            IsPassengerVessel = VtyDesc != null && VtyDesc.IndexOf("Passenger Ship", 0, StringComparison.CurrentCultureIgnoreCase) >= 0 ? true : false;
            // Has to run after ReportTypeID is assigned, because SetReportTypeFlags reads that
            // property.
            SetReportTypeFlags(categoryId);
        }

        #endregion
        #region Private Method
        /// <summary>
        /// At most one branch runs, chosen by ReportTypeID. An unmatched report type sets no type
        /// flag and leaves ParentReportType null.
        /// </summary>
        private void SetReportTypeFlags(string categoryId)
        {
            if (ReportTypeID == EnumsHelper.GetKeyValue(OfficeHazOccReportCodes.Accident))
            {
                ParentReportType = EnumsHelper.GetDescription(EvraTo.DataServices.Shared.Enumerations.Vessel.HazOccReportCodes.ACC);
                // An accident whose category matches neither CA nor TA still gets a
                // ParentReportType, but no accident flag, so IsAccident stays false.
                if (categoryId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.CA))
                {
                    IsCrewAccident = true;
                }
                else if (categoryId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.TA))
                {
                    IsThirdPartyAccident = true;
                }
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(OfficeHazOccReportCodes.NearMiss))
            {
                IsNearMiss = true;
                ParentReportType = EnumsHelper.GetDescription(OfficeHazOccReportCodes.NearMiss);
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(OfficeHazOccReportCodes.Incident))
            {
                IsIncident = true;
                ParentReportType = EnumsHelper.GetDescription(OfficeHazOccReportCodes.Incident);
                EquipmentFailure = categoryId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.IE);
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(OfficeHazOccReportCodes.Observation))
            {
                ParentReportType = EnumsHelper.GetDescription(OfficeHazOccTypeCodes.SO);
                IsObservation = true;
                IsSafeObs = categoryId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.SA);
                IsUnsafeObs = categoryId == EnumsHelper.GetKeyValue(OfficeHazOccTypeCodes.OB);
            }
        }


        #endregion
    }
}

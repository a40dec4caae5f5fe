#region NameSpaces
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is the base class for the View model of Hazard/OMD/Incident/Accident
    /// </summary>
    public partial class IncidentCommon
    {
        /// <summary>
        /// Derived on every read from the three accident flags. It is true only when the report is
        /// a HazPag report whose category is crew, passenger or third party.
        /// </summary>
        public bool IsAccident
        {
            get
            {
                return IsCrewAccident || IsPassengerAccident || IsThirdPartyAccident;
            }
        }

        public bool IsIllnessReport
        {
            get
            {
                return IsCrewIllness || IsPassengerIllness || IsThirdPartyIllness;
            }
        }

        /// <summary>
        /// Constructor which sets the report type flags
        /// </summary>
        public IncidentCommon(string reportTypeId, string statusId, string categoryId, string VtyDesc)
        {
            ReportTypeID = reportTypeId;
            // Closed and draft compare the status with fixed keys. Any other status leaves both
            // false.
            IsClosed = statusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Completed);
            IsDraft = statusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Draft);
            // IndexOf returning 0 or more means the vessel type text contains "Passenger Ship"
            // anywhere, case-insensitive under the current culture. A null vessel type always
            // leaves this false.
            IsPassengerVessel = VtyDesc != null && !(VtyDesc.IndexOf("Passenger Ship", 0, StringComparison.CurrentCultureIgnoreCase) < 0);
            SetReportTypeFlags(categoryId);
        }



        /// <summary>
        /// Set the flags to indicate which type of report it is, withthe following logic:
        ///
        ///When user has selected accident/illness for type of event, and crew for type of person, the report type is “Crew Accident”.
        ///When user has selected accident/illness for type of event, and passenger for type of person, the report type is “Passenger Accident”.
        ///When user has selected accident/illness for type of event, and third party for type of person, the report type is “Third Party Accident”.
        ///When user has selected incident for type of event, and equipment failure for incident type, the report type is “Equipment Failure”.
        ///When user has selected incident for type of event, and equipment failure for incident type, the report type is “Equipment Failure”.
        ///When user has selected safe or unsafe on observation event type in step 2, the report type is “Observation”.
        /// </summary>
        private void SetReportTypeFlags(string categoryId)
        {
            // The report type decides the parent type, and the category only refines it. A
            // category that matches none of the listed codes leaves every person flag false, so
            // IsAccident and IsIllnessReport stay false too.
            if (ReportTypeID == EnumsHelper.GetKeyValue(HazOccReportCodes.HazPag))
            {
                ParentReportType = EnumsHelper.GetDescription(HazOccReportCodes.HazPag);
                if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.CrewAccident))
                {
                    IsCrewAccident = true;
                }
                else if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.PassengerAccident))
                {
                    IsPassengerAccident = true;
                }
                else if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.ThirdPartyAccident))
                {
                    IsThirdPartyAccident = true;
                }
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(HazOccReportCodes.Illness))
            {
                ParentReportType = EnumsHelper.GetDescription(HazOccReportCodes.Illness);
                if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.CrewIllness))
                {
                    IsCrewIllness = true;
                }
                else if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.PassengerIllness))
                {
                    IsPassengerIllness = true;
                }
                else if (categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.ThirdPartyIllness))
                {
                    IsThirdPartyIllness = true;
                }
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(HazOccReportCodes.NearMiss))
            {
                IsNearMiss = true;
                ParentReportType = EnumsHelper.GetDescription(HazOccReportCodes.NearMiss);
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(HazOccReportCodes.Incident))
            {
                IsIncident = true;
                ParentReportType = EnumsHelper.GetDescription(HazOccReportCodes.Incident);
                // Equipment failure is recorded only for incident reports. For any other report
                // type it keeps its default.
                EquipmentFailure = categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.EquipmentFailure);
            }
            else if (ReportTypeID == EnumsHelper.GetKeyValue(HazOccReportCodes.Observation))
            {
                // The parent type here takes its description from the type-code enumeration, not
                // from the report-code enumeration used by the other branches.
                ParentReportType = EnumsHelper.GetDescription(HazOccTypeCodes.Observation);
                IsObservation = true;
                // Safe and unsafe are tested separately, so a category that is neither leaves both
                // false while IsObservation stays true.
                IsSafeObs = categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.SafeObs);
                IsUnsafeObs = categoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.UnsafeObs);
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

        public bool IsSafeObs { get; set; }

        public bool IsUnsafeObs { get; set; }

        public bool IsClosed { get; set; }

        public bool IsReopened { get; set; }

        public bool IsDraft { get; set; }

        public bool IsPassengerVessel { get; set; }

        /// <summary>
        /// True for an accident to crew or to a third party.
        /// </summary>
        public bool IsCrewOrThirtyPrtyAccident
        {
            get { return IsCrewAccident || IsThirdPartyAccident; }
        }

        /// <summary>
        /// True for an accident of any kind or an incident.
        /// </summary>
        public bool IsAccidentIncident
        {
            get { return IsAccident || IsIncident; }
        }

        public bool IsObservationOrNearMs
        {
            get { return IsObservation || IsNearMiss; }
        }

    }
}

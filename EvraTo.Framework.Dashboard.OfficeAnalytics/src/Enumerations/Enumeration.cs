/*
 * Declares the office analytics enumerations: the two tab kinds, and the vessel-count categories,
 * each carrying an EnumValueData attribute with a display Name and a KeyValue string. The enum
 * values themselves are implicit and run in declaration order, so code that stores or compares
 * them as integers depends on member order, while the attribute text is read separately.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations
{
    /// <summary>
    /// Enums are nested, so outside code refers to them as Enumeration.TabItemType and
    /// Enumeration.TechnicalManagerVesselCount.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// TabItemType
        /// </summary>
        public enum TabItemType
        {
            /// <summary>
            /// No explicit values are given, so SeriousIncidents is 0 and PscDetention is 1, and
            /// inserting a member above either shifts them.
            /// </summary>
            SeriousIncidents,
            PscDetention
        }

        /// <summary>
        /// TechnicalManagerVesselCount
        /// </summary>
        public enum TechnicalManagerVesselCount
        {
            /// <summary>
            /// KeyValue strings repeat across members, so they do not identify a member on their
            /// own.
            /// </summary>
            [EnumValueData(Name = "Serious Incidents", KeyValue = "2")]
            Incident,

            /// <summary>
            /// The enum's integer value and its KeyValue differ: Incident is 0 with KeyValue "2",
            /// and Accident is 1 with KeyValue "1".
            /// </summary>
            [EnumValueData(Name = "Serious Accidents", KeyValue = "1")]
            Accident,

            [EnumValueData(Name = "Certificates Overdue", KeyValue = "1")]
            CertificatesOverdue,
                       
            [EnumValueData(Name = "Inspections Overdue", KeyValue = "1")]
            InspectionOverdue,

            /// <summary>
            /// The member name is shorter than the display name, so code that searches by display
            /// text must use the Name string, not the member name.
            /// </summary>
            [EnumValueData(Name = "Environmental Inspections Overdue", KeyValue = "2")]
            EnvironmentInsp,

            /// <summary>
            /// The display names hold the thresholds shown to users; changing a threshold means
            /// editing the name too.
            /// </summary>
            [EnumValueData(Name = "Supt. Inspection with < 3 Findings", KeyValue = "3")]
            SuptInspection,

            [EnumValueData(Name = "Overdue Finding for Defects", KeyValue = "2")]
            ODFD,

            [EnumValueData(Name = "Vetting with > 4 Findings", KeyValue = "4")]
            VettingFindings,

            [EnumValueData(Name = "Vetting Rejections", KeyValue = "5")]
            VettingRejection,

            [EnumValueData(Name = "Conditions of Class", KeyValue = "6")]
            ConditionOfClass,

            [EnumValueData(Name = "Overdue Vessel Inspection", KeyValue = "7")]
            OverdueVesselInspection,

            /// <summary>
            /// Member names are short forms that must stay as they stand where they are looked up
            /// by name.
            /// </summary>
            [EnumValueData(Name = "Overdue Maintainance > 4%", KeyValue = "1")]
            OCMG4P,

            [EnumValueData(Name = "Overdue Critical Maintainance", KeyValue = "2")]
            OCM,

            [EnumValueData(Name = "Dry-dock / IWS in next 6 months", KeyValue = "1")]
            DD6M,

            [EnumValueData(Name = "Overdue Defects", KeyValue = "1")]
            ODF,

            [EnumValueData(Name = "Port State Control Detention", KeyValue = "1")]
            PSCD,

            /// <summary>
            /// OffHire comes before OffHireTechnical and carries the higher KeyValue, "2" against
            /// "1", so ordering by KeyValue and ordering by declaration disagree here.
            /// </summary>
            [EnumValueData(Name = "Off-Hire Others", KeyValue = "2")]
            OffHire,

            [EnumValueData(Name = "Off-Hire Technical Breakdown", KeyValue = "1")]
            OffHireTechnical,

            [EnumValueData(Name = "Charter Underperformance (Speed)", KeyValue = "1")]
            CharterUnderperformanceSpeed,

            [EnumValueData(Name = "Charter Underperformance (Fuel)", KeyValue = "1")]
            CharterUnderperformanceFuel,

            [EnumValueData(Name = "In Technical Management", KeyValue = "1")]
            InTechnicalManagement,

            [EnumValueData(Name = "Left Technical Management", KeyValue = "1")]
            LeftTechnicalManagement,

            [EnumValueData(Name = "Environmental Training Compliance", KeyValue = "1")]
            EnvironmentalTrainingCompliance,

            /// <summary>
            /// The display text holds the percentage and comparison sign, and the member name
            /// carries neither.
            /// </summary>
            [EnumValueData(Name = "OPEX 5% > Budget", KeyValue = "1")]
            OperationalExpenditure,

            /// <summary>
            /// This is the 25th member, so its implicit integer value is 24, and new members
            /// appended after it take 25 onward.
            /// </summary>
            [EnumValueData(Name = "Seafarer Declaration Compliance", KeyValue = "1")]
            SeafarerDeclarationCompliance
        }
    }
}

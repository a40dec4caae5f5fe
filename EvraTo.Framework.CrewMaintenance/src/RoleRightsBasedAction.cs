/*
 * Holds a flat set of public string constants, each a GUID-formatted text value under a
 * descriptive action name, so other code can refer to a value by its name rather than by the
 * literal. The class has no methods, fields or state, so nothing needs to be created or called in
 * any order; callers read the constants directly from the type.
 */
namespace EvraTo.Framework.CrewMaintenance
{
    /// <summary>
    /// Every member is const, so the C# compiler copies each value into any assembly that refers to
    /// it. A changed value therefore takes effect in that assembly only after it is rebuilt.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// The values are upper-case hexadecimal text, while Guid.ToString() produces lower-case.
        /// Comparing one of these with a formatted Guid needs an ordinal case-insensitive
        /// comparison, or both sides parsed with Guid.Parse.
        /// </summary>
        public const string DocumentMaintainer = "1139E16B-EEC0-476D-A7B0-B2323912B226";
        public const string DocumentMaintainerOperation = "E694460E-43E7-41E6-8546-6DB1D1D59983";
        public const string RankMaintainer = "B8359953-0E9E-4446-A280-5BE2A2A4F825";
        public const string RankMaintainerOperation = "3272BFA5-9D69-4B26-AF87-58403427A144";
        public const string SaveTravelCostMaintainer = "AD99A88C-25A4-46A4-A970-0F88CCC8D709";
        public const string SaveEngineCategoryMaintainer = "5969899C-42A3-46BB-B288-0C6DEA833CA7";
        public const string HOBMaintainerOperation = "7398DB47-B124-4683-9000-5CFA4FFCA241";
        public const string HOBGroupReportOperation = "554EFDC8-682F-4960-A1C7-9B629D1E596C";
        /// <summary>
        /// The names from here on cover crew expense entries and their attachments, through the
        /// approve, reject, validate, split and correction steps. A newly added name needs its own
        /// distinct value, because code that compares values cannot tell apart two names that hold
        /// the same text.
        /// </summary>
        public const string AddCrewExpense = "E0CA7B92-CAFD-4BFF-B4E0-DEA2316AB94C";
        public const string AssignedCoys = "62602B27-28C3-49F2-816E-C0A5B9D5718D";
        public const string CrewExpensesApproverViewFilters = "5971F732-133F-433A-B4AC-18C31F22FF1F";
        public const string EditCrewExpenseDetails = "7BD60A79-6E93-4949-B3A4-42AD863A108A";
        public const string DeleteCrewExpenseDetails = "C73D1493-DC26-4703-B52D-55242FAAB865";
        public const string AddCrewExpenseAttachment = "FF913573-E6F5-4F93-9DB4-67B97D663CE5";
        public const string DeleteCrewExpenseAttachment = "072BE7C8-9004-4267-AC5D-6C331A89A813";
        public const string RejectCrewExpenseDetails = "B11D4D5F-6D5E-4BE8-BD0F-8E0DE435C476";
        public const string ApproveCrewExpenseDetails = "36AEA779-F49F-4FF7-BA33-B08D62E751E9";
        public const string ValidateCrewExpenseDetails = "14FF2174-9CD5-4435-8BA5-4FD0861BBA5F";
        public const string SplitCrewExpenseDetails = "C85D967B-84A7-4F2A-9731-8F6605F60663";
        public const string MarkCrewExpenseAsCorrectionRequired = "2DE8A680-F6DA-4ECF-9BD8-93205469B0CF";
        public const string AddCrewCell = "E8F8FAAB-AF0B-4F0E-BB7E-449E324AC21C";
        public const string EditCrewCell = "AD9A0061-596D-41C1-9D6E-AC2A27AF92D8";
        public const string CBAUpload = "6EAADB87-7654-4444-BF11-A5B2413E7DD4";
        public const string CBADownload = "7194BFED-0E5B-4148-8B6D-2215CB964E08";
        public const string MarkDocumentAsStatutory = "3F240032-EAFE-47BC-A40C-5A2CC72E282C";
        public const string AddEditLetterTemplate = "DAF493ED-16DD-4582-B197-5C7A1C102ABC";
        public const string ViewLetterTemplateType = "5D4A63BF-C06A-4B66-B53E-557AE97CA91B";
        public const string AddEditLetterTemplateType = "DF4D84A4-757C-4DF4-AD29-F8F564CA7171";
        public const string ViewExpenseCategoryMappingDetails = "C97F51E2-394D-4FE3-9490-C00BADDD0DCD";
        public const string AddEditExpenseCategoryMappingDetails = "F080521B-E92C-4253-A03C-E3AEA392750D";
        public const string AddComplianceTemplate = "10505CD2-C94B-4E52-A62A-52373733A438";
        public const string CopyComplianceTemplate = "192FDB56-DA75-4D44-BDDE-E69C20F01917";
        public const string EditComplianceTemplate = "F81517CD-5155-40AA-AE0B-389A3B696739";
        public const string ViewComplianceTemplate = "048B548A-B2ED-4B3A-A0D3-6FD9B55F985A";
        public const string PortToAirportMapping = "FAC04229-C2B0-4BA7-B1ED-27777853917C";
        public const string EditComplianceCoreTemplate = "B8C4A97C-426D-427E-988A-0A12010C6D11";
        public const string CrewExpenseSendForPaymentControl = "C24F52FF-94D9-4EDA-8110-99092C7F8C3D";
        public const string CrewExpensePaidControl = "F024D370-3E3A-41AA-940A-C88F31FF1CAA";
        public const string AddAttributeGroup = "E09EAE29-EC82-410A-8F19-EA762AABF848";
        public const string EditAttributeGroup = "423BA183-0577-4795-8783-33DD984E396D";
        public const string AddAttributeType = "C395691B-446E-482A-B9E5-244FC20013C6";
        public const string ComplianceRuleSetupTab = "125CCD86-078D-4CEE-8F4A-CFE684AF75B0";
        public const string AddEditComplianceRules = "F53AEEB1-07A6-46A8-BC10-AB82CE2EE82C";
        public const string EditAttributeType = "B3242210-C243-4A57-B34B-7FC4AE484B69";
        /// <summary>
        /// AllowModificationAfterSentToPayment and AllowModificationAfterValidaton hold separate
        /// values. The second keeps its spelling as declared, and renaming it breaks every
        /// reference to that name.
        /// </summary>
        public const string AllowModificationAfterSentToPayment = "7D3D46B0-B969-4258-B1AA-F585780B9159";
        public const string MapEngineModel = "0E8785E6-CEE8-47B3-B597-E236AAC6ACD4";
        public const string AddNewModel = "81BE9E7F-9E72-4349-A5C2-D254773C4887";
        public const string AllowModificationAfterValidaton = "03167825-93BF-4165-B314-B5606BB83AA1";
        public const string ExportAndMergeAttachment = "F0D00E03-E788-40B6-9B17-0F81E06E51AF";
        /// <summary>
        /// Each wage scale name (add, edit, copy and rank-equivalent mapping) holds a separate
        /// value. The class defines no grouping, so code that handles them together must list every
        /// name itself.
        /// </summary>
        public const string AddWageScaleHeaderDetails = "AAB2A039-234D-40EB-B6A5-31A79AC59397";
        public const string EditWageScaleHeaderDetails = "EE24C8E2-FE2C-457E-BB75-28C26F7DA99C";
        public const string CopyWageScaleHeaderDetails = "31871A80-8B5F-46DE-B3BF-85F1BA8F3460";
        public const string MapWageScaleRankEquivalent = "90C7E966-A141-4512-B684-EBB3152B9130";
    }
}

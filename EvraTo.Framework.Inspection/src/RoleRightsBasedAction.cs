/*
 * Gives names to fixed identifier strings for the actions and areas of the inspection module, one
 * const per right, so code can refer to a right by name instead of by its raw value. The class
 * only holds these values and does no lookup or check of its own. As compile-time constants they
 * are copied into referencing assemblies, so changing a value means rebuilding those callers.
 */
namespace EvraTo.Framework.Inspection
{
    /// <summary>
    /// Not marked static, unlike Messages, so the compiler-supplied public constructor lets it be
    /// instantiated. It has no instance members, though, and its constants are reached through the
    /// type name.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Each value is written as an uppercase hyphenated GUID in the 8-4-4-4-12 form. String ==
        /// in C# is ordinal and case-sensitive, so a lowercase spelling of the same GUID would not
        /// compare equal unless the caller normalises case or parses both as Guid.
        /// </summary>
        public const string AddInspection = "2927CE06-60DA-4BF0-919C-75316C5B6ED4";
        public const string AddFinding = "211CB626-8D18-4702-8E2F-0A5986392398";
        public const string AddAction = "E72CFCE9-EEE6-4DEF-95C4-0B80E5EBF5AD";
        public const string Addscreening = "DFE33849-DD11-4B01-A4C4-1DD6677E7CAE";
        public const string EditInspection = "49C4F33D-D644-41E8-A157-26FF46FB25D7";
        public const string EditFinding = "59E86A3F-BA46-409F-8500-6D8608AA427C";
        public const string EditAction = "32D33941-290E-4F07-916D-1526F03C1139";
        public const string ClearAction = "4A710EC0-DACF-4F9B-A3E0-A6A85801830B";
        public const string LinkDefect = "FD070605-7744-443C-BCDE-F066877C7BD4";
        public const string EditScreening = "27D2AE64-9662-4162-8F40-37D87D35F934";
        public const string AddSupportingDocument = "29013FBA-9950-45C0-BCC7-CC5D5CBBE930";
        public const string ViewSupportingDocument = "0151A9A0-0DE2-43BE-B89A-598BFBCA6D2E";
        public const string DeleteSupportingDocument = "B2E5A823-7478-432D-A3E5-70514737E4AA";
        public const string ImportSireInspection = "7E884AC2-84EF-4EAA-9577-A188FCD3FA3A";
        public const string ImportInspection = "44EB4995-1607-4AAA-A661-2122F039097F";
        public const string CloseInspection = "244C0560-E9E4-4146-A41E-859826CC9EBA";
        public const string DeleteInspection = "FC792529-9310-43B2-80CE-8E79E36E37DA";
        public const string Analysis = "84E66CE6-80B9-4F93-8A99-6F08770C1384";
        public const string SireAnalysis = "EED5484E-9C0D-433F-8BC6-D076424DF99E";
        public const string PSCRiskAnalysis = "5C4FFEEB-6883-4C60-9C6C-6F1BB6577CA1";
        public const string AddRatingPhotograph = "9D8D8D64-872F-457D-8A2A-0A46592760C7";
        public const string VesselInspectionReportPrint = "9D47ACA5-255C-4A1D-BD96-B0AE6E1A5435";
        public const string AddAgreedStandardScaleTemplate = "9A36C76D-759F-4B64-9561-CFAE28623F0B";
        public const string EditAgreedStandardScaleTemplate = "ED1A0678-D35A-4BB0-AB9D-83986CBEFC79";
        public const string DeleteAgreedStandardScaleTemplate = "1586159C-AB6B-4221-86B8-DCF7962F67BA";
        public const string CopyAgreedStandardScaleTemplate = "C184129B-A6DC-4B67-B0BA-2AA7A9D561FD";
        public const string ActivateAgreedStandardScaleTemplate = "1E05A435-F6E5-4C9B-8C3F-43212F40177B";
        public const string SireInspection = "C39F5662-0306-43C3-B3DF-7C1EF5D29A52";
        public const string OutstandingFindings = "A807FB39-7A57-4DB3-8842-4FA68C347445";
        public const string PortStateControl = "29EC91A1-EBCC-4321-B2AD-997C2F5F0B57";
        public const string OilMajorVetting = "C73D79B6-909F-42B4-957A-70A3A1DD316E";
        public const string ShowDetainedVessels = "FCD32D5B-6728-436D-AB52-273B1B898B13";

        /// <summary>
        /// The line break is only for length; the value is still a single literal.
        /// </summary>
        public const string VesselInspectionSummaryReportPrint =
            "974BBFBC-8A14-4965-921E-E9E7D1DEB109";

        public const string VesselInspectionPhotographReportPrint =
            "4CFC5E99-7F63-4980-9AAC-77C5A46AA301";

        public const string CopyFromPreviousReportDetail =
            "448A78E6-A426-4DAC-8B44-7DD34A2D70BD";

        public const string LinkRequisition = "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849";

        public const string ReopenFinding = "2F94CCFC-83D6-4899-BED4-E33723AA5D8C";

        public const string UpdateDetentionDetails = "F8B410A6-F166-4D15-A6BC-CB9779737859";

        public const string ReopenFindingCorrectiveActions =
            "5157E00B-F245-4552-A2B1-22175155A521";

        public const string CloseFinding = "F9ABDEBB-8DE0-4180-9524-E6D21941A178";
        public const string InspectionQAReport = "95D58428-5AA8-476D-92F8-3456CB30C16B";
        public const string DeleteScreening = "B09BDF65-1696-4B8C-BE10-5A6E12159D26";
        /// <summary>
        /// Is the last entry and follows the same uppercase GUID form as the rest.
        /// </summary>
        public const string InspectionVChat = "A69E9D6D-D5BB-4121-9917-466A3945DEA3";
    }
}

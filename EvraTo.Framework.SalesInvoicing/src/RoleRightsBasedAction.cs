/*
 * Defines a flat set of public string constants, so other code can refer to each value by name
 * instead of repeating the literal. Most values are upper-case hex text in the 8-4-4-4-12 GUID
 * layout. The class has no fields, methods or state other than these constants. Blank lines and
 * name prefixes are the only grouping, with no nested types or enums.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.SalesInvoicing
{
    /// <summary>
    /// Every member is a const string, so the compiler copies each value into any assembly that
    /// uses it. A changed value reaches another assembly only after that assembly is recompiled. C#
    /// allows const members only through the type name, as in
    /// RoleRightsBasedAction.ConfirmShipment, and never through an instance.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// These literals are upper-case, but Guid.ToString() returns lower-case hex. An ordinal,
        /// case-sensitive match against a formatted Guid would therefore miss. A case-insensitive
        /// comparison, or comparing parsed Guid values, would match.
        /// </summary>
        public const string EntitySalesInvoicing_Create_EditInvoice = "06FE775D-942A-4EED-8A21-95872F88E9F6";
        public const string EntitySalesInvoicing_Create_EditCreditNote = "5F7F9B14-0372-4B18-9750-4710D0C93FBA";
        public const string EntitySalesInvoicing_RequestApprovalInvoice = "A7AFFE0F-634C-4704-866E-D1FE0EBF83C6";
        public const string EntitySalesInvoicing_RequestApprovalCreditNote = "EB634213-8056-41FD-AF99-7A3C51553306";
        public const string EntitySalesInvoicing_RejectInvoice = "39D4D053-2791-42A2-A2ED-40E4AF9B2F45";
        public const string EntitySalesInvoicing_RejectCreditNote = "805EA694-2D13-4D4B-A601-3FC02CC6DC86";
        public const string EntitySalesInvoicing_ApproveInvoice = "4AE916AF-FDC8-4607-A9B1-3270585F9CE1";
        public const string EntitySalesInvoicing_ApproveCreditNote = "886C0D6A-3937-4637-AF81-5C5E616C17CD";
        public const string EntitySalesInvoicing_IssueInvoice = "00AA152F-44C8-4661-BC1D-636AF9822122";
        public const string EntitySalesInvoicing_IssueCreditNote = "63ABF7BD-20F4-4187-A317-0A27DAA064B2";
        public const string EntitySalesInvoicing_AdminToolsDeleteAction = "1E9C3B1F-4615-47C5-BCE8-F9E6F5468C58";
        public const string EntitySalesInvoicing_ScheduleRatesProcess = "7B4E6C2C-E621-4CE6-A52F-0800757A8C8D";
        public const string EntitySalesInvoicing_Add_EditAdminTools = "91224952-88D9-4563-8E0A-A77B4BD8956C";
        public const string EntitySalesInvoicing_ManageSchedulesProcess = "6B457778-D0C6-4116-AF3F-95CEE9C5E2A7";
        public const string EntitySalesInvoicing_ScheduleInvoices = "719D4362-6C6E-4508-89F5-D3EA9EB703F6";
        public const string EntitySalesInvoicing_ScheduleCreditNote = "2CFD646B-37AC-48F7-B352-1A1C27ABD76D";
        public const string EntitySalesInvoicing_Create_EditMasterInvoice = "B763FB27-F2BD-43F1-BF10-052DDDE1602F";
        public const string EntitySalesInvoicing_AddRechargeRecovery = "C58CE25C-DFC0-4F00-B197-C160F93794E6";
        public const string EntitySalesInvoicing_RegenerateDocument = "8F8651A2-A5A1-4EB4-8DD3-96C57E9676E2";

        /// <summary>
        /// The class does not check that values are distinct. If two constants shared one literal,
        /// code comparing against that value could not tell the two names apart, so each new
        /// constant needs a literal not used elsewhere in the class.
        /// </summary>
        public const string VesselSalesInvoicing_CreateEditInvoice = "01EB3204-E268-41C6-9105-119B760F158B";
        public const string VesselSalesInvoicing_RejectInvoice = "31E3C050-3BF6-41F7-A35F-472652823A48";
        public const string VesselSalesInvoicing_ApproveInvoice = "24792196-D26B-4A81-AE62-1E4A2CED66C8";
        public const string VesselSalesInvoicing_IssueInvoice = "3760A215-EC05-4669-AD10-A9A575CA8D7B";
        public const string VesselSalesInvoicing_AdminToolsDeleteItem = "D90990C5-AF8A-4E8F-87E3-09454DC79CF3";
        public const string VesselSalesInvoicing_AddEditCopyAdminTools = "BA82BA79-E2D0-4B31-BC1A-A0BE2BE6EF80";
        public const string VesselSalesInvoicing_CreateEdit_MasterInvoice = "8C68D53E-F3BE-4763-BBC6-5D3D1B35C1C5";
        public const string VesselSalesInvoicing_DeleteInvoice = "CC6D4CAC-F277-4816-8F44-882B019A534C";
        public const string VesselSalesInvoicing_CreateMemo = "2168CAC1-CFF8-44A1-A4FD-010E7A32530D";
        public const string VesselSalesInvoicing_CreateEdit_Template = "F3423935-873B-457C-947A-E56980D6DB1A";


        /// <summary>
        /// These use the EntitySalesInvoiceTemplate prefix, not EntitySalesInvoicing, so a search
        /// on the longer prefix alone skips them.
        /// </summary>
        public const string EntitySalesInvoiceTemplate_Process = "AA7EA429-1CFB-4F31-B766-B490458E1324";
        public const string EntitySalesInvoiceTemplateUploadlogo_Visibility = "98DF9B27-E0EC-4F8D-82EF-9B2F685909F8";

        public const string EntitySalesInvoicing_HOBScheduleRatesProcess = "55EA40F5-5D94-474E-AD87-F1090352B2B9";
        public const string EntitySalesInvoicing_GenerateBillingItems = "319EFFBF-3031-4C5C-80B6-EBA02E843FD9";
        public const string EntitySalesInvoicing_HOBBillingInput = "AF4A1594-7306-42B0-9C79-116C0A14698C";

        public const string EntitySalesInvoicing_AutoConfig = "A2F00474-D0AB-46A7-8FE5-3913A652F5A9";

        public const string EntitySalesInvoicing_GenerateInvoice = "FA6A4AA2-AD07-4CAF-9A87-F74DB4B6A01F";

        public const string EntitySalesInvoicing_UpdateScheduleDate = "9C891159-EF96-4105-84B0-62F9CC0AE5AB";
        public const string EntitySalesInvoicing_ClearScheduleDate = "0D4DC4AD-8C89-474F-ACE7-FF7DD7AB7E1C";

        /// <summary>
        /// These three have no area prefix. C# rejects two members with the same name in one type,
        /// so a later constant reusing any of these names fails to compile.
        /// </summary>
        public const string AddMappedLegalEntity = "3313BDD4-8D90-4343-B6ED-ED4F8B792365";
        public const string EditMappedLegalEntity = "8D2B86A2-F01C-4750-AA11-EA96188E14BE";
        public const string DeleteMappedLegalEntity = "01A1E50F-8414-4EA5-8D79-ED9179680EF8";

        /// <summary>
        /// These names reuse the action suffixes of the Vessel block (CreateEditInvoice,
        /// CreateMemo, RejectInvoice, ApproveInvoice, IssueInvoice, DeleteInvoice) but hold
        /// different literals. The prefix therefore decides which value a caller gets.
        /// </summary>
        public const string ConsolidatedSalesInvoicing_CreateEditInvoice = "59509D86-AECD-44E6-9ECD-72C57C3CAC64";
        public const string ConsolidatedSalesInvoicing_CreateMemo = "73677BA0-9D8E-4ED4-8225-1BDC32D0AF74";
        public const string ConsolidatedSalesInvoicing_RejectInvoice = "2BA6C085-BB60-4058-B5BA-B1CD14F8CD25";
        public const string ConsolidatedSalesInvoicing_ApproveInvoice = "0A8ADF42-1B52-4DF3-806A-F75EC07F8E82";
        public const string ConsolidatedSalesInvoicing_IssueInvoice = "F9148B73-E3CC-4B5F-8A74-D4E330058700";
        public const string ConsolidatedSalesInvoicing_DeleteInvoice = "ED1A72ED-61E0-4304-A5F0-580D5D92AB8B";

        public const string GenerateHOBDraftINVSelectedLines = "56C6E343-D54A-44BE-90DA-476694ADF190";
        public const string RecalculateHOBLines = "D1910477-FE09-42C5-9ABD-EA0F771CE32B";

        public const string ConsolidatedSalesInvoicing_RegenerateDocument = "C2AFE98E-256E-49A2-9F69-380ECD71F0EA";

        public const string ImportCustomerScheduleInv = "59D0FA28-4C13-48FA-8C92-2C9C651D23D9";
        public const string DownloadImportTemplate = "7C40B779-95C6-4A50-908C-505C65285B12";

        /// <summary>
        /// The Menu_ constants are plain strings like the others, and nothing in this type links
        /// them to any menu.
        /// </summary>
        public const string Menu_ShowAdministrativeTools = "41B022BF-1BD0-4434-860B-14FBFA857967";
        public const string Menu_ShowConfigureRateSchedule = "DAC01C61-C254-4DA6-BAA7-2FE2442745AC";

        public const string CreateQuotation = "724BA8DD-8E58-457A-9114-316DB4CC7652";
        public const string AccountGroupMaintainerAddCustomer = "9E6EDAB1-9A2A-4FDE-A292-6DD675DEBE9F";
        public const string AccountGroupMaintainerDeleteCustomer = "E14214B6-B43D-4522-9E1C-A5BFA72E4498";
        public const string AccountGroupMaintainerAddGroup = "F9166271-AC46-4508-85F2-0B2ADC85CFB1";
        public const string AccountGroupMaintainerEditGroup = "C68E20F6-3A07-4365-A790-04D2F8465572";
        public const string AccountGroupMaintainerDeleteGroup = "652AE130-BB07-4BDC-B491-9DC4ADC28619";

        /// <summary>
        /// All members share the type string. Swapping SalesQuotationApprove for
        /// SalesQuotationReject still compiles and silently passes the other literal.
        /// </summary>
        public const string SalesQuotationSubmitForApproval = "D4398B11-5CF9-431A-9E6D-9F8D6E2C64E9";
        public const string SalesQuotationApprove = "7A1F739A-625D-4B46-8C52-2844ED0EFA4E";
        public const string SalesQuotationReject = "0F74D319-B694-4548-90CD-3BBE1F5FDF4F";
        public const string SalesQuotationClose = "4E12BB9A-6A1C-44E6-98F7-4BDD5D1A8AED";
        public const string SalesQuotationSent = "7E821E1F-AE23-4833-8037-A7179B6BDB2E";
        public const string SalesQuotationWon = "8A7C49D9-26F6-49EC-9448-E9B1CD1A89C7";

        public const string EditSalesOrderNotes = "5D9B133F-0C9F-4698-9C69-E2DC0ED9C20E";
        public const string EntitySalesOrdersCreateMemo = "0A507851-22C2-4EAF-B628-47091FD291CF";
        public const string AddSalesOrderAttachment = "0FC1556E-DA9C-456A-A9BD-615653A641C5";
        public const string EditSalesOrderAttachment = "A73B8258-EEF3-464C-8E50-E59322441RENTEVIA";
        public const string DeleteSalesOrderAttachment = "B9594E96-6705-4971-A8C6-A0D573AE13A5";
        public const string ConfirmShipment = "C9D5E17A-41E9-43E9-901B-349CD617BF33";
        public const string SalesQuotationAmend = "CB8DA663-CE2E-4F8E-91B4-77D0C31C06E3";
        public const string LinkSalesOrderPurchaseOrder = "BC927496-B352-4703-9326-97B65D1D1E11";
        public const string CreateEntityRequisition = "83047248-F3E0-46A0-B0D2-AEB1070B904B";

        /// <summary>
        /// Related names are not kept in one block: AccountGroupMaintainer entries appear here and
        /// further up. Search by name to find every related value.
        /// </summary>
        public const string EditCustomerPONumber = "D7EDF797-0135-451F-906F-E9894B067E83";
        public const string AccountGroupMaintainerCopyCustomer = "EAA01F0A-8F9E-4D2F-BBE9-F46D61EE8EA7";
        public const string AccountGroupMaintainerAddPeriodDesc = "EC9EBF5E-6016-44A7-815D-15A08665B10F";
        public const string AutoConfigSalesInvPeriodDescription = "2155AD88-420B-40EB-9868-A4E12B7426FA";
    }
}

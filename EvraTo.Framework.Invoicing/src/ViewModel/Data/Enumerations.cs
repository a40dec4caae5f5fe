/*
 * Groups two enumerations used by the invoicing views. In InvoiceManagementActionMenus, only the
 * first 13 members carry an EnumValueData display name and the other 12 have none.
 * SeafarerRecoveriesAdditionalColumnsEnum lists seven columns, each with a display name and a key
 * value equal to its member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class Enumerations
    {
        /// <summary>
        /// Values are implicit and follow declaration order, so inserting a member shifts the
        /// numeric value of every member after it.
        /// </summary>
        public enum InvoiceManagementActionMenus
        {
            [EnumValueData(Name = "Edit")]
            Edit,
            [EnumValueData(Name = "Allocate Account")]
            AllocateAccount,
            [EnumValueData(Name = "Approve")]
            Approve,
            [EnumValueData(Name = "Dispute")]
            Dispute,
            [EnumValueData(Name = "Resolve Dispute")]
            ResolveDispute,
            [EnumValueData(Name = "Change Routing")]
            ChangeRouting,
            [EnumValueData(Name = "Match")]
            Match,
            [EnumValueData(Name = "Delete")]
            Delete,
            /// <summary>
            /// The display name differs from the member name here, as it does for ViewDetail
            /// labelled View and CreateMemo labelled Create Invoice Memo.
            /// </summary>
            [EnumValueData(Name = "Copy To Credit Note")]
            CreateCreditNote,
            [EnumValueData(Name = "View")]
            ViewDetail,
            [EnumValueData(Name = "Create Invoice Memo")]
            CreateMemo,
            [EnumValueData(Name = "Change To Multi Invoice")]
            ChangeToMultiInvoice,
            [EnumValueData(Name = "Multi Allocate Account")]
            MultiAllocateAccount,
            /// <summary>
            /// From here on no EnumValueData is attached, so these members get no display name from
            /// the attribute.
            /// </summary>
            ActionAllocate,
            ApproveMulti,
            Authorise,
            CopyToCredit,
            CreateInvoiceMemo,
            DeleteInvoice,
            DisplayInvoiceDetail,
            EditInvoice,
            EditInvoiceEntity,
            MultiAllocate,
            NormalToMultiTypeChange,
            ShowInvoiceDetail
        }

        public enum SeafarerRecoveriesAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Crew Id", KeyValue = "CrewId")]
            CrewId,
            [EnumValueData(Name = "Invoice Line Id", KeyValue = "InvoiceLineId")]
            InvoiceLineId,
            [EnumValueData(Name = "Processing Error", KeyValue = "ProcessingError")]
            ProcessingError,
            [EnumValueData(Name = "Original Vessel Data", KeyValue = "OriginalVesselData")]
            OriginalVesselData,
            [EnumValueData(Name = "Processing Status", KeyValue = "ProcessingStatus")]
            ProcessingStatus,
            [EnumValueData(Name = "Sign On", KeyValue = "SignOn")]
            SignOn,
            [EnumValueData(Name = "Sign Off", KeyValue = "SignOff")]
            SignOff
        }
    }
}

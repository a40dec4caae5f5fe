/*
 * Holds string constants for the landing-form module: messenger tokens, command and geometry
 * names, filter menu captions, item-type labels, a file-name pattern and report titles. Most
 * values come from nameof, so each equals its own member name, and renaming such a member also
 * changes the string that senders and receivers match on. The rest are literal display text that
 * can contain spaces.
 */
namespace EvraTo.Framework.InventoryLandingForm
{
    public static class Constant
    {
        public const string AddNewLandingItem = nameof(AddNewLandingItem);
        public const string AddExpectedBackItem = nameof(AddExpectedBackItem);
        public const string AddDamagedGoods = nameof(AddDamagedGoods);
        public const string RefreshLandingForm = nameof(RefreshLandingForm);
        public const string RefreshLandingFormAttachments = nameof(RefreshLandingFormAttachments);
        public const string AddLandingForm = "Add Landing Form";
        public const string EditLandingForm = "Edit Landing Form";
        public const string EditLandingItem = nameof(EditLandingItem);
        public const string AddIncorrectItems = nameof(AddIncorrectItems);
        public const string ReceiptOfOrderGeometry = nameof(ReceiptOfOrderGeometry);
        public const string SearchedSpares = nameof(SearchedSpares);
        public const string LandSpareOrComponent = nameof(LandSpareOrComponent);
        public const string RejectLandingGeometry = nameof(RejectLandingGeometry);
        public const string CancelLandingFormToken = nameof(CancelLandingFormToken);
        /// <summary>
        /// ExpectedItemsBackEntityCollection appends this value to its own ID to form a Messenger
        /// token, so the sender and the receiver must build exactly the same string.
        /// </summary>
        public const string ScrappedPendingQuantityToken = nameof(ScrappedPendingQuantityToken);
        public const string RefreshGeometry = nameof(RefreshGeometry);
        public const string PortGeometry = nameof(PortGeometry);
        public const string FilterGeometry = nameof(FilterGeometry);
        public const string StatusFilterMenuName = "Status";
        public const string TypeFilterMenuName = "Type";
        public const string All = "All";
        public const string Spare = "Spare";
        public const string Component = "Component";
        /// <summary>
        /// This is a null string, not an empty one.
        /// </summary>
        public const string Null = null;
        public const string One = "1";
        public const string Two = "2";
        /// <summary>
        /// This composite format string has four placeholders, {0} to {3}, so a String.Format call
        /// with it needs at least four arguments or it throws FormatException.
        /// </summary>
        public const string LandedItemHistoryFileName = "Landed Item History_{0} {1}-{2}-{3}";
        public const string CopySupplierDetailsToken = "CopySupplierDetails";
        public const string PrintGeometry = nameof(PrintGeometry);
        public const string LandingFormDetailReport = "Landing Form Detail Report";
        public const string LandingForm = "Landing Form";
        public const string LandingReport = "Landing Report";

    }
}

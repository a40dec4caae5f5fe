/*
 * Holds the fixed user-facing strings for linking and detaching a supplier, including the
 * confirmation prompt shown before a detach.
 */
namespace EvraTo.Framework.Maintenance
{
    public class Messages
    {
        public const string LinkSupplierSuccess =
           "Supplier linked successfully.";

        public const string DetachSupplierSuccess =
            "Supplier detached successfully.";

        public const string DetachSupplierConfirmation =
           "Are you sure you wish to detach selected supplier?";
    }
}

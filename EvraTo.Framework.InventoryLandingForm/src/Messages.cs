/*
 * Text shown to the user when a landing or receive form is saved with no items, or when a lookup
 * finds nothing.
 */
namespace EvraTo.Framework.InventoryLandingForm
{
    public static class Messages
    {
        public const string AtleastOnItemNeededInLandingForm = "Atleast one item is needed to save landing form.";
        public const string AtleastOneItemNeededinReceivedForm = "Atleast one item is needed to save receive item form.";
        public const string NoDetailsFound = "No details found.";
    }
}

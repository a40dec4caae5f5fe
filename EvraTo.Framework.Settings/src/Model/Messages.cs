/*
 * Fixed texts reporting whether saving a new fleet succeeded or failed.
 */
namespace EvraTo.Framework.Settings.Model
{
    public class Messages
    {
        public const string FleetSaveSuccessMessage = "Fleet Added Successfully";

        public const string FleetSaveFailedMessage = "Saving the new Fleet failed";
    }
}

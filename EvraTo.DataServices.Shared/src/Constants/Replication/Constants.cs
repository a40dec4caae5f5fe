/*
 * Holds nine string constants for replication: six upper-case category names and three mixed-case
 * commands (Start, Stop, Restart). Each value equals its own identifier exactly.
 */
namespace EvraTo.DataServices.Shared.Constants.Replication
{
    public static class Constants
    {
        public const string TRANS = "TRANS";
        public const string LOGS = "LOGS";
        public const string READSTATUS = "READSTATUS";
        public const string WRITESTATUS = "WRITESTATUS";
        public const string APPSTART = "APPSTART";
        public const string ARCHIVE = "ARCHIVE";

        public const string Start = "Start";
        public const string Stop = "Stop";
        public const string Restart = "Restart";
    }
}

/*
 * Holds one row of values: a likelihood label and an integer for each of six severity levels, from
 * Minor to Disastrous. All are set through the constructor in that order and remain publicly
 * settable afterwards.
 */
namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class RiskSeverity
    {
        public string Likelyhood { get; set; }

        public int Minor { get; set; }

        public int Moderate { get; set; }

        public int Severe { get; set; }

        public int Major { get; set; }

        public int Critical { get; set; }

        public int Disastrous { get; set; }

        public RiskSeverity(string _likelyhood, int _minor, int _moderate, int _severe, int _major, int _critical, int _disastrous)
        {
            Likelyhood = _likelyhood;
            Minor = _minor;
            Moderate = _moderate;
            Severe = _severe;
            Major = _major;
            Critical = _critical;
            Disastrous = _disastrous;
        }
    }
}

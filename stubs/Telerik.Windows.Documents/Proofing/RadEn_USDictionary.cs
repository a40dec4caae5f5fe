// Stand-in for Telerik's flow-document library: the US English word list; this stand-in ships no words, so it accepts every word and leaves checking to the system speller.
namespace Telerik.Windows.Documents.Proofing
{
    public class RadEn_USDictionary : IWordDictionary
    {
        public bool ContainsWord(string word)
        {
            return true;
        }
    }
}

// Stand-in for Telerik's flow-document library: a word list for spell checking.
namespace Telerik.Windows.Documents.Proofing
{
    public interface IWordDictionary
    {
        bool ContainsWord(string word);
    }
}

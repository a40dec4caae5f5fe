// Stand-in for Telerik's flow-document library: a rich text box's spell checker.
namespace Telerik.Windows.Documents.Proofing
{
    public interface ISpellChecker
    {
        bool CheckWordIsCorrect(string word);
    }
}

using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A crew endorsement node in a tree whose properties load when the node is expanded.
    /// </summary>
    public class CrewEndorsementPropertyViewModel : ViewModelBase
    {
    }
}

using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory
{
    /// <summary>
    /// The messages a list shows in place of results when it has none.
    /// </summary>
    public class InvalidResultEntityViewModel : ObservableObject
    {
        private readonly ObservableCollection<InvalidResultEntityComponentUIData> _invalidResultEntities = new ObservableCollection<InvalidResultEntityComponentUIData>();

        public ObservableCollection<InvalidResultEntityComponentUIData> InvalidResultEntities
        {
            get { return _invalidResultEntities; }
        }
    }
}

/*
 * Empty ViewModelBase subclass that ViewModelLocator registers with SimpleIoc and exposes as Main.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.EngineLogBook.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {
        }
    }
}

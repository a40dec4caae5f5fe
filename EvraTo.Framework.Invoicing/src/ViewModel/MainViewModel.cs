/*
 * Empty MVVM Light view model that holds no state or commands.
 */
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Invoicing.ViewModel
{
  public class MainViewModel : ViewModelBase
  {
    public MainViewModel()
    {
    
    }
  }
}

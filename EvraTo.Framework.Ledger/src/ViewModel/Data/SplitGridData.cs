/*
 * Declares an observable type with no members of its own, only what ObservableObject provides.
 */
#region Resources
using GalaSoft.MvvmLight;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SplitGridData : ObservableObject
    {
    }
}

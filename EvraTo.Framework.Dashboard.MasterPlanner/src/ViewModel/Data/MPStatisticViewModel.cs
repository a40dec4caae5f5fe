/*
 * Pairs a count with a label as two bindable properties, both set through the base Set helper.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class MPStatisticViewModel : BaseViewModel
    {
        #region Private members

        private int _count;

        private string _label;

        #endregion
        #region Public properties

        public int Count { get { return _count; } set { Set(() => Count, ref _count, value); } }

        public string Label { get { return _label; } set { Set(() => Label, ref _label, value); } }

        #endregion
    }
}

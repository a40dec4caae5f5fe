/*
 * Holds one hour cell's work-and-rest state, its error flag and its column name, together with a
 * change callback that Cleanup releases.
 */
using System;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest
{
    public partial class CrewHourStateViewModel : BaseViewModel
    {
        /// <summary>
        /// A callback that receives two hour states and a string.
        /// </summary>
        private Action<WorkAndRestHourState, WorkAndRestHourState, string> _onHourStatusChange;
        private WorkAndRestHourState _hourStat;
        private bool _isHourError;
        private string _hourColumnName;

        /// <summary>
        /// The callback reference is dropped before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_onHourStatusChange != null)
            {
                _onHourStatusChange = null;
            }
            base.Cleanup();
        }
    }
}

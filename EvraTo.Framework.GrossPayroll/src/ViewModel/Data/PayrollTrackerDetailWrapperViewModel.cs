/*
 * Extends the tracker detail with status text, a CustomTrackerStatus, a KPI and a last-element
 * flag, each raising change notification but never set by this class itself. The only value it
 * derives is IsPartialOrProcessed, which the constructor computes once from the entity.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayrollTrackerDetailWrapperViewModel : PayrollTrackerDetailViewModel
    {
        #region Pblic property

        private string _displayStatus;

        public string DisplayStatus
        {
            get { return _displayStatus; }
            set { Set(() => DisplayStatus, ref _displayStatus, value); }
        }

        private CustomTrackerStatus _trackerStatus;

        public CustomTrackerStatus TrackerStatus
        {
            get { return _trackerStatus; }
            set { Set(() => TrackerStatus, ref _trackerStatus, value); }
        }
        private KPI _kPIStatus;

        public KPI KPIStatus
        {
            get { return _kPIStatus; }
            set { Set(() => KPIStatus, ref _kPIStatus, value); }
        }


        /// <summary>
        /// Computed only in the constructor; later changes to the entity's status or completion are
        /// not reflected unless something assigns this property.
        /// </summary>
        private bool _isPartialOrProcessed;

        public bool IsPartialOrProcessed
        {
            get { return _isPartialOrProcessed; }
            set { Set(() => IsPartialOrProcessed, ref _isPartialOrProcessed, value); }
        }

        /// <summary>
        /// Raises notification on change like the other properties; nothing in this class assigns
        /// it.
        /// </summary>
        private bool _isLastElement;

        public bool IsLastElement
        {
            get { return _isLastElement; }
            set { Set(() => IsLastElement, ref _isLastElement, value); }
        }

        #endregion Public Property


        #region Constructor

        /// <summary>
        /// The entity is passed to the base constructor as is; the null check below keeps a null
        /// entity from throwing here and yields false.
        /// </summary>
        public PayrollTrackerDetailWrapperViewModel(PayrollTrackerDetail entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            // True only when the entity exists, its status is PartialProcessed or Processed, and
            // IsCompleted is also set. A processed status without completion gives false.
            IsPartialOrProcessed= entity!=null && !string.IsNullOrEmpty(entity.PalIdStatus) && (entity.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.PartialProcessed) || entity.PalIdStatus == EnumsHelper.GetKeyValue(PayrollStatus.Processed)) && entity.IsCompleted;
        }

        protected void OnInitialised()
        {
        }

        #endregion
    }
}

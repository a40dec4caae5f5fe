/*
 * Groups ISO-corrected performance results under a title, together with optional extra load-point
 * columns, for binding. The constructor copies the supplied lists into observable collections and
 * works out once whether any measured or ISO value is non-zero. Cleanup empties and releases both
 * collections before the base cleanup runs.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.Performance
{
    public class VesPerformanceISOCorrectedParameterResponseList : BaseViewModel
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        private SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseViewModel> _iSOResponseList;
        public SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseViewModel> ISOResponseList
        {
            get { return _iSOResponseList; }
            set
            {
                Set(() => ISOResponseList, ref _iSOResponseList, value);
            }
        }

        private SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> _additionalColumns;
        public SpecialisedObservableCollection<ISOLoadPointAdditionalColumns> AdditionalColumns
        {
            get { return _additionalColumns; }
            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        private bool _isValuesPopulated;
        public bool IsValuesPopulated
        {
            get { return _isValuesPopulated; }
            set
            {
                Set(() => IsValuesPopulated, ref _isValuesPopulated, value);
            }
        }

        public VesPerformanceISOCorrectedParameterResponseList(List<VesPerformanceISOCorrectedParameterResponseViewModel> iSOResponseList, List<ISOLoadPointAdditionalColumns> additionalColumns)
        {
            // A null or empty list leaves the property null rather than an empty collection, so
            // bindings and readers must handle null.
            if (iSOResponseList != null && iSOResponseList.Any()) this.ISOResponseList = new SpecialisedObservableCollection<VesPerformanceISOCorrectedParameterResponseViewModel>(iSOResponseList);
            if (additionalColumns != null && additionalColumns.Any()) this.AdditionalColumns = new SpecialisedObservableCollection<ISOLoadPointAdditionalColumns>(additionalColumns);
            // Computed once at construction and not updated by later changes. For example, rows
            // with (0, 0) and (0, 4.2) give true, while only (0, 0) rows or no rows give false.
            this.IsValuesPopulated = (ISOResponseList != null) && ISOResponseList.Any(x => x.MeasuredValue != 0 || x.IsoValue != 0);
        }

        #region Cleanup

        /// <summary>
        /// Clears each collection before dropping the reference, so anything still bound to it sees
        /// it emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (_additionalColumns != null)
            {
                _additionalColumns.Clear();
                // The fields are set directly instead of through the setters, so no property
                // change notification is raised.
                _additionalColumns = null;
            }

            if (_iSOResponseList != null)
            {
                _iSOResponseList.Clear();
                _iSOResponseList = null;
            }

            // The base cleanup runs last, after both collections are released.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}

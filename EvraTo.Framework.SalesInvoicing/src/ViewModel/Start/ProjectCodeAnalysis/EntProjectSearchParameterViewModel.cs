/*
 * Holds the project code search criteria read by the analysis tabs: project id, company id and an
 * optional date range, each setter raising change notification through Set.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// Tabs reload only when PrjId is non-blank and both FromDate and ToDate have values; CoyId may
    /// be empty.
    /// </summary>
    public class EntProjectSearchParameterViewModel : BaseViewModel
    {
        private string _prjId;

        public string PrjId
        {
            get { return _prjId; }
            set { Set(() => PrjId, ref _prjId, value); }
        }
        private string _coyId;

        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }
        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }


    }
}

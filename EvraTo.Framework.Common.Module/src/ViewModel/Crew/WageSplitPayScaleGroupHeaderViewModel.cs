/*
 * Holds header data for a wage split pay scale group: a name, a rank description, an optional
 * seniority date range and an optional seniority year. Each property keeps its value in a private
 * field and writes through BaseViewModel's Set with a property expression, so change notification
 * is left to the base class.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public class WageSplitPayScaleGroupHeaderViewModel : BaseViewModel
    {
        #region Private Members

        private string _headerName;
        private string _rankDescription;
        private DateTime? _seniorityFrom;
        private DateTime? _seniorityTo;
        private int? _seniorityYear;

        #endregion

        #region Public Properties

        public string HeaderName
        {
            get { return _headerName; }
            set { Set(() => this.HeaderName, ref _headerName, value); }
        }
        public string RankDescription
        {
            get { return _rankDescription; }
            set { Set(() => this.RankDescription, ref _rankDescription, value); }
        }
        /// <summary>
        /// Nothing here checks that SeniorityFrom is not after SeniorityTo, and either may be null.
        /// </summary>
        public DateTime? SeniorityFrom
        {
            get { return _seniorityFrom; }
            set { Set(() => this.SeniorityFrom, ref _seniorityFrom, value); }

        }
        public DateTime? SeniorityTo
        {
            get { return _seniorityTo; }
            set { Set(() => this.SeniorityTo, ref _seniorityTo, value); }

        }
        public int? SeniorityYear
        {
            get { return _seniorityYear; }
            set { Set(() => SeniorityYear, ref _seniorityYear, value); }

        }

        #endregion
    }
}

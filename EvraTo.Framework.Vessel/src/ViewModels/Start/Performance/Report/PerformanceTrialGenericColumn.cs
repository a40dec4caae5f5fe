namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance.Report
{
    using System;
    using System.Linq.Expressions;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// PerformanceTrialGenericColumn
    /// </summary>
    public class PerformanceTrialGenericColumn : GenericColumn
    {
        /// <summary>
        /// Field for IsDecimal
        /// </summary>
        private bool _isDecimal;

        /// <summary>
        /// Gets or sets IsDecimal
        /// </summary>
        public bool IsDecimal
        {
            get
            {
                return this._isDecimal;
            }

            set
            {
                base.Set(() => this.IsDecimal, ref this._isDecimal, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceTrialGenericColumn"/> class.
        /// </summary>
        /// <param name="navigationContext">INavigationContext context</param>
        public PerformanceTrialGenericColumn(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// check is decimal value
        /// </summary>
        public void CheckIsDecimal()
        {
            // Convert.ToString turns a null Value into an empty string, so the null test below and
            // the blank test together decide whether parsing runs.
            var valCheck = Convert.ToString(this.Value);
            // On null, empty or whitespace-only values IsDecimal keeps its previous value rather
            // than being reset to false.
            if (this.Value != null && !string.IsNullOrWhiteSpace(valCheck))
            {
                decimal result;
                // TryParse uses the current culture, so "1.5" parses where the current culture
                // takes a dot as its decimal separator; only whether it parses is kept, not the
                // number.
                this.IsDecimal = decimal.TryParse(valCheck, out result);
            }
        }
    }
}

/*
 * Wraps one report export format in a bindable row with a selection flag, so a list of these rows
 * can back a format picker where each entry is either ticked or not.
 */
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{ 
    /// <summary>
    /// Report export types
    /// </summary>
    public class ReportExportTypesViewModel : BaseViewModel
    {
        /// <summary>
        /// Both fields change only through Set in the property setters.
        /// </summary>
        private ReportExportTypes _reportFormat;
        private bool _isSelected;

        /// <summary>
        /// Report output format type
        /// </summary>
        public ReportExportTypes ReportFormat
        {
            get { return _reportFormat; }
            set { Set(() => ReportFormat, ref _reportFormat, value); }
        }

        /// <summary>
        /// Is selected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
    }
}

/*
 * Holds a document name and an active flag as bindable properties, each stored through the
 * inherited Set helper with the property given as an expression.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyEntityForEquivalentDocument : BaseViewModel
    {
        private string _documentName;
        /// <summary>
        /// Defaults to false, so a new instance reads as inactive until IsActive is set.
        /// </summary>
        private bool _isActive;


        public string DocumentName
        {
            get
            {
                return _documentName;
            }
            set
            {
                Set(() => this.DocumentName, ref _documentName, value);
            }
        }
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                Set(() => this.IsActive, ref _isActive, value);
            }
        }
        #region Constructor
        public DummyEntityForEquivalentDocument() : base()
        {

        }
        #endregion
    }
}

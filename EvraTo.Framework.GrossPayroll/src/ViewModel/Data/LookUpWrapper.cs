using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Wrapper class for look up data
    /// </summary>
    public class LookUpWrapper:BaseViewModel
    {
        /// <summary>
        /// Flag to set if item is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Gets and sets IsSelected
        /// </summary>
        public bool IsSelected
        {
            // Selection flag for a lookup row; Set raises change only when the value differs.
            get { return _isSelected; }
            set { Set(() => this.IsSelected, ref _isSelected, value); }
        }
        
        /// <summary>
        /// Lookup item
        /// </summary>
        private Lookup _lookUp;
        
        /// <summary>
        /// Gets And sets lookUp
        /// </summary>
        public Lookup LookUp
        {
            get { return _lookUp; }
            // The lookup itself is replaced as a whole; edits inside it raise no change here.
            set { Set(()=>this.LookUp,ref _lookUp,value); }
        }
 
    }
}

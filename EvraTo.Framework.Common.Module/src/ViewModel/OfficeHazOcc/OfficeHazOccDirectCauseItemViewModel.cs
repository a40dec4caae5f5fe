/*
 * Holds one row of a selected-causes list: the cause's IadId, the name of its substandard group
 * and the cause text. Each value raises PropertyChanged through Set when it is assigned.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public class OfficeHazOccDirectCauseItemViewModel : BaseViewModel
    {
        private string _iadId;
        private string _subStandardName;
        private string _cause;

        /// <summary>
        /// Only the navigation context goes to the base, so all three values start null and are
        /// filled after construction.
        /// </summary>
        public OfficeHazOccDirectCauseItemViewModel(INavigationContext context) : base(context)
        {
        }

        public string IadId
        {
            get
            {
                return _iadId;
            }
            set
            {
                Set(() => IadId, ref _iadId, value);
            }
        }

        public string SubStandardName
        {
            get
            {
                return _subStandardName;
            }
            set
            {
                Set(() => SubStandardName, ref _subStandardName, value);
            }
        }

        public string Cause
        {
            get
            {
                return _cause;
            }
            set
            {
                Set(() => Cause, ref _cause, value);
            }
        }
    }
}

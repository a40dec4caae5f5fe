/*
 * Holds the title, optional second title and expanded state of one expander header for binding.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data {
    public class ExpanderHeaderViewModel : BaseViewModel{
       private string _title;
       private string _additionalTitle;
       
        /// <summary>
        /// To know expander is expanded or not 
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// The title is stored straight into the field rather than through Set.
        /// </summary>
        public ExpanderHeaderViewModel(INavigationContext context, string title)
            : base(context)
        {
            _title = title;
        }

        public string Title {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }


        public string AdditionalTitle {
            get { return _additionalTitle; }
            set { Set(() => AdditionalTitle, ref _additionalTitle, value); }
        }

        /// <summary>
        /// IsExpanded starts false. Like Title and AdditionalTitle, it is updated through the base
        /// Set helper, which is given the property selector and the backing field.
        /// </summary>
        public bool IsExpanded {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

    }
}

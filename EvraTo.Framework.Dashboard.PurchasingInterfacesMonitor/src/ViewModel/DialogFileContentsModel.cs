/*
 * Holds the text shown in a file-contents dialog. Refresh copies the "FileContents" entry of its
 * dictionary parameter into the bindable FileContents property, then passes the parameter on to
 * the base class.
 */
using System.Collections.Generic;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class DialogFileContentsModel : BaseNavigationViewModel, INotifyPropertyChanged
    {
        private string _FileContents;

        public DialogFileContentsModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
        }
        public string FileContents
        {
            get
            {
                return _FileContents;
            }
            set
            {
                Set(() => FileContents, ref _FileContents, value);
            }
        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            // A null or non-dictionary parameter leaves FileContents unchanged. A missing
            // "FileContents" key throws KeyNotFoundException, and a non-string value throws
            // InvalidCastException.
            var p = parameter as Dictionary<string, object>;
            if (p != null)
            {
                FileContents = (string)p["FileContents"];
            }

            base.Refresh(parameter);
        }
    }
}

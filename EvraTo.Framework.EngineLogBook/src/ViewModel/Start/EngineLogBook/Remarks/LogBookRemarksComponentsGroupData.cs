/*
 * Holds one default remark row for display: the component group, the component, the parameter, the
 * remark text and a running number. LogBookRemarksViewModel builds these rows from service data
 * and places them under an equipment tab, and the string properties go through Set so bound views
 * are told of changes.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class LogBookRemarksComponentsGroupData: BaseViewModel
    {
        private string _componentGroupName;
        public string ComponentGroupName
        {
            get { return _componentGroupName; }
            set { Set(() => ComponentGroupName, ref _componentGroupName, value); }
        }

        private string _componentName;

        public string ComponentName
        {
            get{ return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        private string _parameterName;

        public string ParameterName
        {
            get { return _parameterName; }
            set { Set(() => ParameterName, ref _parameterName, value); }
        }

        private string _remarks;

        public string Remarks
        {
            get { return _remarks; }
            set { Set(() => Remarks, ref _remarks, value); }
        }

        private int _compononentSerialNumber;

        /// <summary>
        /// Set only by GetEngineLogBookDefaultRemarks, to the row's 1-based position inside its
        /// tab; unlike the other properties, this setter stores the value without raising a change
        /// notification.
        /// </summary>
        public int CompononentSerialNumber
        {
            get { return _compononentSerialNumber; }
            set { _compononentSerialNumber = value; }
        }

        public LogBookRemarksComponentsGroupData(INavigationContext navigationContext) :base(navigationContext)
        {

        }

       
    }
}

/*
 * Describes one spare search type as three bindable strings, a type name, a title and a type id,
 * on a BaseViewModel tied to a navigation context.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class GlobalSpareSearchTypeItem: BaseViewModel
    {
        #region Define Private variable Flag
        private string _typeName;
        private string _title;
        private string _typeId;
        #endregion Define Private variable Flag


        #region Properties
        public string TypeName
        {
            get { return _typeName; }
            // Each setter passes its property expression and backing field to the base Set helper
            // instead of writing the field directly.
            set { Set<string>(() => TypeName, ref _typeName, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set<string>(() => Title, ref _title, value); }
        }

        public string TypeId
        {
            get { return _typeId; }
            set { Set<string>(() => TypeId, ref _typeId, value); }
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// The only constructor needs a navigation context; all three properties stay null until
        /// they are assigned.
        /// </summary>
        public GlobalSpareSearchTypeItem(INavigationContext context) : base(context)
        {
        }
        #endregion Constructor

 
    }
}

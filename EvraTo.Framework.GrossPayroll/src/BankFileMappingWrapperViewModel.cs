/*
 * Carries a bank file mapping template's name and its default and active flags, each handed with
 * its backing field to the base class Set helper.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll
{
	public class BankFileMappingWrapperViewModel : BaseViewModel
	{
		#region Constructors

		/// <summary>
		/// Neither constructor sets any state, so a new instance starts with a null name and both
		/// flags false.
		/// </summary>
		public BankFileMappingWrapperViewModel(INavigationContext context)
		{
		}

		public BankFileMappingWrapperViewModel()
		{
		}

		#endregion

		#region Properties

		private string _templateName;
		public string TemplateName
		{
			get { return _templateName; }
			set { Set(() => TemplateName, ref _templateName, value); }
		}

		private bool _isDefault;
		public bool IsDefault
		{
			get { return _isDefault; }
			set { Set(() => IsDefault, ref _isDefault, value); }
		}
        private bool _isActive;

        public bool IsActive
        {
            get { return _isActive; }
            set { Set(() => IsActive, ref _isActive, value); }
        }
        #endregion
    }
}

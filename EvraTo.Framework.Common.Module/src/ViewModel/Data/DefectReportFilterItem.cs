/*
 * One option of a defect report filter: a label, the integer value it stands for, and whether it
 * is preselected. Each setter raises a change notice through Set only when the value changes.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	public class DefectReportFilterItem 
		: BaseViewModel
	{
		private string _description;
		private int _value;
		private bool _isDefault;

		/// <summary>
		/// For use where no navigation context is at hand.
		/// </summary>
		public DefectReportFilterItem()
		{
		}

		public DefectReportFilterItem(INavigationContext navigationContext)
			: base(navigationContext)
		{
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				Set(() => Description, ref _description, value);
			}
		}
		public int Value
		{
			get
			{
				return _value;
			}
			set
			{
				Set(() => Value, ref _value, value);
			}
		}
		public bool IsDefault
		{
			get
			{
				return _isDefault;
			}
			set
			{
				Set(() => IsDefault, ref _isDefault, value);
			}
		}
	}
}

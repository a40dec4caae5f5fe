/*
 * Pairs an integer value with a text description as one item, both set through the base class Set
 * helper. The value starts at zero.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll
{
	public class OffsignerDetailsWrapperViewModel : BaseViewModel
	{
		private int _valueData;
		public int ValueData
		{
			get { return _valueData; }
			set { Set(() => ValueData, ref _valueData, value); }
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set { Set(() => Description, ref _description, value); }
		}
	}
}

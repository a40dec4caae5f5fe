using Newtonsoft.Json;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	/// <summary>
	/// Port task item that owns a defect manager details view model and cleans it up along with
	/// itself.
	/// </summary>
	public class DefectManagerPortTaskItem : CommonPortPlanningTaskItem
	{
		PortDefectManagerDetailsViewModel _defectmanager;

		/// <summary>
		/// The task of the given defect.
		/// </summary>
		public DefectManagerPortTaskItem(INavigationContext context, PortDefectManagerDetailsViewModel item) : base(context)
		{
			_defectmanager = item;
		}

		/// <summary>
		/// Opens the linked defect. Nothing happens if no defect is attached.
		/// </summary>
		protected override void OpenLink()
		{
			_defectmanager?.NavigateToDefects();
		}

		public override void Cleanup()
		{
			if (_defectmanager != null)
			{
				_defectmanager.Cleanup();
				_defectmanager = null;
			}
			base.Cleanup();
		}
	}
}

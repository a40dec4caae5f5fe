/*
 * Hosts the payroll list-detail screen. The base class is given the title, a null second argument
 * and an icon, and it obtains the detail view model and the side list through CreateDetail and
 * CreateSideList. Refresh turns a string parameter into a client identifier and passes it to the
 * side list, while selection messages rebuild the page source parameters used by SetURL. Cleanup
 * removes the messenger registration and cleans the side list.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
	/// <summary>
	/// Manage List of Payroll Process
	/// View Model
	/// </summary>
	public class PayrollStartViewModel : ListDetailViewModel<ClientSetUpResponseViewModel>
	{
		private string _selectedClientIdentifier;

		/// <summary>
		/// Kept so Refresh can hand the client identifier to the side list. It stays null until
		/// CreateSideList runs, which is why Refresh uses a null-conditional call.
		/// </summary>
		private PayrollItemsViewModel _sideList;
		
		public PayrollStartViewModel()
		: base("Payroll",
		  null,
		  new ResourceIcon("GrossPayableGeometry"))
		{
			// Registered without a token, so only SelectionMessage instances sent without a token
			// reach UpdateVChatNavigationParamter.
			Messenger.Default.Register<SelectionMessage<ClientSetUpResponseViewModel>>(this, UpdateVChatNavigationParamter);
		}

		/// <summary>
		/// Create Detail View Model
		/// </summary>
		/// <returns></returns>
		protected override INavigationChild CreateDetail()
		{
			return new PayrollItemViewModel(NavigationContext);
		}

		/// <summary>
		/// Create List View Model
		/// </summary>
		/// <returns></returns>
		protected override INavigationChildCollection CreateSideList()
		{
			_sideList = new PayrollItemsViewModel(NavigationContext);
			return _sideList;
		}

		/// <summary>
		/// Refresh Data
		/// </summary>
		/// <param name="parameter"></param>
		protected override void Refresh(object parameter)
		{
			// Only a string parameter produces an identifier, and it is passed as both arguments
			// to GetAllSourceParameters. Any other value, including null, clears the identifier.
			// The side list is updated before base.Refresh runs.
			_selectedClientIdentifier = parameter != null && parameter is string ? ContextDataHelper.GetAllSourceParameters(parameter as string, parameter as string) as string : null;
			_sideList?.SetClientIdentifier(_selectedClientIdentifier);
			base.Refresh(parameter);
		}

		/// <summary>
		/// Update VChat navigation parameter when deatil view is selected.
		/// </summary>
		/// <param name="selecteditem"></param>
		private void UpdateVChatNavigationParamter(SelectionMessage<ClientSetUpResponseViewModel> selecteditem)
		{
			// A null message or a null selection yields a null identifier, and the URL is still
			// rebuilt with it.
			_selectedClientIdentifier = selecteditem?.SelectedItem?.ClientIdentifier;

			PageSourceParameters pageSourceParameters = new PageSourceParameters
			{
				PageTags = ContextDataHelper.GenerateSourceTags(_selectedClientIdentifier),
				NavigationDetails = new PageSourceNavigationDetails
				{
					ModuleName = "GrossPayroll",
					ViewName = "PayrollStartView",
					Param = _selectedClientIdentifier
				}
			};
			SetURL(pageSourceParameters);
		}

		public override void Cleanup()
		{
			// Matches the constructor's registration, which also used no token.
			Messenger.Default.Unregister<SelectionMessage<ClientSetUpResponseViewModel>>(this, UpdateVChatNavigationParamter);

			if (_sideList != null)
			{
				_sideList.Cleanup();
				_sideList = null;
			}
			base.Cleanup();
		}
	}
}

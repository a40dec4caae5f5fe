/*
 * Tab titled ANSWER LIST LIBRARY that holds one UserDefinedListLibraryEntityCollection built for a
 * source id. Each Refresh replaces that collection with a new one and refreshes it, and Cleanup
 * cleans it up and drops it.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary
{
	public class UserDefinedListLibraryTabViewModel : TabItemViewModel
	{
		private UserDefinedListLibraryEntityCollection _userDefinedListLibrary;
		/// <summary>
		/// Source id given at construction and passed to every library collection the tab builds.
		/// </summary>
		private string _vlkIdSource;

		public UserDefinedListLibraryEntityCollection UserDefinedListLibrary
		{
			get
			{
				return _userDefinedListLibrary;
			}
			set
			{
				Set(() => UserDefinedListLibrary, ref _userDefinedListLibrary, value);
			}
		}
		public UserDefinedListLibraryTabViewModel(INavigationContext navigationContext, string vlkIdSource) :
			base(navigationContext, "ANSWER LIST LIBRARY", true, true)
		{
			_vlkIdSource = vlkIdSource;
		}
		public UserDefinedListLibraryTabViewModel() : base(Services.Default.NavigationContext.DesignContext(), "ANSWER LIST LIBRARY", true, true)
		{
			// Only in design mode is an empty library created, giving the designer something to
			// bind to.
			if (IsInDesignMode)
			{
				UserDefinedListLibrary = new UserDefinedListLibraryEntityCollection();
			}
		}
		public override void Refresh(object parameter)
		{
			// A new collection is built on every refresh; the parameter is not used.
			UserDefinedListLibrary = new UserDefinedListLibraryEntityCollection(NavigationContext, _vlkIdSource);
			UserDefinedListLibrary.Refresh();
		}
		public override void Cleanup()
		{
			if (_userDefinedListLibrary != null)
			{
				_userDefinedListLibrary.Cleanup();
				// Set to null after cleanup so a second Cleanup skips it.
				_userDefinedListLibrary = null;
			}

			base.Cleanup();
		}
	}
}

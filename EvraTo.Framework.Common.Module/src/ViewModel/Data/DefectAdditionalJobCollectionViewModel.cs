/*
 * Holds the additional jobs linked to a defect as a grid list whose rows are removed only by
 * marking them deleted. Any bool message on the "AdditionalJobSelection" token makes the list
 * recompute its select-all state from the rows' check boxes. Adding passes the ids of the rows
 * still present to the job-mapping screen through the shared parameter dictionary. Removal runs
 * inside a confirm dialog, and JobChanged is called once the dialog answers.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.DefectManager;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	public class DefectAdditionalJobCollectionViewModel
		: BaseEntityCollection<DefectAdditionalJobViewModel>
	{
		/// <summary>
		/// Called after every answer to the remove dialog, including a cancel.
		/// </summary>
		public Action JobChanged;
		private Dictionary<string, object> _parameter;
		private bool _isSelectAll;
		private int _additionalJobCount;

		public bool IsSelectAll
		{
			get
			{
				return _isSelectAll;
			}
			set
			{
				Set(() => IsSelectAll, ref _isSelectAll, value);
			}
		}
		public int AdditionalJobCount
		{
			get
			{
				return _additionalJobCount;
			}
			set
			{
				Set(() => AdditionalJobCount, ref _additionalJobCount, value);
			}
		}

		public DefectAdditionalJobCollectionViewModel(INavigationContext context, Dictionary<string, object> parameters = null)
			: base(context)
		{
			Messenger.Default.Register<bool>(this, "AdditionalJobSelection", GridSelectionChanged);
			_parameter = parameters;
		}

		#region Methods

		protected override List<MenuItem> InitialiseContextMenu()
		{
			return new List<MenuItem>()
			{
				new MenuItem()
				{
					Label="Remove",
					Command = DeleteCommand,
					Icon=new ResourceIcon("RemoveGeometry")
				}
			};
		}

		protected override void ExecuteAdd()
		{
			if (_parameter != null && Items != null)
			{
				// The old key is dropped first because Dictionary.Add throws on a key that already
				// exists.
				if (_parameter.Any(x => x.Key.Equals("AdditionalJobMapped")))
				{
					_parameter.Remove("AdditionalJobMapped");
				}

				if (Items.Any(x => !x.IsDeleted))
				{
					// Only rows not marked deleted count: with three rows, one of them deleted,
					// two PwoIds are passed; if every row is deleted the key stays absent.
					_parameter.Add("AdditionalJobMapped", Items.Where(y => !y.IsDeleted).Select(x => x.Entity.PwoId).ToList());
				}
			}

			VMService.ModuleNavigationService.DefectManager.NavigateMapAdditionalJob(NavigationContext, _parameter);
		}

		protected override bool CanDelete()
		{
			return Items != null && Items.Any(x => x.IsAdditionalJobChecked && !x.IsDeleted);
		}

		/// <summary>
		/// The item argument is not used; every checked row is removed. The completed task returns
		/// before the user answers, and the callback runs later.
		/// </summary>
		protected override Task ExecuteDelete(DefectAdditionalJobViewModel item)
		{
			VMService.DialogService.Confirm("Are you sure to remove the selected job(s)?", confirmed =>
			{
				if (confirmed.HasValue && confirmed.Value)
				{
					if (Items != null && Items.Any(x => x.IsAdditionalJobChecked))
					{
						Items.Where(x => x.IsAdditionalJobChecked).ToList().ForEach(x => x.IsDeleted = true);
						RaiseCommandChanges();
					}
				}

				// Runs on cancel too, so the count and the cleared select-all state are refreshed
				// either way; an empty list keeps its old count.
				if (Items != null && Items.Any())
				{
					AdditionalJobCount = Items.Count(x => x.IsDeleted == false);
				}

				IsSelectAll = false;

				if (JobChanged != null)
				{
					JobChanged();
				}
			});

			return Task.FromResult<DefectAdditionalJobViewModel>(null);
		}

		void GridSelectionChanged(bool selectionValue)
		{
			if (Items != null)
			{
				// True only when every row is checked, and also for an empty list; the message's
				// value is ignored.
				_isSelectAll = !Items.Any(x => !x.IsAdditionalJobChecked);
			}

			RaisePropertyChanged(() => IsSelectAll);
			RaiseCommandChanges();
		}

		void SelectAllAdditionalJob()
		{
			if (Items != null && Items.Any())
			{
				bool selectionValue = IsSelectAll;
				Items.ToList().ForEach(x =>
				{
					x.IsAdditionalJobChecked = selectionValue;
				});
			}
		}

		public override void Cleanup()
		{
			// Unregistering first stops a late selection message from reaching a list that is
			// being torn down.
			Messenger.Default.Unregister<bool>(this, "AdditionalJobSelection", GridSelectionChanged);

			if (JobChanged != null)
			{
				JobChanged = null;
			}
			if (_parameter != null)
			{
				_parameter.Clear();
				_parameter = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}

/*
 * Keeps the editable rank-and-hours rows of a defect work order, for either ship staff or shore
 * staff. Rows loaded in the constructor are flagged IsFromRwd, and ship-staff rows get their rank
 * lookup preselected from the stored rank id and description. Deleting a row only flags it and
 * recounts the rows left. OnValueChanged is called when a row is created or deleted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	public class DefectRankHourCollectionViewModel 
		: BaseEditableCollection<DefectReportWorkOrderRankViewModel>
	{
		private bool _isShipStaff;
		private bool _isShoreStaff;
		private int _totalItemCount;
		private float _totalHours;

		public System.Action OnValueChanged;

		public int TotalItemCount
		{
			get
			{
				return _totalItemCount;
			}
			set
			{
				Set(() => TotalItemCount, ref _totalItemCount, value);
			}
		}
		public float TotalHours
		{
			get
			{
				return _totalHours;
			}
		}

		public DefectRankHourCollectionViewModel(INavigationContext context, System.Action onValueChanged, List<DefectReportWorkOrderRank> RankHourList, bool isShoreStaff, bool isShipStaff)
			: base(context)
		{
			_isShoreStaff = isShoreStaff;
			_isShipStaff = isShipStaff;
			if (RankHourList != null && RankHourList.Any())
			{
				// A row counts as shore staff only when the list is for shore staff and the row
				// has no rank id, so a row that has a rank id is shown as ship staff.
				AddRange(RankHourList.Select(x => new DefectReportWorkOrderRankViewModel(x, NavigationContext, false) { IsFromRwd = true, IsShoreStaff = _isShoreStaff && string.IsNullOrWhiteSpace(x.RnkId) }).ToList());

				if (Items != null)
				{
					Items.Where(x => !x.IsShoreStaff).ToList()
						.ForEach(y => {
							if (y.RankLookup != null)
								y.RankLookup.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse>(new EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse() { RankId = y.RnkId, RankDescription = y.ShipStaffRank }, NavigationContext);
						});
				}
			}

			OnValueChanged = onValueChanged;
		}

		/// <summary>
		/// An empty list of ship staff, or of shore staff with <paramref name="isShoreStaff"/>; a
		/// list built for the designer (<paramref name="isDesignMode"/>) reports no value changes.
		/// </summary>
		public DefectRankHourCollectionViewModel(INavigationContext context, System.Action onValueChanged, bool isShoreStaff = false, bool isDesignMode = false)
			: this(context, isDesignMode ? null : onValueChanged, null, isShoreStaff, !isShoreStaff)
		{
		}

		/// <summary>
		/// Used by the designer; it adds one sample row only in design mode.
		/// </summary>
		public DefectRankHourCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if(IsInDesignMode)
			{
				Add(new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank() { ShipStaffRank = "1st Engineer", Hours = 10 }, NavigationContext));
			}
		}

		void RaiseValueChanged()
		{
			if (OnValueChanged != null)
			{
				OnValueChanged();
			}
		}

		protected override bool ValidateItem(DefectReportWorkOrderRankViewModel item, IDictionary<string, object> oldValues)
		{
			// The count includes the item itself, so two live ship-staff rows with the same rank
			// id give 2 and the edit is rejected. Shore-staff rows are never checked.
			if (Items != null && Items.Count(x => x.RnkId == item.RnkId && !x.IsShoreStaff && !x.IsDeleted) > 1)
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Rank already exists.");
				return false;
			}
			else
				return item.Validate();
		}
		
		/// <summary>
		/// Nothing is reloaded; the rows come only from the constructor.
		/// </summary>
		public override Task RefreshItems(CancellationToken token)
		{
			return Task.FromResult<DefectReportWorkOrderRankViewModel>(null);
		}

		public override object Create()
		{
			// The callback fires before the new row is built.
			RaiseValueChanged();
			// Ship-staff rows use the constructor without the false argument; all other rows take
			// the list's shore flag.
			if (_isShipStaff)
			{
				return new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext) { IsFromRwd = true };
			}
			else
				return new DefectReportWorkOrderRankViewModel(new DefectReportWorkOrderRank(), NavigationContext, false) { IsShoreStaff = _isShoreStaff, IsFromRwd = true };
		}

		protected override void ExecuteDelete()
		{
			// Needs a selected row. The row stays in Items flagged deleted, and the total counts
			// only rows not deleted.
			SelectedItem.IsDeleted = true;
			TotalItemCount = Items.Count(x => x.IsDeleted == false);
			SelectedItem = null;
			RaiseValueChanged();
		}

		public override void Cleanup()
		{
			if (OnValueChanged != null)
			{
				OnValueChanged = null;
			}
			base.Cleanup();
		}

        /// <summary>
        /// Changing this later does not change _isShipStaff or any existing row. A list built for
        /// ship staff still creates ship-staff rows because Create checks _isShipStaff first.
        /// </summary>
        public bool IsShoreStaff
        {
            get { return _isShoreStaff; }
            set
            {
                _isShoreStaff = value;
                RaisePropertyChanged(() => IsShoreStaff);
            }
        }
	}
}

/*
 * Holds the editable answer-detail rows of one hazard for a single answer type, plus the risk-type
 * lists the rows pick from. The constructor wraps the risk records, splits them by type code,
 * takes the answer type from the first stored detail, loads the rows and moves rows already
 * cancelled into DeletedRecords. CreateVm wires each row to handlers, so the row can ask the
 * collection for lookups, duplicate checks and keeping a single default. Deleting marks rows
 * cancelled and moves them out of the list. GetEditedListForFinalSave then joins the live rows
 * with the deleted ones that carry an RhaId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
	public class GenericHazardAnswerDetailCollectionViewModel : BaseEditableCollection<GenericHazardAnswerDetailViewModel>
	{
		/// <summary>
		/// Invoked after the base command refresh so an owner can update its own commands; Cleanup
		/// sets it to null.
		/// </summary>
		public Action ExternalRaiseCommand;

		public List<RiskTypeDetailViewModel> LikelihoodTypes
		{
			get { return _likelihoodTypes; }
			set
			{
				_likelihoodTypes = value;
				RaisePropertyChanged(() => LikelihoodTypes);
			}
		}

		public List<RiskTypeDetailViewModel> SeverityTypes
		{
			get { return _severityTypes; }
			set
			{
				_severityTypes = value;
				RaisePropertyChanged(() => SeverityTypes);
			}
		}

		public List<RiskTypeDetailViewModel> RiskTypes
		{
			get { return _riskTypes; }
			set
			{
				_riskTypes = value;
				RaisePropertyChanged(() => RiskTypes);
			}
		}

		public List<GenericHazardAnswerType> AnswerTypes
		{
			get { return _answerTypes; }
			set
			{
				_answerTypes = value;
				RaisePropertyChanged(() => AnswerTypes);
			}
		}

		/// <summary>
		/// Distinct RhtType values of every answer type, computed once in the constructor.
		/// </summary>
		public List<string> AvailableAnswerType => _availableAnswerType;

		/// <summary>
		/// Taken from the answer type of the first stored detail; stays null when the constructor
		/// gets no details.
		/// </summary>
		public string SelectedAnswerType => _selectedAnswerType;

		public bool IsAllSelected => _isAllSelected;

		public bool IsApplicableForCrew => _isApplicableForCrew;

		/// <summary>
		/// Recomputed by UpdateCanAddNewRow, so the initial true is replaced before the constructor
		/// returns.
		/// </summary>
		public bool CanAddNewRow
		{
			get { return _canAddNewRow; }
			set
			{
				_canAddNewRow = value;
				RaisePropertyChanged(() => CanAddNewRow);
			}
		}

		/// <summary>
		/// Every wrapped risk type whatever its RAT_Type, used for RAT_ID lookups; null when the
		/// constructor gets null.
		/// </summary>
		private List<RiskTypeDetailViewModel> _allRiskTypes;

		private List<GenericHazardAnswerType> _allAnswerTypes;

		private List<RiskTypeDetailViewModel> _likelihoodTypes;

		private List<RiskTypeDetailViewModel> _severityTypes;

		private List<RiskTypeDetailViewModel> _riskTypes;

		private List<GenericHazardAnswerType> _answerTypes;

		private List<string> _availableAnswerType;

		private string _selectedAnswerType;

		private bool _isAllSelected;

		private bool _isApplicableForCrew;

		private bool _canAddNewRow = true;

		private List<GenericHazardAnswerDetailViewModel> _deletedRecords;

		public GenericHazardAnswerDetailCollectionViewModel(INavigationContext context, List<GenericHazardAnswerDetail> answerDetails, List<RiskTypeDetail> allRiskTypes, List<GenericHazardAnswerType> answerTypes, bool isApplicableForCrew)
			: base(context)
		{
			DeletedRecords = new List<GenericHazardAnswerDetailViewModel>();
			_isApplicableForCrew = isApplicableForCrew;
			_allRiskTypes = ((allRiskTypes != null) ? (from x in allRiskTypes
				select new RiskTypeDetailViewModel(x, base.NavigationContext)).ToList() : null);
			// Rows with RAT_Type 3, 4 and 5 go to LikelihoodTypes, SeverityTypes and RiskTypes,
			// each ordered by RAT_Risk; a list whose code has no rows stays null.
			int likelihoodTypeCode = 3;
			int severityTypeCode = 4;
			int riskTypeCode = 5;
			if (_allRiskTypes != null && _allRiskTypes.Any((RiskTypeDetailViewModel x) => x.RAT_Type == likelihoodTypeCode))
			{
				LikelihoodTypes = _allRiskTypes.Where((RiskTypeDetailViewModel x) => x.RAT_Type == likelihoodTypeCode).OrderBy((RiskTypeDetailViewModel x) => x.RAT_Risk).ToList();
			}
			if (_allRiskTypes != null && _allRiskTypes.Any((RiskTypeDetailViewModel x) => x.RAT_Type == severityTypeCode))
			{
				SeverityTypes = _allRiskTypes.Where((RiskTypeDetailViewModel x) => x.RAT_Type == severityTypeCode).OrderBy((RiskTypeDetailViewModel x) => x.RAT_Risk).ToList();
			}
			if (_allRiskTypes != null && _allRiskTypes.Any((RiskTypeDetailViewModel x) => x.RAT_Type == riskTypeCode))
			{
				RiskTypes = _allRiskTypes.Where((RiskTypeDetailViewModel x) => x.RAT_Type == riskTypeCode).OrderBy((RiskTypeDetailViewModel x) => x.RAT_Risk).ToList();
			}
			// A null argument becomes an empty list, so the Distinct query and the First lookup
			// below run on a list rather than on null.
			_allAnswerTypes = answerTypes ?? new List<GenericHazardAnswerType>();
			_availableAnswerType = (from x in _allAnswerTypes
				select x.RhtType).Distinct().ToList();
			if (answerDetails != null && answerDetails.Any())
			{
				// First throws unless some answer type has the RhtId of the first detail, so the
				// caller must pass that type in answerTypes.
				_selectedAnswerType = _allAnswerTypes.First((GenericHazardAnswerType x) => x.RhtId == answerDetails.First().RhtId).RhtType;
				RaisePropertyChanged(() => SelectedAnswerType);
				// Only entries sharing the selected RhtType are kept; if that type has 4 entries,
				// AnswerTypes has 4 and CanAddNewRow allows at most 4 rows.
				AnswerTypes = _allAnswerTypes.Where((GenericHazardAnswerType x) => x.RhtType == SelectedAnswerType).ToList();
				this.AddRange((from answer in answerDetails
					select CreateVm(answer)).ToList());
				// Rows stored as cancelled leave the visible list but stay in DeletedRecords, so
				// they are still sent on final save.
				DeletedRecords.AddRange(from x in this
					where x.RhaCancelled
					select x);
				RemoveRange(DeletedRecords);
			}
			// With no details AnswerTypes stays null, so CanAddNewRow comes out false.
			UpdateCanAddNewRow();
		}

		/// <summary>
		/// Rows come only from the constructor, so a refresh returns an already finished task.
		/// </summary>
		public override Task RefreshItems(CancellationToken token)
		{
			return Task.FromResult((object)null);
		}

		public override object Create()
		{
			return CreateVm();
		}

		/// <summary>
		/// An item that is not in the list is a new row whose add was abandoned, so it is cleaned
		/// up; the remaining rows are then validated again and given a default if they lost it.
		/// </summary>
		protected override void Cancel(GenericHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
		{
			if (item != null && !Contains(item))
			{
				item.Cleanup();
			}
			IsAllDetailsValid();
			UpdateRhaDefaultIfMissing();
		}

		protected override bool ValidateItem(GenericHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
		{
			return item != null && item.Validate();
		}

		/// <summary>
		/// Needs at least one selected row that is not cancelled.
		/// </summary>
		protected override bool CanDelete()
		{
			return this.Any((GenericHazardAnswerDetailViewModel detail) => !detail.RhaCancelled && detail.IsSelected);
		}

		protected override void ExecuteDelete()
		{
			List<GenericHazardAnswerDetailViewModel> selectedRows = (from detail in this
				where detail.IsSelected
				select detail).ToList();
			selectedRows.ForEach(delegate(GenericHazardAnswerDetailViewModel item)
			{
				item.RhaCancelled = true;
			});
			// The rows leave the list before the recounts, so IsAllSelected, validation, the
			// default and CanAddNewRow are worked out over the remaining rows only.
			RemoveRange(selectedRows);
			DeletedRecords.AddRange(selectedRows);
			UpdateIsAllSelectedInternally();
			IsAllDetailsValid();
			UpdateRhaDefaultIfMissing();
			UpdateCanAddNewRow();
		}

		protected override void RaiseCommandChanges()
		{
			base.RaiseCommandChanges();
			if (ExternalRaiseCommand != null)
			{
				ExternalRaiseCommand();
			}
		}

		private GenericHazardAnswerDetailViewModel CreateVm()
		{
			return CreateVm(null);
		}

		/// <summary>
		/// A null detail makes a blank row; when the list is empty that row becomes the default and
		/// is marked dirty from the start. Both kinds of row get the same six handlers, which
		/// DetachEventsFromItem removes, and InitSelectedValues runs only after they are attached.
		/// </summary>
		private GenericHazardAnswerDetailViewModel CreateVm(GenericHazardAnswerDetail hazardAnswerDetail)
		{
			GenericHazardAnswerDetailViewModel genericHazardAnswerDetailViewModel = null;
			if (hazardAnswerDetail != null)
			{
				genericHazardAnswerDetailViewModel = new GenericHazardAnswerDetailViewModel(hazardAnswerDetail, base.NavigationContext);
			}
			else
			{
				genericHazardAnswerDetailViewModel = new GenericHazardAnswerDetailViewModel(base.NavigationContext, false);
				if (!this.Any())
				{
					genericHazardAnswerDetailViewModel.RhaDefault = true;
				}
				genericHazardAnswerDetailViewModel.SetStartMarkDirty();
			}
			genericHazardAnswerDetailViewModel.PropertyChanged += OnItemPropertyChanged;
			genericHazardAnswerDetailViewModel.IsSelectedChanged += OnItemIsSelectedChanged;
			genericHazardAnswerDetailViewModel.RhaDefaultChanged += OnItemRhaDefaultChanged;
			genericHazardAnswerDetailViewModel.AnswerTypeValidating += IsAnswerTypeAlreadyExist;
			genericHazardAnswerDetailViewModel.RiskTypeDetailRequested += OnRiskTypeDetailRequested;
			genericHazardAnswerDetailViewModel.AnswerTypeDetailRequested += OnAnswerTypeDetailRequested;
			genericHazardAnswerDetailViewModel.InitSelectedValues();
			return genericHazardAnswerDetailViewModel;
		}

		/// <summary>
		/// Searches AnswerTypes, which holds only the selected answer type, and returns null when
		/// it is null or has no entry with that RhtId.
		/// </summary>
		private GenericHazardAnswerType OnAnswerTypeDetailRequested(string rhtId)
		{
			return (AnswerTypes != null && AnswerTypes.Any((GenericHazardAnswerType x) => x.RhtId == rhtId)) ? AnswerTypes.First((GenericHazardAnswerType x) => x.RhtId == rhtId) : null;
		}

		/// <summary>
		/// Searches every risk type, not just the three split lists; returns null when nothing
		/// matches.
		/// </summary>
		private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
		{
			return (_allRiskTypes != null && _allRiskTypes.Any((RiskTypeDetailViewModel x) => x.RAT_ID == ratId)) ? _allRiskTypes.First((RiskTypeDetailViewModel x) => x.RAT_ID == ratId) : null;
		}

		/// <summary>
		/// True when another visible row has the same RhtId; the row itself is skipped by
		/// reference, and deleted rows are not in the list, so they never count.
		/// </summary>
		private bool IsAnswerTypeAlreadyExist(GenericHazardAnswerDetailViewModel selectedItem)
		{
			return this.Any((GenericHazardAnswerDetailViewModel item) => !object.Equals(item, selectedItem) && item.RhtId == selectedItem.RhtId);
		}

		/// <summary>
		/// Keeps the default exclusive: a row turning default clears every other row, while a row
		/// turning non-default changes nothing.
		/// </summary>
		private void OnItemRhaDefaultChanged(GenericHazardAnswerDetailViewModel selectedItem)
		{
			if (selectedItem.RhaDefault)
			{
				(from item in this
					where !object.Equals(item, selectedItem)
					select item).ToList().ForEach(delegate(GenericHazardAnswerDetailViewModel item)
				{
					item.RhaDefault = false;
				});
			}
		}

		/// <summary>
		/// An empty list, or one with only cancelled rows, gives false rather than the vacuous true
		/// of All.
		/// </summary>
		private void UpdateIsAllSelectedInternally()
		{
			_isAllSelected = (this.Any((GenericHazardAnswerDetailViewModel item) => !item.RhaCancelled) && (from item in this
				where !item.RhaCancelled
				select item).All((GenericHazardAnswerDetailViewModel item) => item.IsSelected));
			RaisePropertyChanged(() => IsAllSelected);
		}

		/// <summary>
		/// Unhooks every visible row; deleted rows are also unhooked and cleaned up, then dropped.
		/// </summary>
		private void CustomReset()
		{
			this.ToList().ForEach(delegate(GenericHazardAnswerDetailViewModel item)
			{
				DetachEventsFromItem(item);
			});
			if (DeletedRecords != null)
			{
				DeletedRecords.ForEach(delegate(GenericHazardAnswerDetailViewModel item)
				{
					DetachEventsFromItem(item);
					item.Cleanup();
				});
				DeletedRecords.Clear();
			}
			// Leaves DeletedRecords non-null even after Cleanup has set it to null.
			if (DeletedRecords == null)
			{
				DeletedRecords = new List<GenericHazardAnswerDetailViewModel>();
			}
		}

		/// <summary>
		/// Visible rows are left out only when both new and cancelled; deleted rows are added only
		/// with a non-blank RhaId, so a row created and deleted before saving is not sent.
		/// </summary>
		public List<GenericHazardAnswerDetail> GetEditedListForFinalSave()
		{
			List<GenericHazardAnswerDetail> editedAnswers = (from item in this
				where !item.IsNew || !item.RhaCancelled
				select item.Entity).ToList();
			editedAnswers.AddRange(from item in DeletedRecords
				where !string.IsNullOrWhiteSpace(item.RhaId)
				select item.Entity);
			return editedAnswers;
		}

		/// <summary>
		/// An empty list is invalid. Validate comes before the &amp;&amp; so every row is validated
		/// even after one has failed.
		/// </summary>
		public bool IsAllDetailsValid()
		{
			bool allValid = this.Any<GenericHazardAnswerDetailViewModel>();
			if (allValid)
			{
				foreach (GenericHazardAnswerDetailViewModel item in this.Where((GenericHazardAnswerDetailViewModel item) => !item.RhaCancelled))
				{
					allValid = item.Validate() && allValid;
				}
			}
			return allValid;
		}

		/// <summary>
		/// Gives the default to the first row when none has it; an empty list is left as it is.
		/// </summary>
		public void UpdateRhaDefaultIfMissing()
		{
			if (!this.Any((GenericHazardAnswerDetailViewModel x) => x.RhaDefault) && this.Any())
			{
				this.First().RhaDefault = true;
			}
		}

		/// <summary>
		/// Pushes the IsAllSelected value to each row that is not cancelled, through
		/// UpdateIsSelectedInternally.
		/// </summary>
		private void OnIsAllSelectedChanged()
		{
			(from item in this
				where !item.RhaCancelled
				select item).ToList().ForEach(delegate(GenericHazardAnswerDetailViewModel item)
			{
				item.UpdateIsSelectedInternally(IsAllSelected);
			});
		}

		/// <summary>
		/// One new detail per entry of AnswerTypes, copying RhtId and RhtValue; the first one is
		/// made the default.
		/// </summary>
		private List<GenericHazardAnswerDetail> GetAnswerDetailsForSelectedAnswerType()
		{
			List<GenericHazardAnswerDetail> answerDetails = (from x in AnswerTypes
				select new GenericHazardAnswerDetail
				{
					RhtId = x.RhtId,
					RhtValue = x.RhtValue
				}).ToList();
			if (answerDetails != null && answerDetails.Any())
			{
				answerDetails.First().RhaDefault = true;
			}
			return answerDetails;
		}

		private void UpdateCanAddNewRow()
		{
			// With 3 answer types and 2 rows this gives true; with 3 rows it gives false, since
			// each row is meant to take a different RhtId.
			CanAddNewRow = AnswerTypes != null && base.Count < AnswerTypes.Count;
		}

		/// <summary>
		/// Cleans up the deleted rows, then empties and nulls every lookup list before the base
		/// cleanup; afterwards DeletedRecords is null.
		/// </summary>
		public override void Cleanup()
		{
			if (DeletedRecords != null)
			{
				DeletedRecords.ForEach(delegate(GenericHazardAnswerDetailViewModel x)
				{
					x.Cleanup();
				});
				DeletedRecords.Clear();
				DeletedRecords = null;
			}
			if (_likelihoodTypes != null)
			{
				_likelihoodTypes.Clear();
				_likelihoodTypes = null;
			}
			if (_severityTypes != null)
			{
				_severityTypes.Clear();
				_severityTypes = null;
			}
			if (_riskTypes != null)
			{
				_riskTypes.Clear();
				_riskTypes = null;
			}
			if (_answerTypes != null)
			{
				_answerTypes.Clear();
				_answerTypes = null;
			}
			if (_allRiskTypes != null)
			{
				_allRiskTypes.Clear();
				_allRiskTypes = null;
			}
			if (_allAnswerTypes != null)
			{
				_allAnswerTypes.Clear();
				_allAnswerTypes = null;
			}
			ExternalRaiseCommand = null;
			base.Cleanup();
		}

		/// <summary>
		/// Rows removed from the list, kept so the final save can send their deletion.
		/// </summary>
		public List<GenericHazardAnswerDetailViewModel> DeletedRecords
		{
			get { return _deletedRecords; }
			set
			{
				_deletedRecords = value;
				RaisePropertyChanged(() => DeletedRecords);
			}
		}

		/// <summary>
		/// Any edit of a row can change whether the list may be saved or deleted from.
		/// </summary>
		private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaiseCommandChanges();
		}

		private void OnItemIsSelectedChanged(object sender, EventArgs e)
		{
			// A row's selection changes the select-all state, so that state is recomputed before
			// the commands are refreshed.
			UpdateIsAllSelectedInternally();
			RaiseCommandChanges();
		}

		/// <summary>
		/// Undoes what CreateVm attached, so a removed row no longer calls back into the list.
		/// </summary>
		private void DetachEventsFromItem(GenericHazardAnswerDetailViewModel item)
		{
			item.PropertyChanged -= OnItemPropertyChanged;
			item.IsSelectedChanged -= OnItemIsSelectedChanged;
			item.RhaDefaultChanged -= OnItemRhaDefaultChanged;
			item.AnswerTypeValidating -= IsAnswerTypeAlreadyExist;
			item.RiskTypeDetailRequested -= OnRiskTypeDetailRequested;
			item.AnswerTypeDetailRequested -= OnAnswerTypeDetailRequested;
		}
	}
}

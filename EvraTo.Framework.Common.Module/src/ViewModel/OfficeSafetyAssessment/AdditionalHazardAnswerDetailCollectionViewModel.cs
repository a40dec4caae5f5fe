/*
 * Holds the editable rows of additional hazard answers for one hazard detail, together with the
 * lookup lists those rows choose from. The constructor splits the risk-type records into
 * likelihood, severity and risk lists, and wraps any stored answers as row view models. Each row
 * is built in CreateVm and subscribed to six events, through which the list answers lookups,
 * checks for duplicate answer types and keeps a single default row. Deleting or cancelling moves
 * rows into DeletedRecords instead of dropping them, and GetEditedListForFinalSave merges live and
 * deleted rows for the save. Cleanup releases the lookup lists and the deleted rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeSafetyAssessment
{
    public partial class AdditionalHazardAnswerDetailCollectionViewModel : BaseEditableCollection<TorvalixAdditionalHazardAnswerDetailViewModel>
    {
        #region Properties
        /// <summary>
        /// Called from RaiseCommandChanges after the base command refresh, so an owner can
        /// re-evaluate its own commands whenever a row changes; it is set to null in Cleanup.
        /// </summary>
        public Action ExternalRaiseCommand;

        /// <summary>
        /// Every risk-type record wrapped as a view model; the likelihood, severity and risk lists
        /// are filtered from it, and row lookups by RAT_ID search all of it.
        /// </summary>
        private List<RiskTypeDetailViewModel> _allRiskTypes;
        private List<GenericHazardAnswerType> _allAnswerTypes;
        private TorvalixHazardDetail _torvalixHazardDetail;

        /// <summary>
        /// Rows taken out of the list (cancelled), kept so the save can send them.
        /// </summary>
        public List<TorvalixAdditionalHazardAnswerDetailViewModel> DeletedRecords { get; set; }
        #endregion
        public List<RiskTypeDetailViewModel> LikelihoodTypes
        {
            get
            {
                return this._likelihoodTypes;
            }
        }
        public List<RiskTypeDetailViewModel> SeverityTypes
        {
            get
            {
                return this._severityTypes;
            }
        }
        public List<RiskTypeDetailViewModel> RiskTypes
        {
            get
            {
                return this._riskTypes;
            }
        }
        public List<GenericHazardAnswerType> AnswerTypes
        {
            get
            {
                return this._answerTypes;
            }
        }
        /// <summary>
        /// Each is filled only when at least one record has the matching RAT_Type code, and is
        /// otherwise left null.
        /// </summary>
        private List<RiskTypeDetailViewModel> _likelihoodTypes;
        private List<RiskTypeDetailViewModel> _severityTypes;
        private List<RiskTypeDetailViewModel> _riskTypes;
        private List<GenericHazardAnswerType> _answerTypes;
        /// <summary>
        /// The distinct RhtType values of all answer types, with duplicates collapsed to one entry
        /// each.
        /// </summary>
        private List<string> _availableAnswerType;
        public List<string> AvailableAnswerType
        {
            get
            {
                return this._availableAnswerType;
            }
        }
        /// <summary>
        /// Taken from the answer type of the first stored detail; it stays null when the hazard has
        /// no stored details.
        /// </summary>
        private string _selectedAnswerType;
        public string SelectedAnswerType
        {
            get
            {
                return this._selectedAnswerType;
            }
        }
        private bool _isAllSelected;
        public bool IsAllSelected
        {
            get
            {
                return this._isAllSelected;
            }
        }

        private bool _isApplicableForCrew;
        public bool IsApplicableForCrew
        {
            get
            {
                return this._isApplicableForCrew;
            }
        }
        /// <summary>
        /// Starts as true but is recomputed by UpdateCanAddNewRow at the end of the constructor.
        /// </summary>
        private bool _canAddNewRow = true;
        public bool CanAddNewRow
        {
            get
            {
                return this._canAddNewRow;
            }
        }
        public AdditionalHazardAnswerDetailCollectionViewModel(INavigationContext context, TorvalixHazardDetail hazardDetails, List<RiskTypeDetail> allRiskTypes, List<GenericHazardAnswerType> answerTypes, bool isApplicableForCrew)
            : base(context)
        {
            this.DeletedRecords = new List<TorvalixAdditionalHazardAnswerDetailViewModel>();
            this._isApplicableForCrew = isApplicableForCrew;
            this._torvalixHazardDetail = hazardDetails;
            this._allRiskTypes = allRiskTypes.Select(x => new RiskTypeDetailViewModel(x, this.NavigationContext)).ToList();
            // Records whose RAT_Type is 3, 4 or 5 go into the likelihood, severity and risk lists
            // respectively, each ordered by RAT_Risk.
            int likelihoodTypeCode = 3;
            int severityTypeCode = 4;
            int riskTypeCode = 5;
            if (this._allRiskTypes != null && this._allRiskTypes.Any(x => x.RAT_Type == likelihoodTypeCode))
            {
                this._likelihoodTypes = this._allRiskTypes.Where(x => x.RAT_Type == likelihoodTypeCode).OrderBy(x => x.RAT_Risk).ToList();
            }
            if (this._allRiskTypes != null && this._allRiskTypes.Any(x => x.RAT_Type == severityTypeCode))
            {
                this._severityTypes = this._allRiskTypes.Where(x => x.RAT_Type == severityTypeCode).OrderBy(x => x.RAT_Risk).ToList();
            }
            if (this._allRiskTypes != null && this._allRiskTypes.Any(x => x.RAT_Type == riskTypeCode))
            {
                this._riskTypes = this._allRiskTypes.Where(x => x.RAT_Type == riskTypeCode).OrderBy(x => x.RAT_Risk).ToList();
            }

            // A null answer-type list is replaced with an empty one, so the Select and First calls
            // below never run on null.
            this._allAnswerTypes = answerTypes ?? new List<GenericHazardAnswerType>();
            this._availableAnswerType = this._allAnswerTypes.Select(x => x.RhtType).Distinct().ToList();

            if (hazardDetails != null && hazardDetails.AdditionalHazardAnswerDetails != null && hazardDetails.AdditionalHazardAnswerDetails.Any())
            {
                // The first stored detail's RhtId must match one of the answer types, otherwise
                // First throws; that match picks the answer kind the whole list is limited to.
                this._selectedAnswerType = this._allAnswerTypes.First(x => x.RhtId == hazardDetails.AdditionalHazardAnswerDetails.First().RhtId).RhtType;
                this.RaisePropertyChanged(() => this.SelectedAnswerType);
                this._answerTypes = this._allAnswerTypes.Where(x => x.RhtType == this.SelectedAnswerType).ToList();
                // All stored rows are wrapped first; cancelled ones are then moved into
                // DeletedRecords, so the visible list shows only live rows while those rows are
                // still available to the save.
                this.AddRange(hazardDetails.AdditionalHazardAnswerDetails.Select(answer => this.CreateVm(answer)).ToList());
                this.DeletedRecords.AddRange(this.Where(x => x.JarCancelled).ToList());
                this.RemoveRange(this.DeletedRecords);
            }
            this.UpdateCanAddNewRow();
        }

        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        public override object Create()
        {
            return this.CreateVm();
        }

        /// <summary>
        /// An item that is no longer in the collection after the cancel is cleaned up; validation
        /// and the default row are then re-evaluated for the rows that remain.
        /// </summary>
        protected override void Cancel(TorvalixAdditionalHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null
                && !(this.Contains(item)))
            {
                item.Cleanup();
            }
            this.IsAllDetailsValid();
            this.UpdateRhaDefaultIfMissing();
        }

        protected override bool ValidateItem(TorvalixAdditionalHazardAnswerDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }
        /// <summary>
        /// Rows already marked cancelled do not count, so selecting only those leaves delete
        /// disabled.
        /// </summary>
        protected override bool CanDelete()
        {
            return this.Any(detail => !detail.JarCancelled && detail.IsSelected);
        }
        protected override void ExecuteDelete()
        {
            // The rows are removed before the default is checked, so the first remaining row can
            // take over. For example, with rows A (default), B and C, deleting A makes B the
            // default.
            List<TorvalixAdditionalHazardAnswerDetailViewModel> deletingList = this.Where(detail => detail.IsSelected).ToList();
            deletingList.ForEach(item => item.JarCancelled = true);
            this.RemoveRange(deletingList);
            this.DeletedRecords.AddRange(deletingList);
            this.UpdateIsAllSelectedInternally();
            this.IsAllDetailsValid();
            this.UpdateRhaDefaultIfMissing();
            this.UpdateCanAddNewRow();
        }

        protected override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
            if (this.ExternalRaiseCommand != null)
            {
                this.ExternalRaiseCommand();
            }
        }

        private TorvalixAdditionalHazardAnswerDetailViewModel CreateVm()
        {
            return this.CreateVm(null);
        }
        /// <summary>
        /// A null argument builds a new blank row. It becomes the default when the list is still
        /// empty, and is marked dirty so it counts as an edit.
        /// </summary>
        private TorvalixAdditionalHazardAnswerDetailViewModel CreateVm(TorvalixAdditionalHazardAnswerDetail hazardAnswerDetail)
        {
            TorvalixAdditionalHazardAnswerDetailViewModel hazardAnswerDetailViewModel = null;
            if (hazardAnswerDetail != null)
            {
                hazardAnswerDetailViewModel = new TorvalixAdditionalHazardAnswerDetailViewModel(hazardAnswerDetail, this.NavigationContext);
            }
            else
            {
                hazardAnswerDetailViewModel = new TorvalixAdditionalHazardAnswerDetailViewModel(this.NavigationContext, false);
                if (!this.Any())
                {
                    hazardAnswerDetailViewModel.JarDefault = true;
                }
                hazardAnswerDetailViewModel.SetStartMarkDirty();
            }
            // These six subscriptions must stay in step with DetachEventsFromItem.
            hazardAnswerDetailViewModel.PropertyChanged += this.OnItemPropertyChanged;
            hazardAnswerDetailViewModel.IsSelectedChanged += this.OnItemIsSelectedChanged;
            hazardAnswerDetailViewModel.JarDefaultChanged += this.OnItemRhaDefaultChanged;
            hazardAnswerDetailViewModel.AnswerTypeValidating += this.IsAnswerTypeAlreadyExist;
            hazardAnswerDetailViewModel.RiskTypeDetailRequested += this.OnRiskTypeDetailRequested;
            hazardAnswerDetailViewModel.AnswerTypeDetailRequested += this.OnAnswerTypeDetailRequested;
            // This runs only after every handler is attached, so any lookup it raises is already
            // answered by this list.
            hazardAnswerDetailViewModel.InitSelectedValues();
            return hazardAnswerDetailViewModel;
        }
        #region Related To ComboBox
        /// <summary>
        /// Searches only AnswerTypes, which is limited to the selected answer kind; it returns null
        /// when AnswerTypes is null or holds no matching RhtId.
        /// </summary>
        private GenericHazardAnswerType OnAnswerTypeDetailRequested(string rhtId)
        {
            return this.AnswerTypes != null && this.AnswerTypes.Any(x => x.RhtId == rhtId) ? this.AnswerTypes.First(x => x.RhtId == rhtId) : null;
        }
        /// <summary>
        /// Searches all risk types, not only one category, so a single handler serves likelihood,
        /// severity and risk lookups.
        /// </summary>
        private RiskTypeDetailViewModel OnRiskTypeDetailRequested(string ratId)
        {
            return this._allRiskTypes != null && this._allRiskTypes.Any(x => x.RAT_ID == ratId) ? this._allRiskTypes.First(x => x.RAT_ID == ratId) : null;
        }
        #endregion
        /// <summary>
        /// True when any other row in the list already uses the same RhtId. Removed rows are no
        /// longer in the collection, so their answer types can be chosen again.
        /// </summary>
        private bool IsAnswerTypeAlreadyExist(TorvalixAdditionalHazardAnswerDetailViewModel selectedItem)
        {
            return this.Any(item => !object.Equals(item, selectedItem) && item.RhtId == selectedItem.RhtId);
        }
        /// <summary>
        /// Keeps at most one default by clearing the flag on every other row. Clearing a row's own
        /// flag changes nothing else, so a list can be left without a default until
        /// UpdateRhaDefaultIfMissing runs.
        /// </summary>
        private void OnItemRhaDefaultChanged(TorvalixAdditionalHazardAnswerDetailViewModel selectedItem)
        {
            if (selectedItem.JarDefault)
            {
                this.Where((item) => !object.Equals(item, selectedItem)).ToList().ForEach((item) => item.JarDefault = false);
            }
        }
        /// <summary>
        /// A change on a row re-evaluates the list's commands.
        /// </summary>
        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Selecting or clearing a row updates the select-all box.
        /// </summary>
        private void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            this.UpdateIsAllSelectedInternally();
        }

        /// <summary>
        /// Removes every handler AddItem attached to the row.
        /// </summary>
        private void DetachEventsFromItem(TorvalixAdditionalHazardAnswerDetailViewModel item)
        {
            item.PropertyChanged -= this.OnItemPropertyChanged;
            item.IsSelectedChanged -= this.OnItemIsSelectedChanged;
            item.JarDefaultChanged -= this.OnItemRhaDefaultChanged;
            item.AnswerTypeValidating -= this.IsAnswerTypeAlreadyExist;
            item.RiskTypeDetailRequested -= this.OnRiskTypeDetailRequested;
            item.AnswerTypeDetailRequested -= this.OnAnswerTypeDetailRequested;
        }

        private void UpdateIsAllSelectedInternally()
        {
            // With no live rows the box reads false. With two live rows it is true only if both
            // are selected. The field is set directly and the change is raised here.
            this._isAllSelected = this.Any(item => !item.JarCancelled) ? this.Where(item => !item.JarCancelled).All(item => item.IsSelected) : false;
            this.RaisePropertyChanged(() => this.IsAllSelected);
        }

        private void CustomReset()
        {
            // Live rows are only detached, while deleted rows are detached and also cleaned up;
            // DeletedRecords is recreated if Cleanup had set it to null.
            this.ToList().ForEach(item => this.DetachEventsFromItem(item));
            if (this.DeletedRecords != null)
            {
                this.DeletedRecords.ForEach(item => { this.DetachEventsFromItem(item); item.Cleanup(); });
                this.DeletedRecords.Clear();
            }
            if (this.DeletedRecords == null)
            {
                this.DeletedRecords = new List<TorvalixAdditionalHazardAnswerDetailViewModel>();
            }
        }
        public List<TorvalixAdditionalHazardAnswerDetail> GetEditedListForFinalSave()
        {
            // Live rows are returned unless they are both new and cancelled. Deleted rows are
            // added only when their JarId is not blank, so deleted rows without an id are not
            // sent.
            List<TorvalixAdditionalHazardAnswerDetail> editedAnswerDetails = this.Where(item => !(item.IsNew && item.JarCancelled)).Select(item => item.Entity).ToList();
            editedAnswerDetails.AddRange(this.DeletedRecords.Where(item => !string.IsNullOrWhiteSpace(item.JarId)).Select(item => item.Entity));
            return editedAnswerDetails;
        }
        public bool IsAllDetailsValid()
        {
            // An empty list is invalid. The non-short-circuit & runs Validate on every live row
            // even after one has failed.
            bool returnValue = this.Any();
            if (returnValue)
            {
                foreach (TorvalixAdditionalHazardAnswerDetailViewModel hazardDetail in this.Where(item => !item.JarCancelled))
                {
                    returnValue = hazardDetail.Validate() & returnValue;
                }
            }
            return returnValue;
        }
        public void UpdateRhaDefaultIfMissing()
        {
            // Only acts when rows exist and none is the default; the first row in list order then
            // becomes the default.
            if (!this.Any(x => x.JarDefault) && this.Any())
            {
                this.First().JarDefault = true;
            }
        }
        private void OnIsAllSelectedChanged()
        {
            // Pushes the select-all state to every live row through UpdateIsSelectedInternally.
            this.Where(item => !item.JarCancelled).ToList().ForEach(item => item.UpdateIsSelectedInternally(this.IsAllSelected));
        }
        private List<TorvalixAdditionalHazardAnswerDetail> GetAnswerDetailsForSelectedAnswerType()
        {
            // Builds one new answer entity for each answer type of the selected kind, carrying its
            // RhtId and RhtValue, and marks the first one as the default.
            List<TorvalixAdditionalHazardAnswerDetail> answerDetails = this.AnswerTypes.Select(x => new TorvalixAdditionalHazardAnswerDetail() { RhtId = x.RhtId, RhtValue = x.RhtValue }).ToList();
            if (answerDetails != null && answerDetails.Any())
            {
                answerDetails.First().JarDefault = true;
            }
            return answerDetails;
        }
        private void UpdateCanAddNewRow()
        {
            // Allows one row per answer type of the selected kind. For example, 3 answer types and
            // 2 rows give true, while 3 rows give false. While AnswerTypes is null the value stays
            // false.
            this._canAddNewRow = this.AnswerTypes != null && this.Count < this.AnswerTypes.Count;
        }

        public override void Cleanup()
        {
            // Deleted rows are cleaned up here, while live rows are left to base.Cleanup;
            // afterwards every list field is null, so the lookup properties return null.
            if (this.DeletedRecords != null)
            {
                this.DeletedRecords.ForEach(x => x.Cleanup());
                this.DeletedRecords.Clear();
                this.DeletedRecords = null;
            }
            if (this._likelihoodTypes != null)
            {
                this._likelihoodTypes.Clear();
                this._likelihoodTypes = null;
            }
            if (this._severityTypes != null)
            {
                this._severityTypes.Clear();
                this._severityTypes = null;
            }
            if (this._riskTypes != null)
            {
                this._riskTypes.Clear();
                this._riskTypes = null;
            }
            if (this._answerTypes != null)
            {
                this._answerTypes.Clear();
                this._answerTypes = null;
            }
            if (this._allRiskTypes != null)
            {
                this._allRiskTypes.Clear();
                this._allRiskTypes = null;
            }
            if (this._allAnswerTypes != null)
            {
                this._allAnswerTypes.Clear();
                this._allAnswerTypes = null;
            }
            this._torvalixHazardDetail = null;
            this.ExternalRaiseCommand = null;
            base.Cleanup();
        }

        public TorvalixHazardDetail TorvalixHazardDetail
        {
            get { return _torvalixHazardDetail; }
            // Replaces the hazard detail reference and raises its change; the rows already built
            // from the previous detail are kept.
            set
            {
                _torvalixHazardDetail = value;
                RaisePropertyChanged(() => TorvalixHazardDetail);
            }
        }
    }
}

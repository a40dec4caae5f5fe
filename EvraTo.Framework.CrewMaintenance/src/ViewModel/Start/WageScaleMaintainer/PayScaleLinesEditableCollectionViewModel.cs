using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class PayScaleLinesEditableCollectionViewModel : BaseEditableCollection<PayScaleSeniorityRatesDetailsViewModel>
    {
        /// <summary>
        /// The dropdown lookup for rank list.
        /// </summary>
        private List<Lookup> _rankList;

        /// <summary>
        /// Tells if validation is successfull
        /// </summary>
        public Action<bool> _isValidWageScalePresent;

        /// <summary>
        /// Gets or sets the pay scale header id.
        /// </summary>
        /// <value>
        /// The pay scale header id.
        /// </value>
        public string PayScaleHeaderId;

        /// <summary>
        /// enable/disable the Seniority rates group box
        /// </summary>
        private bool _isEnableSeniorityRates;
        public bool IsEnableSeniorityRates
        {
            get { return this._isEnableSeniorityRates; }
            set
            {
                // The view model becomes dirty only when the value actually changes, so setting
                // the same value does not enable Save.
                if (this.Set(() => this.IsEnableSeniorityRates, ref _isEnableSeniorityRates, value))
                {
                    this.AddIsDirty();
                };
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PayScaleLinesEditableCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">context of navigation</param>
        /// <param name="raiseCommandChanges">action to raise when the command is changed</param>
        public PayScaleLinesEditableCollectionViewModel(INavigationContext context, bool isEnableSeniorityRates, Action raiseCommandChanges, Action<bool> isValidWageScalePresent)
            : base(context)
        {        
            this._isValidWageScalePresent = isValidWageScalePresent;
            // The backing field is set directly so the starting value does not mark the collection
            // dirty; the change notification is raised by hand.
            this._isEnableSeniorityRates = isEnableSeniorityRates;
            this.RaisePropertyChanged(() => this.IsEnableSeniorityRates);
            // Any dirty change re-raises the owner's command state so Save can enable or disable
            // at once.
            this.NavigationContext.IsDirtyChanged += (sender, args) => raiseCommandChanges.Invoke();
        }

        /// <summary>
        /// Cancel any changes
        /// </summary>
        /// <param name="item">Current item</param>
        /// <param name="oldValues">Old values</param>      
        protected override void Cancel(PayScaleSeniorityRatesDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null && this.Contains(item) == false)
            {
                item.Cleanup();
            }

            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Mark Items IsDirty false after refresh
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns>the task</returns>     
        public override async Task RefreshItems(CancellationToken token)
        {
            // The rank list has to be loaded first, because the seniority rates are mapped onto it
            // and nothing is added without it.
            await this.FetchAllPayScaleHeaderRankList(token);

            await this.FetchPayScaleSeniorityRate(token);
        }


        /// <summary>
        /// Loads the dropdowns for rank.
        /// </summary>
        /// <returns>A task of completion</returns>
        public async Task FetchAllPayScaleHeaderRankList(CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(this.PayScaleHeaderId) == false)
            {
                this.AddIsBusy();
                try
                {
                    this._rankList = await this.VMService.DataService.SSCrewingAPI.GetPayScaleHeaderRankList(this.PayScaleHeaderId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Loads the pay scale header rank seniority list.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>A task of completion</returns>
        public async Task FetchPayScaleSeniorityRate(CancellationToken token)
        {
            List<PayScaleSeniorityRatesDetails> result = null;

            this.AddIsBusy();
            try
            {
                // This request runs even without a header id.
                result = await this.VMService.DataService.SSCrewingAPI.GetPayScaleHeaderSeniorityRates(this.PayScaleHeaderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Rows are built only when ranks were loaded and the rates request was not cancelled.
            if (this._rankList != null && this._rankList.Any() && result != null)
            {
                // Every rank gets one row, and ranks without stored rates start empty so staff can
                // fill them in.
                var rankList = this._rankList.Select(rank => new PayScaleSeniorityRatesDetails() { RankId = rank.Identifier, RankDescription = rank.Description }).ToList();
                foreach (var item in rankList)
                {
                    if (result.Any(x => x.RankId == item.RankId))
                    {
                        // If a rank has several stored rate records, only the first one is used.
                        var mappedObj = result.First(x => x.RankId == item.RankId);
                        item.RankSeniorityRate = mappedObj.RankSeniorityRate;
                        item.RankSeniorityYear = mappedObj.RankSeniorityYear;
                        item.CompanySeniorityRate = mappedObj.CompanySeniorityRate;
                        item.CompanySeniorityYear = mappedObj.CompanySeniorityYear;
                        item.CompanySeniorityMax = mappedObj.CompanySeniorityMax;
                        item.IsCancelled = mappedObj.IsCancelled;
                        item.PssId = mappedObj.PssId;
                        item.RankId = mappedObj.RankId;
                    }
                }

                this.AddRange(rankList.Select(detail => this.CreateVm(detail)));
                this.SelectedItem = this.FirstOrDefault();
            }
        }

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="dropdownDetail">The dropdown detail.</param>
        /// <returns>The dropdown view model</returns>
        private PayScaleSeniorityRatesDetailsViewModel CreateVm(PayScaleSeniorityRatesDetails dropdownDetail)
        {
            var vm = new PayScaleSeniorityRatesDetailsViewModel(dropdownDetail, this.NavigationContext);
            vm.SetStartMarkDirty();
            return vm;
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>Returns true if no saving is in progress and there are unsaved changes</returns>
        public bool CanSave()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        /// <param name="isEnableSeniorityRates">To know if the tick is for entire collection list</param>
        /// <returns>true if save was successful false otherwise</returns>
        public async Task<bool> Save(bool isEnableSeniorityRates)
        {
            var isRecordsSaved = true;

            // Only changed rows are considered for saving.
            var entitesForSave = this.Where(x => x.IsDirty).Select(y => y.Entity).ToList();

            // New rows with no id and no positive year, rate or maximum are dropped, so empty rank
            // rows are never saved; stored rows are always kept.
            entitesForSave.RemoveAll(x => string.IsNullOrWhiteSpace(x.PssId) && x.RankSeniorityYear.GetValueOrDefault() <= 0 && x.RankSeniorityRate.GetValueOrDefault() <= 0 && x.CompanySeniorityYear.GetValueOrDefault() <= 0 && x.CompanySeniorityRate.GetValueOrDefault() <= 0 && x.CompanySeniorityMax.GetValueOrDefault() <= 0);

            //if all the items in list doesnt have any rates mentioned and 
            //is_seniority_rate_enabled tick mark is what is in database
            //triggers an action to parent view model by passing a boolean
            if (((entitesForSave == null) || (entitesForSave != null && entitesForSave.Any() == false)) && this.IsEnableSeniorityRates == isEnableSeniorityRates &&
                this._isValidWageScalePresent != null)
            {
                // With nothing valid to save and the seniority-rates switch unchanged, the owner
                // is told and true is returned without any call.
                this._isValidWageScalePresent(false);
            }
            else
            {
                //Adding payscale header id to all records
                if (entitesForSave != null && entitesForSave.Any())
                {
                    foreach (var item in entitesForSave)
                    {
                        // Only new records get the header id; existing records keep theirs.
                        if (string.IsNullOrWhiteSpace(item.PssId))
                        {
                            item.PhaId = this.PayScaleHeaderId;
                        }
                    }
                }

                // An empty list still reaches the save call when the switch changed, so a change
                // to the switch alone can be stored.
                isRecordsSaved = await this.SavePayScaleHeaderSeniorityRates(entitesForSave, isEnableSeniorityRates);
            }

            return isRecordsSaved;
        }

        /// <summary>
        /// Saves the pay scale header seniority rates.
        /// </summary>
        /// <param name="entitesForSave">The entites for save.</param>
        /// <param name="isEnableSeniorityRates">Tells if the seniority tick is in sync with database</param>
        /// <returns>true if save was successful false otherwise</returns>
        private async Task<bool> SavePayScaleHeaderSeniorityRates(List<PayScaleSeniorityRatesDetails> entitesForSave, bool isEnableSeniorityRates)
        {
            var isRecordsSaved = false;
            // The request is sent when a header id exists or when the switch differs from the
            // value passed in.
            if (!string.IsNullOrWhiteSpace(this.PayScaleHeaderId) || this.IsEnableSeniorityRates != isEnableSeniorityRates)
            {
                var saveRequest = new SavePayScaleHeaderSeniorityRatesRequest()
                {
                    PhaId = this.PayScaleHeaderId,
                    PayScaleSeniorityRates = entitesForSave
                };

                this.AddIsBusy();
                try
                {
                    isRecordsSaved = await this.VMService.DataService.SSCrewingAPI.SavePayScaleHeaderSeniorityRates(saveRequest, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // On failure or cancellation the dirty state is kept so the edits are not lost.
                if (isRecordsSaved)
                {
                    this.ClearIsDirty();
                    this.Refresh();
                }
            }

            return isRecordsSaved;
        }

        /// <summary>
        /// Clean variables
        /// </summary>
        public override void Cleanup()
        {
            if (this._rankList != null)
            {
                this._rankList.Clear();
                this._rankList = null;
            }

            if (this._isValidWageScalePresent != null)
            {
                // The callback is dropped so it does not keep the owner alive after cleanup.
                this._isValidWageScalePresent = null;
            }

            base.Cleanup();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    /// <summary>
    /// ViewModel implementation for seniority banding
    /// </summary>
    public class SeniorityBandingEditableCollectionViewModel : BaseEditableCollection<SeniorityBandingDetailsViewModel>
    {
        /// <summary>
        /// The dropdown lookup for rank list.
        /// </summary>
        private List<Lookup> _rankList;

        /// <summary>
        /// The type of banding
        /// </summary>
        private SeniorityType _seniorityType;

        /// <summary>
        /// The pay scale header identifier
        /// </summary>
        private string _payScaleHeaderId;

        /// <summary>
        /// The seniority PSN identifier
        /// </summary>
        private string _seniorityPsnId;
               
        /// <summary>
        /// Gets or sets the pay scale header id.
        /// </summary>
        /// <value>
        /// The pay scale header id.
        /// </value>
        public string PayScaleHeaderId
        {
            get { return _payScaleHeaderId; }
            set
            {
                Set(() => this.PayScaleHeaderId, ref _payScaleHeaderId, value);
            }
        }

        /// <summary>
        /// Gets or sets the seniority PSN identifier.
        /// </summary>
        /// <value>
        /// The seniority PSN identifier.
        /// </value>
        public string SeniorityPsnId
        {
            get { return _seniorityPsnId; }
            set
            {
                Set(() => this.SeniorityPsnId, ref _seniorityPsnId, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeniorityBandingEditableCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The _navigation context.</param>
        /// <param name="raiseCommandChanges">The raise command changes.</param>
        /// <param name="rankList">The _rank list.</param>
        /// <param name="seniorityType">Type of the seniority.</param>
        public SeniorityBandingEditableCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChanges, List<Lookup> rankList, SeniorityType seniorityType)
            : base(navigationContext)
        {
            _rankList = rankList;
            // Any dirty change in the shared navigation context re-raises the owner's command
            // state, so Save can enable or disable as soon as an edit is made.
            NavigationContext.IsDirtyChanged += (sender, args) => raiseCommandChanges.Invoke();
            _seniorityType = seniorityType;
        }

        /// <summary>
        /// Mark Items IsDirty false after refresh
        /// </summary>
        /// <param name="token">Cancellation token</param>
        /// <returns></returns>     
        public override async Task RefreshItems(CancellationToken token)
        {
            // Without a pay scale header there is nothing to load, so the collection is left as it
            // is.
            if (string.IsNullOrWhiteSpace(this.PayScaleHeaderId) == false)
            {
                List<SeniorityBandingDetails> response = null;

                this.AddIsBusy();

                try
                {
                    // A cancelled load leaves response null, so nothing is added and the busy
                    // count is still released in the finally block.
                    response = await this.VMService.DataService.CrewingDataserviceAPI.GetSeniorityBandingsDetails(new SeniorityBandingRequest { PayscaleHeaderId = this.PayScaleHeaderId, SeniorityType = this._seniorityType }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    this.AddRange(response.Select(banding => this.CreateVm(banding)));
                    // The first row is selected only when rows were loaded; an empty result leaves
                    // the selection untouched.
                    this.SelectedItem = this.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// The creation of rank seniority banding details row
        /// </summary>
        /// <returns>The seniority banding details.</returns>
        public override object Create()
        {
            // New rows get the collection's seniority type through CreateVm because they carry no
            // banding id yet.
            var newRow = this.CreateVm(new SeniorityBandingDetails());
            newRow.SetStartMarkDirty();
            return newRow;
        }

        /// <summary>
        /// Cancel any changes
        /// </summary>
        /// <param name="item">Current item</param>
        /// <param name="oldValues">Old values</param>      
        protected override void Cancel(SeniorityBandingDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // A row that was never committed to the collection is cleaned up here, since nothing
            // else holds it after the cancel.
            if (item != null && this.Contains(item) == false)
            {
                item.Cleanup();
            }

            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Validate item.
        /// </summary>
        /// <param name="item">The seniority banding details view.</param>
        /// <param name="oldValues">old values</param>
        /// <returns>whether valid</returns>
        protected override bool ValidateItem(SeniorityBandingDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // For medical bandings, open-ended ToYear values on all but the latest band of a rank
            // are filled in before the overlap check, so only the last band per rank stays open.
            if (this._seniorityType == SeniorityType.Medical)
            {
                this.UpdateNullValuesToFromValue();
            }

            // A null item is reported as invalid rather than passed on.
            return item != null ? item.Validate() && this.ValidateDuplicateRanksInRange() : false;
        }
        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="entity">The domain entity.</param>
        /// <returns>The view model.</returns>
        private SeniorityBandingDetailsViewModel CreateVm(SeniorityBandingDetails entity)
        {
            // Loaded rows already have an id and keep their stored type; only rows without an id
            // are stamped with the collection's type.
            if (entity != null && string.IsNullOrWhiteSpace(entity.SeniorityBandingsId))
            {
                entity.SeniorityType = (int)this._seniorityType;
            }

            var vm = new SeniorityBandingDetailsViewModel(entity, this.NavigationContext, false);
            vm.SetStartMarkDirty();
            return vm;
        }

        /// <summary>
        /// Validates that rank must be unique in all ranges.
        /// </summary>
        /// <returns>Whether valid</returns>
        public bool ValidateDuplicateRanksInRange()
        {
            if (this.Items == null || !this.Items.Any())
            {
                return true;
            }

            string duplicateRank = null;
            // Rows with no rank chosen are left out of the overlap check; rows are grouped by rank
            // identifier and description together.
            var rankGoups = this.Items.Where(x => x.SelectedRank != null).GroupBy(x => new { x.SelectedRank.Identifier, x.SelectedRank.Description });
            foreach (var rankGouping in rankGoups)
            {
                var rangeList = new List<SeniorityBandingDetails>();
                // A missing FromYear counts as 0 and a missing ToYear as int.MaxValue, so an open
                // band runs to the end, for example 5 to null becomes 5 to 2147483647.
                rankGouping.ForEach(data => rangeList.Add(new SeniorityBandingDetails() { FromYear = data.FromYear ?? 0, ToYear = data.ToYear ?? int.MaxValue }));

                // Bands are sorted by FromYear so that comparing each band only with the next one
                // is enough to find an overlap.
                rangeList.Sort((from, to) => from.FromYear.GetValueOrDefault().CompareTo(to.FromYear.GetValueOrDefault()));

                for (int itemIndex = 0; itemIndex < rangeList.Count - 1; itemIndex++)
                {
                    var currentItem = rangeList[itemIndex];
                    var nextItem = rangeList[itemIndex + 1];

                    // An open-ended band followed by a band starting later always overlaps it, for
                    // example 5 to open then 10 to 12.
                    if (currentItem.ToYear.Value == int.MaxValue && nextItem.FromYear > currentItem.FromYear)
                    {
                        duplicateRank = rankGouping.Key.Description;
                        // Only the first overlapping rank found is reported; the remaining groups
                        // are still checked but can only replace the name.
                        break;
                    }
                    else if (currentItem.ToYear >= nextItem.FromYear)
                    {
                        duplicateRank = rankGouping.Key.Description;
                        break;
                    }
                }
            }

            if (string.IsNullOrWhiteSpace(duplicateRank) == false)
            {
                this.VMService.DialogService.Alert($"Duplicate entries for the rank '{duplicateRank}' found in range.");
            }

            return string.IsNullOrWhiteSpace(duplicateRank);
        }

        /// <summary>
        /// Update the null values of ToYear to FromYear if Last range is null (Max value)
        /// </summary>
        public void UpdateNullValuesToFromValue()
        {
            // For each rank, every band except the one with the highest FromYear gets ToYear set
            // to its own FromYear when it is empty; for example bands 0 to null and 5 to null
            // become 0 to 0 and 5 to null.
            this.Items.GroupBy(x => x.RankId).SelectMany(x => x.OrderByDescending(y => y.FromYear).Skip(1).ToList())
                .Where(x => x.ToYear == null).ToList().ForEach(x => x.ToYear = x.FromYear);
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
        /// <returns>true if save was successful false otherwise</returns>
        public async Task<bool> Save()
        {
            var isSaveSuccess = false;
            // Saving needs both the pay scale header id and the seniority pay item id; if either
            // is missing, false is returned and nothing is sent.
            if (!string.IsNullOrWhiteSpace(this._payScaleHeaderId) && !string.IsNullOrWhiteSpace(this._seniorityPsnId))
            {
                this.AddIsBusy();
                try
                {
                    var request = new SeniorityBandingRequest
                    {
                        PayscaleHeaderId = this._payScaleHeaderId,
                        PayItemId = this._seniorityPsnId,
                        SeniorityBandingDetails = this.Items.Select(banding => banding.Entity).ToList(),
                    };

                    // A cancelled save leaves isSaveSuccess false, so the dirty state is kept and
                    // the user can try again.
                    isSaveSuccess = await this.VMService.DataService.CrewingDataserviceAPI.SaveSeniorityBandingDetails(request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (isSaveSuccess)
                {
                    // The dirty flag is cleared before reloading so the refreshed rows start
                    // clean.
                    this.ClearIsDirty();
                    this.Refresh();
                }
            }

            return isSaveSuccess;
        }

        /// <summary>
        /// Clean variables
        /// </summary>
        public override void Cleanup()
        {
            // The rank list is cleared and released here so the lookup does not outlive the view
            // model.
            if (this._rankList != null)
            {
                this._rankList.Clear();
                this._rankList = null;
            }

            base.Cleanup();
        }
    }
}

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EvraTo.Contracts.Custom.Crew;

    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Represents a unified view model that encapsulates the separation of planning cell summaries
    /// into five distinct categories such as Demand, Previous Demand, Supply, Previous Supply, and Error.
    /// Each segment holds a view model (<see cref="MPDPlanningCellSearchResponseViewModel"/>) to
    /// support data retrieval and display operations for its respective "Planning Cell" summary.
    /// This class ensures a structured and reusable representation of planning cell summaries across modules.    
    /// </summary>
    public class PlanningCellCollectionSeparationViewModel : BaseViewModel
    {
        private MPDPlanningCellSearchResponseViewModel _firstPlanningCellSummary;
        private MPDPlanningCellSearchResponseViewModel _secondPlanningCellSummary;
        private MPDPlanningCellSearchResponseViewModel _thirdPlanningCellSummary;
        private MPDPlanningCellSearchResponseViewModel _fourthPlanningCellSummary;
        private MPDPlanningCellSearchResponseViewModel _fifthPlanningCellSummary;
		

        /// <summary>
        /// Event signify when is selected in any CellViewModel.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// PlanningCellSummary property.
        /// </summary>
        public MPDPlanningCellSearchResponseViewModel FirstPlanningCellSummary
		{
			get
            {
                return _firstPlanningCellSummary;
			}

			set
            {
				this.Set(() => this.FirstPlanningCellSummary, ref _firstPlanningCellSummary, value);
			}
		}

        /// <summary>
        /// PlanningCellSummary property.
        /// </summary>
        public MPDPlanningCellSearchResponseViewModel SecondPlanningCellSummary
        {
            get
            {
                return _secondPlanningCellSummary;
            }

            set
            {
                this.Set(() => this.SecondPlanningCellSummary, ref _secondPlanningCellSummary, value);
            }
        }

        /// <summary>
        /// PlanningCellSummary property.
        /// </summary>
        public MPDPlanningCellSearchResponseViewModel ThirdPlanningCellSummary
        {
            get
            {
                return _thirdPlanningCellSummary;
            }

            set
            {
                this.Set(() => this.ThirdPlanningCellSummary, ref _thirdPlanningCellSummary, value);
            }
        }

        /// <summary>
        /// PlanningCellSummary property.
        /// </summary>
        public MPDPlanningCellSearchResponseViewModel FourthPlanningCellSummary
        {
            get
            {
                return _fourthPlanningCellSummary;
            }

            set
            {
                this.Set(() => this.FourthPlanningCellSummary, ref _fourthPlanningCellSummary, value);
            }
        }

        /// <summary>
        /// PlanningCellSummary property.
        /// </summary>
        public MPDPlanningCellSearchResponseViewModel FifthPlanningCellSummary
        {
            get
            {
                return _fifthPlanningCellSummary;
            }

            set
            {
                this.Set(() => this.FifthPlanningCellSummary, ref _fifthPlanningCellSummary, value);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PlanningCellCollectionSeparationViewModel"/> class.
        /// </summary>
        /// <param name="first">This is demand</param>
        /// <param name="second">This is preious demand</param>
        /// <param name="third">This is supply</param>
        /// <param name="fourth">This is preious supply</param>
        /// <param name="fifth">This is error planning cell</param>
        /// <param name="context">Navigation context.</param>
        public PlanningCellCollectionSeparationViewModel(MPDPlanningCellSearchResponse first, MPDPlanningCellSearchResponse second, MPDPlanningCellSearchResponse third, MPDPlanningCellSearchResponse fourth, MPDPlanningCellSearchResponse fifth, INavigationContext context)
            : base(context)
		{
            // Slots are filled in the order demand, previous demand, supply, previous supply,
            // error, and GetCellTempList lists them in the same order, so the ids from
            // GetSelectedPlanningCellIds come back in that order.
            this.FirstPlanningCellSummary = this.CreatEntity(first);
            this.SecondPlanningCellSummary = this.CreatEntity(second);
            this.ThirdPlanningCellSummary = this.CreatEntity(third);
            this.FourthPlanningCellSummary = this.CreatEntity(fourth);
            this.FifthPlanningCellSummary = this.CreatEntity(fifth);
        }

        /// <summary>
        /// Method to create model
        /// </summary>
        /// <param name="entity">entity</param>
        /// <returns>MPDPlanningCellSearchResponseViewModel</returns>
        private MPDPlanningCellSearchResponseViewModel CreatEntity(MPDPlanningCellSearchResponse entity)
        {
            // A null response still produces an empty view model, so after construction no slot is
            // null and every slot can take part in selection.
            var planningCell = entity != null ? new MPDPlanningCellSearchResponseViewModel(entity, this.NavigationContext) : new MPDPlanningCellSearchResponseViewModel(this.NavigationContext);
            // Every cell is subscribed, including empty ones, so a selection change in any of the
            // five cells is raised again on this object's IsSelectedChanged.
            planningCell.IsSelectedChanged += this.OnIsSelectedChanged;
            return planningCell;
        }


        /// <summary>
        /// All cells selected
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool IsAllSelected()
        {
            var tempCell = this.GetCellTempList();
            // Only cells that are not new are counted. For example, if demand and supply are
            // loaded and selected and the other three are empty placeholders, the result is true.
            // If all five are placeholders, the result is false, not true.
            return tempCell.Any(entity => entity.IsNew == false)
                     && tempCell.Where(entity => entity.IsNew == false).All(x => x.IsSelected);
        }

        private void OnIsSelectedChanged(object sender, EventArgs e)
        {
            // Re-raised with this object as sender, not the cell that changed, so listeners must
            // query the group rather than inspect the sender.
            this.RaiseIsSelectedChanged();
        }

        /// <summary>
        /// Invoke IsSelectedChanged method if not null.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (this.IsSelectedChanged != null)
            {
                this.IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update is selected value internally
        /// </summary>
        /// <param name="value">value true or false.</param>
        public void UpdateIsSelectedInternally(bool value)
        {
            // Cells without a planning cell id are skipped, so placeholders are never marked
            // selected by a bulk select-all or clear-all.
            if (this.FirstPlanningCellSummary != null && string.IsNullOrWhiteSpace(this.FirstPlanningCellSummary.PlanningCellId) == false)
            {
                this.FirstPlanningCellSummary.UpdateIsSelectedInternally(value);
            }

            if (this.SecondPlanningCellSummary != null && string.IsNullOrWhiteSpace(this.SecondPlanningCellSummary.PlanningCellId) == false)
            {
                this.SecondPlanningCellSummary.UpdateIsSelectedInternally(value);
            }

            if (this.ThirdPlanningCellSummary != null && string.IsNullOrWhiteSpace(this.ThirdPlanningCellSummary.PlanningCellId) == false)
            {
                this.ThirdPlanningCellSummary.UpdateIsSelectedInternally(value);
            }

            if (this.FourthPlanningCellSummary != null && string.IsNullOrWhiteSpace(this.FourthPlanningCellSummary.PlanningCellId) == false)
            {
                this.FourthPlanningCellSummary.UpdateIsSelectedInternally(value);
            }

            if (this.FifthPlanningCellSummary != null && string.IsNullOrWhiteSpace(this.FifthPlanningCellSummary.PlanningCellId) == false)
            {
                this.FifthPlanningCellSummary.UpdateIsSelectedInternally(value);
            }
        }

        /// <summary>
        /// Get selected cell collection
        /// </summary>
        /// <param name="selectedCell">selectedCell</param>
        /// <returns>Boolean value if selected true or false</returns>
        public bool ContainsCellItem(MPDPlanningCellSearchResponseViewModel selectedCell)
        {
            var tempCell = this.GetCellTempList();
            // A null argument always gives false. Otherwise the check is made against the five
            // current slot values, so a cell replaced through a setter no longer matches.
            return selectedCell != null && tempCell.Contains(selectedCell);
        }

        /// <summary>
        /// Get cell list as temp collection.
        /// </summary>
        /// <returns>temp collection</returns>
        private List<MPDPlanningCellSearchResponseViewModel> GetCellTempList()
        {
            //note:- Add new cell if we add new one.
            return new List<MPDPlanningCellSearchResponseViewModel>()
            {
                this.FirstPlanningCellSummary,
                this.SecondPlanningCellSummary,
                this.ThirdPlanningCellSummary,
                this.FourthPlanningCellSummary,
                this.FifthPlanningCellSummary,
            };
        }

        /// <summary>
        /// Get selected planningCell id as collection.
        /// </summary>
        /// <returns>collection of planning cell ids</returns>
        public List<string> GetSelectedPlanningCellIds()
        {
            var tempCell = this.GetCellTempList();
            // Each selected cell contributes its PlanningCellId, in slot order, so the list has at
            // most five entries.
            return tempCell.Where(x => x.IsSelected).Select(x => x.PlanningCellId).ToList();
        }

        /// <summary>
        /// Cleanup method.
        /// Release all references from view model service instance to allow garbage collection.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its slot is cleared, and clearing goes through the
            // setter, so bound views receive a property change to null.
            if (this.FirstPlanningCellSummary != null)
            {
                this.FirstPlanningCellSummary.Cleanup();
                this.FirstPlanningCellSummary = null;
            }


            if (this.SecondPlanningCellSummary != null)
            {
                this.SecondPlanningCellSummary.Cleanup();
                this.SecondPlanningCellSummary = null;
            }

            if (this.ThirdPlanningCellSummary != null)
            {
                this.ThirdPlanningCellSummary.Cleanup();
                this.ThirdPlanningCellSummary = null;
            }

            if (this.FourthPlanningCellSummary != null)
            {
                this.FourthPlanningCellSummary.Cleanup();
                this.FourthPlanningCellSummary = null;
            }

            if (this.FifthPlanningCellSummary != null)
            {
                this.FifthPlanningCellSummary.Cleanup();
                this.FifthPlanningCellSummary = null;
            }

            // Removing every subscriber means the handlers stored on this object no longer keep
            // their owners reachable after cleanup.
            if (this.IsSelectedChanged != null)
            {
                // Unsubcribing the event handler.
                foreach (var item in this.IsSelectedChanged.GetInvocationList())
                {
                    this.IsSelectedChanged -= (EventHandler)item;
                }
                this.IsSelectedChanged = null;
            }

            // The base cleanup runs last, after the children and event handlers have been
            // released.
            base.Cleanup();
        }
    }
}

/*
 * Wraps a PostponeRoundWOResponse and manages a collection of round work orders built from the
 * entity's ScheduleTasks. The record can be saved when either the wrapper or any work order is
 * dirty. It passes validation only when the property rules pass and at least one work order is
 * selected. Before saving, SetSave rebuilds ScheduleTasks from the selected orders only, after
 * stamping the postpone reason on every order. The maximum allowed days value is stored for
 * collections built later and is also pushed to existing orders. Changes reported by the
 * collection are forwarded through the ExternalChanges delegate.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.Postpone;
    using EvraTo.Framework.Common.Model;

    /// <summary>
    /// The <see cref="PostponeRoundWOResponseViewModel"/> type.
    /// </summary>
    public partial class PostponeRoundWOResponseViewModel : BaseEntityWrapper<PostponeRoundWOResponse>
    {
        #region Property
        /// <summary>
        /// Gets or sets the Due Date.
        /// </summary>
        /// <value>
        /// The Due Date.
        /// </value>
        public DateTime? DueDate
        {
            // With no Entity the getter returns null, and writes made while Entity is null are
            // dropped.
            get { return this.Entity == null ? null : this.Entity.DueDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Only a changed value marks the wrapper dirty, but PropertyChanged is raised
                    // on every write.
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Due Interval.
        /// </summary>
        /// <value>
        /// The Due Interval.
        /// </value>
        public int? DueInterval
        {
            get { return this.Entity == null ? null : this.Entity.DueInterval; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueInterval, value))
                    {
                        this.Entity.DueInterval = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DueInterval);
                }
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// The external changes.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Private Variables
        /// <summary>
        /// The round work orders.
        /// </summary>
        private PostponeRoundWorkOrderEditableCollection _roundWorkOrders;

        /// <summary>
        /// The maximum allowed days.
        /// </summary>
        private int _maxAllowedDays;

        #endregion

        #region Public Methods
        /// <summary>
        /// The can save.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool CanSave()
        {
            // A change made only inside a work order still enables saving. With no collection,
            // only the wrapper's own dirty state counts.
            return this.IsDirty || (this._roundWorkOrders != null &&
                   this._roundWorkOrders.Any(wo => wo.IsDirty));
        }

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool Validate()
        {
            var hasValid = true;

            // With no collection the selection check is skipped. With a collection that has no
            // selected order, the user is warned and validation fails.
            if (this._roundWorkOrders != null &&
                this._roundWorkOrders.Any(wo => wo.IsSelected) == false)
            {
                this.VMService.DialogService.AlertOnUI(
                  MessageType.Warning,
                  "Please select atleast one work order.");

                hasValid = false;
            }

            // base.Validate is the left operand, so the property rules are still evaluated after
            // the selection warning.
            return base.Validate() && hasValid;
        }

        /// <summary>
        /// The set save.
        /// </summary>
        public void SetSave()
        {
            // Any existing schedule list is emptied and removed first. If nothing is selected, the
            // entity is left with a null ScheduleTasks.
            if (this.Entity != null &&
                this.Entity.ScheduleTasks != null &&
                this.Entity.ScheduleTasks.Any())
            {
                this.Entity.ScheduleTasks.Clear();
                this.Entity.ScheduleTasks = null;
            }

            if (this.Entity != null &&
                this._roundWorkOrders != null &&
                this._roundWorkOrders.Any(wo => wo.IsSelected))
            {
                // Every order, selected or not, receives the current PostponeReason. ToList takes
                // a snapshot so that List.ForEach can be used.
                this._roundWorkOrders.ToList().ForEach(wo => wo.Reason = this.PostponeReason);

                // The new list holds the entities of the selected orders only, in collection
                // order.
                this.Entity.ScheduleTasks = new System.Collections.Generic.List<PostponeWODetail>();

                this.Entity.ScheduleTasks.AddRange(this._roundWorkOrders
                    .Where(wo => wo.IsSelected)
                    .Select(wo => wo.Entity).ToList());
            }
        }

        /// <summary>
        /// The set maximum allowed days.
        /// </summary>
        /// <param name="validDays">
        /// The valid days.
        /// </param>
        public void SetMaximumAllowedDays(int validDays)
        {
            // The value is stored so that a collection built later by AddRoundWorkOrders starts
            // with it. Orders that already exist are updated at once.
            this._maxAllowedDays = validDays;
            if (this._roundWorkOrders != null && this._roundWorkOrders.Any())
            {
                this._roundWorkOrders.ToList().ForEach(wo => wo.SetMaximumAllowedDays(this._maxAllowedDays));
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The raise external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // The null check allows work order changes to happen when nothing is listening.
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        /// <summary>
        /// The add round work orders.
        /// </summary>
        private void AddRoundWorkOrders()
        {
            // A null or empty schedule list gives the collection a null source instead of the
            // list.
            if (this.Entity != null && 
                this.Entity.ScheduleTasks != null &&
                this.Entity.ScheduleTasks.Any())
            {
                this.RoundWorkOrders = new PostponeRoundWorkOrderEditableCollection(
                 this.NavigationContext,
                 this.Entity.ScheduleTasks,
                 this._maxAllowedDays);
            }
            else
            {
                this.RoundWorkOrders = new PostponeRoundWorkOrderEditableCollection(
                  this.NavigationContext,
                  null,
                  this._maxAllowedDays);
            }

            // After the refresh, changes reported by the collection are routed to
            // RaiseExternalChanges.
            this.RoundWorkOrders.Refresh();
            this.RoundWorkOrders.ExternalChange = this.RaiseExternalChanges;
        }

        /// <summary>
        /// The create validations.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(
              () => this.PostponeReason,
              () =>
                  {
                      // Only null or empty text fails, so a whitespace reason passes. A valid
                      // reason returns string.Empty.
                      if (string.IsNullOrEmpty(this.PostponeReason))
                      {
                          return "Reason and Justification cannot be blank.";
                      }

                      return string.Empty;
                  });
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The outward delegate is cleared first, then the collection is cleaned up and
            // released before the base cleanup runs.
            this.ExternalChanges = null;
            if (this._roundWorkOrders != null)
            {
                this._roundWorkOrders.Cleanup();
                this._roundWorkOrders = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

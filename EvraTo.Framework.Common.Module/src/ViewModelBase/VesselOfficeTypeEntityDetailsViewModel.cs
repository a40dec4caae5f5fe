/*
 * Presents the deletion flag, primary flag, sequence and update time of a
 * VesselOfficeTypeEntityDetails as bindable properties over Entity. Every setter follows one
 * pattern: it ignores the call when there is no Entity, copies the value and marks the wrapper
 * dirty only when object.Equals reports a difference, and raises PropertyChanged for that property
 * whenever an Entity is present. The wrapper also declares a selection callback and a private
 * selection flag that none of these properties use.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOfficeTypeEntityDetailsViewModel : BaseEntityWrapper<VesselOfficeTypeEntityDetails>
    {
        public Action RaiseSelectionChange;
        private bool _isSelected;
        public bool? VotDeleted
        {
            // When there is no Entity, the nullable flags read as null, not false.
            get { return this.Entity == null ? default(bool?) : this.Entity.VotDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    // Because both sides are nullable, null compared with null counts as equal.
                    // Null compared with false counts as a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.VotDeleted, value))
                    {
                        this.Entity.VotDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VotDeleted);
                }
            }
        }

        public bool? VotPrimary
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.VotPrimary; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VotPrimary, value))
                    {
                        this.Entity.VotPrimary = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VotPrimary);
                }
            }
        }

        public int? VotSequence
        {
            get { return this.Entity == null ? default(int?) : this.Entity.VotSequence; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VotSequence, value))
                    {
                        this.Entity.VotSequence = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VotSequence);
                }
            }
        }

        public DateTime VotUpdatedOn
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.VotUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in Kind
                    // is not treated as a change.
                    if (!object.Equals(this.Entity.VotUpdatedOn, value))
                    {
                        this.Entity.VotUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VotUpdatedOn);
                }
            }
        }
    }
}

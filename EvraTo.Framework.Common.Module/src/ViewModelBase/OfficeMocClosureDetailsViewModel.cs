/*
 * Exposes the fields of a wrapped OfficeMocClosureDetails entity as bindable properties: three
 * strings and an optional NextReviewDate. Each property reads through to Entity and ignores writes
 * while no entity is wrapped. It calls AddConditionalIsDirty only when the value differs and
 * raises a change notification after every write made with an entity present.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Telerik.Windows.Data;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMocClosureDetailsViewModel : BaseEntityWrapper<OfficeMocClosureDetails>
    {
        #region Fields

        #endregion

        #region Properties

        #region OfficeMocClosureDetails DB Table fields
        public string ModId
        {
            get
            {
                if (this.Entity != null)
                {
                    // Returns null when no entity is wrapped.
                    return this.Entity.ModId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.ModId);
                }

            }
        }

        public string Remarks
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.Remarks;
                }

                return default(string);
            }
            set
            {

                // A Remarks change reaches the entity only if it differs from the stored text, and
                // null versus empty counts as a difference.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Remarks, value))
                    {
                        this.Entity.Remarks = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.Remarks);
                }

            }
        }

        public string TypeId
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.TypeId;
                }

                return default(string);
            }
            set
            {

                if (this.Entity != null)
                {
                    // TypeId is held as free text, and this class attaches no validation rule to
                    // it.
                    if (!object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.TypeId);
                }

            }
        }

        public Nullable<System.DateTime> NextReviewDate
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.Entity.NextReviewDate;
                }

                // Nullable<DateTime> defaults to null, so an absent entity and an entity with no
                // review date read the same.
                return default(Nullable<System.DateTime>);
            }
            set
            {

                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares set dates by ticks.
                    // Example: clearing a date that is already null does not mark the wrapper
                    // dirty, while setting a date on a null field does.
                    if (!object.Equals(this.Entity.NextReviewDate, value))
                    {
                        this.Entity.NextReviewDate = value;

                        this.AddConditionalIsDirty();

                    }
                    this.RaisePropertyChanged(() => this.NextReviewDate);
                }

            }
        }
        #endregion
        #endregion
    }
}

/*
 * Wraps an order note entity for binding. The note date, reply value and update time are read
 * through to the entity and written back, and a changed value marks the wrapper dirty. Two
 * read-only properties derive a reply flag and a sender name from the entity on every read.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// ViewModel for OrderNoteDetails
    /// </summary>
    public partial class OrderNoteDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<OrderNoteDetails>
    {
        #region Properties
        
        
        public DateTime MorDate
        {
            get 
            {             
                return this.Entity != null ? this.Entity.MorDate : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MorDate, value))
                    {
                        this.Entity.MorDate = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => MorDate);
                }
            }
        }
        
        /// <summary>
        /// Raw nullable value from the entity; with no entity the getter returns null and a set is
        /// ignored.
        /// </summary>
        public int? MorReplied
        {
            get 
            {             
                return this.Entity != null ? this.Entity.MorReplied : default(Nullable<int>);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MorReplied, value))
                    {
                        this.Entity.MorReplied = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => MorReplied);
                }
            }
        }
        public DateTime MorUpdatedOn
        {
            get 
            {             
                return this.Entity != null ? this.Entity.MorUpdatedOn : default(DateTime);             
            }
            set 
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MorUpdatedOn, value))
                    {
                        this.Entity.MorUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                RaisePropertyChanged(() => MorUpdatedOn);
                }
            }
        }
        /// <summary>
        /// True only when there is an entity and MorReplied equals 1; a null or any other value
        /// gives false. It is computed on each read and has no setter or change notice of its own.
        /// </summary>
        public bool ReplyPending
        {
            get
            {
                return this.Entity != null && this.Entity.MorReplied == 1;
            }
        }
        /// <summary>
        /// Prefers the user display name and falls back to MorFrom when that name is null, empty or
        /// whitespace. For example, a blank display name and MorFrom "desk" give "desk". It returns
        /// null when there is no entity.
        /// </summary>
        public string MemoFrom
        {
            get
            {
                return this.Entity != null ? !string.IsNullOrWhiteSpace(this.Entity.UsrDisplayName) ? this.Entity.UsrDisplayName : this.Entity.MorFrom : null;
            }
        }
        #endregion

        #region Commands



        #endregion

        #region Methods



        #endregion
    }
}

/*
 * Exposes the four text fields of a BudgetSummaryNotesDetail entity as bindable properties over
 * the wrapped Entity. Each getter returns null when no entity is attached, and each setter then
 * does nothing. A setter writes to the entity and calls AddConditionalIsDirty only when the value
 * differs, yet raises the change notification on every call while an entity is present. Changing
 * Notes also invokes an optional parent callback.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetSummaryNotesDetailViewModel: BaseEntityWrapper<BudgetSummaryNotesDetail>
    {
        #region Properties
        /// <summary>
        /// Optional callback run after Notes changes; while it is null, OnNotesChanged does
        /// nothing.
        /// </summary>
        private Action _raiseParentCommandChanges;
        public string NoteId    
        { 
            get { return Entity != null ? Entity.NoteId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    // object.Equals counts two nulls as equal, so assigning null over null leaves
                    // the entity and dirty state untouched; assigning "A" over "A" likewise skips
                    // the write but still notifies below.
                    if (!object.Equals(Entity.NoteId, value))
                    {
                        Entity.NoteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoteId);
                }
            }        
        }
        
        public string BudgetOptionId    
        { 
            get { return Entity != null ? Entity.BudgetOptionId : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }        
        }
        
        public string NoteType    
        { 
            get { return Entity != null ? Entity.NoteType : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoteType, value))
                    {
                        Entity.NoteType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoteType);
                }
            }        
        }
        
        public string Notes    
        { 
            get { return Entity != null ? Entity.Notes : default(string); } 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change and after the entity already holds the new
                        // text, so the parent callback sees the updated value.
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);

                    
                }
            }        
        }
        #endregion

        private void OnNotesChanged()
        {
            // The null check makes an unset callback a no-op instead of a NullReferenceException.
            if (_raiseParentCommandChanges != null)
            {
                _raiseParentCommandChanges();
            }

        }
    }
}

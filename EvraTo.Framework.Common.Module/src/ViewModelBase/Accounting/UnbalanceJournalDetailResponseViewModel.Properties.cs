/*
 * Wraps an UnbalanceJournalDetailResponse entity for binding. The string properties read and write
 * the entity's fields directly, so they fall back to null when no entity is wrapped. The
 * collection, count and selection flag live in the view model's own backing fields instead. The
 * two private helpers select or deselect a child item passed to them.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class UnbalanceJournalDetailResponseViewModel : BaseEntityWrapper<UnbalanceJournalDetailResponse>
    {
        public string CoyId
        {
            // Returns null while no entity is wrapped, so bindings show an empty value rather than
            // throwing.
            get => Entity == null ? default(string) : Entity.COY_ID;
            set
            {
                // With no entity the assignment is dropped silently, and no change notification is
                // raised.
                if (Entity != null)
                {
                    // The static Equals accepts null on either side, so the dirty flag is added
                    // only on a real change; writing "A" over "A" leaves the dirty state alone.
                    if(!Equals(Entity.COY_ID, value))
                    {
                        Entity.COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires even when the value was unchanged, so bound controls
                    // re-read after every assignment.
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string GltVoucher
        {
            get => Entity == null ? default(string) : Entity.Glt_Voucher;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.Glt_Voucher, value))
                    {
                        Entity.Glt_Voucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }

        public string JournalType
        {
            get => Entity == null ? default(string) : Entity.JRN_TYPE;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.JRN_TYPE, value))
                    {
                        Entity.JRN_TYPE = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JournalType);
                }
            }
        }

        public string CoyCurrency
        {
            get => Entity == null ? default(string) : Entity.CoyCurrency;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CoyCurrency, value))
                    {
                        Entity.CoyCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyCurrency);
                }
            }
        }

        /// <summary>
        /// Set raises PropertyChanged only when a different collection instance is assigned; adding
        /// items to the existing collection does not go through here.
        /// </summary>
        public SpecialisedObservableCollection<UnbalanceJournalDetailResponseViewModel> UnbalanceJournalResponseList
        {
            get => _unbalanceJournalResponseList;
            set => Set(() => UnbalanceJournalResponseList, ref _unbalanceJournalResponseList, value);
        }

        public int UnbalanceJournalCoyCount
        {
            get => _unbalanceJournalCoyCount;
            set => Set(() => UnbalanceJournalCoyCount, ref _unbalanceJournalCoyCount, value);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        /// <summary>
        /// Acts on the argument rather than this instance; a null argument is ignored.
        /// </summary>
        private void ShowCoyUnbalanceJournalList(UnbalanceJournalDetailResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = true;
            }
        }

        /// <summary>
        /// Counterpart of ShowCoyUnbalanceJournalList; clears the flag on the given item and
        /// ignores null.
        /// </summary>
        private void HideCoyUnbalanceJournalList(UnbalanceJournalDetailResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = false;
            }
        }
    }
}

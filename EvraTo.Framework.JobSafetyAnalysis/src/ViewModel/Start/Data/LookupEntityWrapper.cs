/*
 * Wraps a lookup entry with a selection flag that reports every assignment to the owner's callback
 * and marks the entry dirty, except for the first assignment after construction, which counts as
 * loading the stored value.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class LookupEntityWrapper : LookupViewModel
    {
        public bool IsDirty
        {
            get => _isDirty;
            set => Set(() => IsDirty, ref _isDirty, value);
        }
        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set => Set(() => IsInitialLoad, ref _isInitialLoad, value);
        }
        /// <summary>
        /// The first assignment never marks the entry dirty because IsInitialLoad is true. For
        /// example, if the entry is built and set to true, only the callback fires; setting it to
        /// false afterwards calls AddIsDirty and sets IsDirty. The callback fires on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsPrecautionSelected
        {
            get => _isPrecautionSelected;
            set
            {
                if (Set(() => IsPrecautionSelected, ref _isPrecautionSelected, value))
                {
                    if (!IsInitialLoad)
                    {
                        AddIsDirty();
                        IsDirty = true;
                    }
                }
                IsInitialLoad = false;
                OnIsSelectedChanged();
            }
        }
        public string Param1
        {
            get => _param1;
            set => Set(() => Param1, ref _param1, value);
        }

        Action<LookupEntityWrapper> _selectedAction;

        bool _isDirty;
        bool _isInitialLoad;

        bool _isPrecautionSelected;
        string _param1;

        public LookupEntityWrapper(Lookup entity, INavigationContext context, Action<LookupEntityWrapper> selectedAction) : base(entity, context)
        {
            _selectedAction = selectedAction;
            IsInitialLoad = true;
        }

        void OnIsSelectedChanged()
        {
            _selectedAction?.Invoke(this);
        }

        /// <summary>
        /// Dropping the callback ensures that a later selection change cannot reach the owner.
        /// </summary>
        public override void Cleanup()
        {
            _selectedAction = null;
            base.Cleanup();
        }
    }
}

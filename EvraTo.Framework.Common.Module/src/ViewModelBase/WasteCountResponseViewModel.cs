/*
 * Wraps a WasteCountResponse entity so a view can show and edit its at-sea and at-port discharge
 * counts and their sum, and can report which of the three counts was picked. Each setter writes to
 * the entity only when an entity exists and the value differs. A real change calls
 * AddConditionalIsDirty and also raises a change notice for the total. The three commands are
 * built lazily and call Action callbacks that the owner assigns. Cleanup clears those callbacks
 * and the cached commands before base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WasteCountResponseViewModel : BaseEntityWrapper<WasteCountResponse>
    {
        public int AtSeaDischargeCount
        {
            // With no entity the getter yields 0, so the total can read 0 as well.
            get { return Entity != null ? Entity.AtSeaDischargeCount : default(int); }
            set
            {
                // With no entity the assignment is dropped and no change notice is raised.
                if (Entity != null)
                {
                    if (!Equals(Entity.AtSeaDischargeCount, value))
                    {
                        Entity.AtSeaDischargeCount = value;
                        AddConditionalIsDirty();
                        OnAtSeaDischargeCountChanged();
                    }

                    // Raised even when the value is unchanged, so bound controls re-read it after
                    // every assignment; the total is notified only on a real change.
                    RaisePropertyChanged(() => AtSeaDischargeCount);
                }
            }
        }

        public int AtPortDischargeCount
        {
            get { return Entity != null ? Entity.AtPortDischargeCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AtPortDischargeCount, value))
                    {
                        Entity.AtPortDischargeCount = value;
                        AddConditionalIsDirty();
                        OnAtPortDischargeCountChanged();
                    }

                    RaisePropertyChanged(() => AtPortDischargeCount);
                }
            }
        }

        /// <summary>
        /// Gets the discharges at sea and in port together.
        /// </summary>
        public int TotalDischargeCount
        {
            // Computed on each read: 3 at sea and 2 in port give 5. Because it is not stored, its
            // change notices come from the two setters.
            get { return AtSeaDischargeCount + AtPortDischargeCount; }
        }

        /// <summary>
        /// The owner assigns these callbacks. Each is invoked with no arguments when its matching
        /// command runs, and nothing happens if it is unassigned.
        /// </summary>
        public Action TotalDischargeCountSelected;
        public Action AtSeaDischargeCountSelected;
        public Action AtPortDischargeCountSelected;
        /// <summary>
        /// Built on first access and cached; after Cleanup the next access builds a new command.
        /// </summary>
        public RelayCommand TotalDischargeCountCommand =>
            _totalDischargeCountCommand ?? (_totalDischargeCountCommand = new RelayCommand(OnTotalDischargeCountSelected));

        public RelayCommand AtSeaDischargeCountCommand =>
            _atSeaDischargeCountCommand ?? (_atSeaDischargeCountCommand = new RelayCommand(OnAtSeaDischargeCountSelected));

        public RelayCommand AtPortDischargeCountCommand =>
            _atPortDischargeCountCommand ?? (_atPortDischargeCountCommand = new RelayCommand(OnAtPortDischargeCountSelected));

        private RelayCommand _totalDischargeCountCommand;
        private RelayCommand _atSeaDischargeCountCommand;
        private RelayCommand _atPortDischargeCountCommand;

        private void OnTotalDischargeCountSelected()
        {
            TotalDischargeCountSelected?.Invoke();
        }

        private void OnAtSeaDischargeCountSelected()
        {
            AtSeaDischargeCountSelected?.Invoke();
        }

        private void OnAtPortDischargeCountSelected()
        {
            AtPortDischargeCountSelected?.Invoke();
        }

        /// <summary>
        /// Nulling the callbacks drops references to the owner's handlers, so a command still held
        /// by a binding invokes nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (TotalDischargeCountSelected != null)
            {
                TotalDischargeCountSelected = null;
            }
            if (AtSeaDischargeCountSelected != null)
            {
                AtSeaDischargeCountSelected = null;
            }
            if (AtPortDischargeCountSelected != null)
            {
                AtPortDischargeCountSelected = null;
            }
            if (_totalDischargeCountCommand != null)
            {
                _totalDischargeCountCommand = null;
            }
            if (_atSeaDischargeCountCommand != null)
            {
                _atSeaDischargeCountCommand = null;
            }
            if (_atPortDischargeCountCommand != null)
            {
                _atPortDischargeCountCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Keeps the derived total in step with its at-sea part.
        /// </summary>
        private void OnAtSeaDischargeCountChanged()
        {
            RaisePropertyChanged<int>(() => TotalDischargeCount);
        }
        private void OnAtPortDischargeCountChanged()
        {
            RaisePropertyChanged<int>(() => TotalDischargeCount);
        }

        /// <summary>
        /// Passes the entity and navigation context to the base wrapper unchanged.
        /// </summary>
        public WasteCountResponseViewModel(WasteCountResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}

/*
 * Wraps a PayscaleMap entity as a draggable item. It passes PayscaleMapSequence through to the
 * entity (0 when there is none) and keeps selection, an editable sequence number and a duplicate
 * flag in private fields. The sequence-number rule reports both an empty value and a duplicate;
 * when both hold, the duplicate message wins because it is assigned last.
 */
using System;
using EvraTo.Contracts.DtoClasses.PayrollPayscaleTemplateMainTypes;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class PayscaleMapViewModel : BaseEntityWrapper<PayscaleMap>, IDragData
    {
        public long PayscaleMapSequence
        {
            get
            {
                return this.Entity != null ? this.Entity.PayscaleMapSequence : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.PayscaleMapSequence, value))
                    {
                        this.Entity.PayscaleMapSequence = value;

                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PayscaleMapSequence);
                }
            }
        }
        private Action _selectedChangedAction;

        private void CreateValidations()
        {
            AddPropertyValidation(() => SequenceNumber, () =>
            {
                string message = string.Empty;
                if (!SequenceNumber.HasValue)
                {
                    message = "Sequence number cannot be empty.";
                }

                // This check runs after the empty test and overwrites its message; an empty string
                // return means valid.
                if (IsDuplicate)
                {
                    message = "Sequence number exists.";

                }

                return message;
            });
        }
        private bool _isSelected;
        private long? _sequenceNumber;
        private bool _isDuplicate;
    }
}

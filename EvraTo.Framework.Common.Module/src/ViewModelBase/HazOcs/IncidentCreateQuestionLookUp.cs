/*
 * Holds one selectable question for incident creation, pairing an identifier and description with
 * a boolean Value and a callback given at construction.
 */
#nullable disable
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HazOcs
{
    public class IncidentCreateQuestionLookUp
    {
        public Action PropertyChanged;

        public IncidentCreateQuestionLookUp(string identifier, string description, Action propChanged)
        {
            this.Identifier = identifier;
            this.Description = description;
            this.PropertyChanged = propChanged;
        }

        public string Description
        {
            get; set;
        }

        public string Identifier
        {
            get; set;
        }

        private bool _value;
        public bool Value
        {
            get { return _value; }
            // Only assigning true runs the callback, and it runs on each such assignment, even if
            // Value was already true; false is stored silently. The callback is invoked without a
            // null check, so it must be non-null before Value is set true.
            set
            {
                _value = value;
                if (value)
                    this.PropertyChanged();
            }
        }
    }

}

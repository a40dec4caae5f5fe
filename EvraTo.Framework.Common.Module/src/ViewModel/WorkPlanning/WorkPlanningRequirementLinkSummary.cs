/*
 * Represents one required link in a work-planning summary, with a name, an identifier, mapped and
 * approved flags, and a command whose action the owner supplies through CommandAction. The command
 * can run only while IsMapped is false. The IsMapped setter asks the command to re-query that rule
 * whenever the flag actually changes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public class WorkPlanningRequirementLinkSummary : BaseViewModel
    {
        #region Private Properties
        private string _identifier;
        private string _requiredLinkName;
        private bool _isMapped;
        private bool _isApproved;

        /// <summary>
        /// Created on the first read of Command and null until then.
        /// </summary>
        private RelayCommand _command;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Identifier
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        /// <summary>
        /// Gets or sets the RequiredLinkName
        /// </summary>
        public string RequiredLinkName
        {
            get { return _requiredLinkName; }
            set { Set(() => RequiredLinkName, ref _requiredLinkName, value); }
        }

        /// <summary>
        /// Gets or sets the IsMapped
        /// </summary>
        public bool IsMapped
        {
            get { return _isMapped; }
            set 
            { 
                // Only a real change of the flag refreshes the command's enabled state.
                if(Set(() => IsMapped, ref _isMapped, value))
                {
                    // Before Command has been read, no command instance exists to notify, so the
                    // refresh is skipped.
                    if(_command != null)
                    {
                        _command.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsApproved
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set { Set(() => IsApproved, ref _isApproved, value); }
        }

        /// <summary>
        /// Gets the Command
        /// </summary>
        public RelayCommand Command
        {
            // Builds the command on first access and returns the same instance afterwards.
            get { return _command ?? (_command = new RelayCommand(ExecuteCommand, CanExecuteCommand)); }
        }


        /// <summary>
        /// Set by the owner. While it is null, executing the command does nothing.
        /// </summary>
        public Action<WorkPlanningRequirementLinkSummary> CommandAction;
        #endregion

        #region Command Handler
        private bool CanExecuteCommand()
        {
            // For example, IsMapped false enables the command, and IsMapped true disables it.
            return !IsMapped;
        }

        private void ExecuteCommand()
        {
            if(CommandAction != null)
            {
                // Passes this summary, so one handler shared by many summaries can tell which link
                // was chosen.
                CommandAction(this);
            }
        }
        #endregion
    }
}

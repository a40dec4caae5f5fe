/*
 * Shows severity questions from a lookup list as selectable items, with one extra catch-all entry,
 * and sends the user on once an item is chosen. Each item receives RaiseCommandChanges, which
 * makes NextCommand re-query CanNext. Next takes the first item whose Value is true and looks up
 * its Identifier in ConstantValues.NewhazOccQuestMappings; on a hit it passes the mapped
 * ReportTypes to the question callback, otherwise it calls the report-selection callback. Back and
 * select-type commands wrap the constructor's actions, and Cleanup drops those actions and the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.CreateReport
{
    [Obsolete]
    public class CreateReportQuestionsViewModel : BaseViewModel
    {
        private Action _backAction;
        private Action _selectReportAction;
        private Action<ReportTypes> _selectQuestionAction;
        private List<IncidentCreateQuestionLookUp> _questions;
        private RelayCommand _backCommand;
        private RelayCommand<ReportTypes> _selectTypeCommand;
        private RelayCommand _nextCommand;

        public List<IncidentCreateQuestionLookUp> Questions
        {
            get { return _questions; }
            set { Set(() => Questions, ref _questions, value); }
        }

        public RelayCommand BackCommand
        {
            get
            {
                // The command is built on first read from whatever _backAction holds at that
                // moment.
                return _backCommand
                    ?? (_backCommand = new RelayCommand(_backAction));
            }
        }

        public RelayCommand<ReportTypes> SelectTypeCommand
        {
            get
            {
                return _selectTypeCommand
                    ?? (_selectTypeCommand = new RelayCommand<ReportTypes>(_selectQuestionAction));
            }
        }

        public RelayCommand NextCommand
        {
            get
            {
                return _nextCommand ??
                    (_nextCommand = new RelayCommand(Next, CanNext));
            }
        }

        public CreateReportQuestionsViewModel(INavigationContext context, Action selectReportAction, Action<ReportTypes> selectQuestionAction, Action closeAction, List<Lookup> questions) : base(context)
        {
            _backAction = closeAction;
            _selectReportAction = selectReportAction;
            _selectQuestionAction = selectQuestionAction;

            // Each lookup becomes an item keyed by Identifier and showing LongDescription.
            _questions = questions.Select(x => new IncidentCreateQuestionLookUp(x.Identifier, x.LongDescription, RaiseCommandChanges)).ToList();
            // Added after the service questions, so it is always the last entry and the list is
            // never empty.
            _questions.Add(new IncidentCreateQuestionLookUp("", "ALL View all reports", RaiseCommandChanges));
            Refresh();
        }

        private void RaiseCommandChanges()
        {
            // Reading NextCommand creates the command if needed, so the notification always has a
            // target.
            if (NextCommand != null)
            {
                NextCommand.RaiseCanExecuteChanged();
            }
        }

        public CreateReportQuestionsViewModel()
        {

        }

        public async void Refresh()
        {
        }

        public bool CanNext()
        {
            // True as soon as one item is selected, for example any one of three questions.
            return _questions.Where(x => x.Value).Any();
        }

        private void Next()
        {
            // When several items are selected, only the first in list order counts, so a service
            // question wins over the trailing catch-all entry.
            var question = _questions.Where(x => x.Value).FirstOrDefault();
            // An identifier missing from the mapping, or no selection at all, falls through to the
            // general report selection.
            if (question != null && ConstantValues.NewhazOccQuestMappings.ContainsKey(question.Identifier))
            {
                _selectQuestionAction.Invoke(ConstantValues.NewhazOccQuestMappings[question.Identifier]);
            }
            else
            {
                _selectReportAction.Invoke();
            }
        }

        public override void Cleanup()
        {
            _backAction = null;
            _selectReportAction = null;
            _selectQuestionAction = null;
            Questions = null;
            base.Cleanup();
        }
    }
}

/*
 * Forwards three tab-selection commands, for lines, attachments and memos, to callbacks supplied
 * by the owner. Each command is created on the first read of its property and simply invokes its
 * callback; a null callback makes the command do nothing. Cleanup drops the callbacks and commands
 * so this object no longer holds references to its owner's actions.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class SalesOrderStartItemTabSelection : BaseViewModel
    {
        private Action _selectLinesAction;
        private Action _selectAttachmentsAction;
        private RelayCommand _selectLinesCommand;
        private RelayCommand _selectAttachmentsCommand;

        private Action _selectMemosAction;
        private RelayCommand _selectMemosCommand;

        public RelayCommand SelectLinesCommand
        {
            get
            {
                return _selectLinesCommand
                    ??
                    (_selectLinesCommand = new RelayCommand(SelectOrderLines));
            }
        }

        public RelayCommand SelectAttachmentsCommand
        {
            get
            {
                return _selectAttachmentsCommand
                    ??
                    (_selectAttachmentsCommand = new RelayCommand(SelectAttachments));
            }
        }

        public RelayCommand SelectMemosCommand
        {
            get
            {
                return _selectMemosCommand
                    ??
                    (_selectMemosCommand = new RelayCommand(SelectMemos));
            }
        }

        /// <summary>
        /// The third parameter feeds the memos command, not attachments; since all three are plain
        /// Actions, argument order is the only thing that maps them.
        /// </summary>
        public SalesOrderStartItemTabSelection(Action selectLinesAction, Action selectAttachmentsAction, Action selectMemoAction)
        {
            _selectLinesAction = selectLinesAction;
            _selectAttachmentsAction = selectAttachmentsAction;
            _selectMemosAction = selectMemoAction;
        }

        /// <summary>
        /// Can be called directly as well as through SelectLinesCommand; both run the same
        /// callback.
        /// </summary>
        public void SelectOrderLines()
        {
            if (_selectLinesAction != null)
            {
                _selectLinesAction.Invoke();
            }
        }

        public void SelectAttachments()
        {
            if (_selectAttachmentsAction != null)
            {
                _selectAttachmentsAction.Invoke();
            }
        }

        public void SelectMemos()
        {
            if (_selectMemosAction != null)
            {
                _selectMemosAction.Invoke();
            }
        }

        /// <summary>
        /// After cleanup, reading a command property creates a new command whose callback is null,
        /// so running it does nothing.
        /// </summary>
        public override void Cleanup()
        {
            _selectLinesAction = null;
            _selectAttachmentsAction = null;
            _selectLinesCommand = null;
            _selectAttachmentsCommand = null;

            _selectMemosAction = null;
            _selectMemosCommand = null;

            base.Cleanup();
        }
    }
}

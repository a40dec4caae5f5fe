/*
 * Holds a file path and its file name for display, and exposes a command that hands the path to
 * Process.Start.
 */
using System.Diagnostics;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class FileViewModel : BaseViewModel
    {
        private string _fileName;
        private string _shortFileName;

        private RelayCommand _openFileCommand;

        public string FileName
        {
            get { return _fileName; }
            set
            {
                Set(() => FileName, ref _fileName, value);
            }
        }

        public string ShortFileName
        {
            get { return _shortFileName; }
            set
            {
                Set(() => ShortFileName, ref _shortFileName, value);
            }
        }

        public FileViewModel(string fileName)
        {
            FileName = fileName;
            // Keeps the extension and drops only the directory, so "C:\a\b.txt" becomes "b.txt".
            ShortFileName = System.IO.Path.GetFileName(fileName);
        }

        #region COMMANDS

        public RelayCommand OpenFileCommand
        {
            // The command is created on first access and then reused, so every binding sees the
            // same instance.
            get { return _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile)); }
        }

        public bool CanOpenFile()
        {
            return !string.IsNullOrWhiteSpace(FileName);
        }

        private void OpenFile()
        {
            // The check is repeated because Execute can be called directly, without consulting
            // CanExecute first.
            if (CanOpenFile())
            {
                Process.Start(FileName);
            }
        }
        
        #endregion COMMANDS

    }
}

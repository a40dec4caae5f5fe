using System;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Reports the progress of a long operation (for example an upload or a download) and when it completes.
    /// </summary>
    public class ProgressIndicator : ObservableObject
    {
        private double _progress;
        private bool _isCompleted;
        private string _message;

        /// <summary>
        /// Raised once when the progress reaches completion.
        /// </summary>
        public event EventHandler<EventArgs> ProgressComplete;

        /// <summary>
        /// Gets or sets the progress in percent, from 0 to 100; reaching 100 completes the operation.
        /// </summary>
        public double Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                var progress = Math.Max(0, Math.Min(100, value));
                if (Set(() => Progress, ref _progress, progress) && progress >= 100)
                {
                    Complete();
                }
            }
        }

        /// <summary>
        /// Gets or sets the message shown with the progress.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { Set(() => Message, ref _message, value); }
        }

        /// <summary>
        /// Gets whether the operation has completed.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        /// <summary>
        /// Reports progress as a part of a total.
        /// </summary>
        public void Report(long done, long total)
        {
            Progress = total <= 0 ? 100 : done * 100d / total;
        }

        /// <summary>
        /// Completes the operation and raises <see cref="ProgressComplete"/> once.
        /// </summary>
        public void Complete()
        {
            if (_isCompleted)
            {
                return;
            }

            _isCompleted = true;
            _progress = 100;
            RaisePropertyChanged(() => Progress);
            RaisePropertyChanged(() => IsCompleted);
            ProgressComplete?.Invoke(this, EventArgs.Empty);
        }
    }
}

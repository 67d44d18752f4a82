/*
 * Prepares an updatable component by fetching a zip package into the temp folder, unpacking it,
 * and handing the unpacked folder to a subclass through ExecuteUpdateFiles. PerformUpdateAsync
 * marks the update in progress, clears the progress count and runs InnerUpdate, which downloads or
 * copies the package, extracts it and then calls the subclass step. Progress is CurrentProgress
 * divided by TotalProgressSteps; the base class adds two steps and leaves the rest to subclasses.
 * Each change to CurrentStep or CurrentProgress raises ProgressUpdate, while only ShouldUpdate
 * raises PropertyChanged. Most failures end as a false result rather than an exception.
 */
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF.MVVM;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using QuadeNor.Properties;

namespace QuadeNor.Model
{
    public abstract class Update : INotifyPropertyChanged
    {
        private double _currentProgress;
        public abstract string Name { get; }

        protected Update(string target, Version currentVersion, Version latestVersion, string updateFile)
        {
            Target = target;
            CurrentVersion = currentVersion;
            LatestVersion = latestVersion;
            UpdateFile = updateFile;
            Type = "";
            Updated = false;
            UpdateStatus = UpdateStatus.Ready;
        }

        private string _currentStep = "Ready to update.";
        private bool _shouldUpdate = true;
        /// <summary>
        /// The base flow adds only two of these steps, so with the default of 4 Progress reads 0.25
        /// after the download, 0.5 after extraction, and the remaining steps are left for
        /// subclasses.
        /// </summary>
        protected double TotalProgressSteps { get; set; } = 4;

        public event EventHandler? ProgressUpdate;
        public event PropertyChangedEventHandler? PropertyChanged;

        public virtual Version CurrentVersion { get; }
        public virtual Version LatestVersion { get; }
        public virtual string OldVersionString => CurrentVersion.ToString();
        public double Progress => CurrentProgress / TotalProgressSteps;
        public virtual string Target { get; }
        public virtual string UpdateFile { get; }
        public virtual string VersionString => LatestVersion.ToString();
        public Changelog? Changelog { get; set; }
        /// <summary>
        /// Write-only; each assignment replaces Changelog with a new Changelog built from the given
        /// text.
        /// </summary>
        public string UpdateLog
        {
            set
            {
                Changelog = new Changelog(value);
            }
        }
        public UpdateStatus UpdateStatus { get; protected set; }

        public virtual bool NeedsRestart { get; protected set; }

        public string CurrentStep
        {
            get => _currentStep;
            // Listeners are told through ProgressUpdate, not PropertyChanged, so they must read
            // CurrentStep and Progress from the sender.
            set
            {
                _currentStep = value;
                OnProgressUpdate();
            }
        }

        public bool ShouldUpdate
        {
            get => _shouldUpdate;
            set
            {
                _shouldUpdate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ShouldUpdate)));
            }
        }

        public string? Type { get; protected set; }
        public string? ErrorMessage { get; protected set; }
        public bool Updated { get; private set; }

        protected static ITrace Trace => TracerST.Instance;
        protected double CurrentProgress
        {
            get => _currentProgress;
            set
            {
                _currentProgress = value;
                OnProgressUpdate();
            }
        }

        public bool PerformUpdate(string relativeToUri, bool needsDownload)
        {
            // Blocks the caller until the asynchronous update finishes and returns its result.
            return PerformUpdateAsync(relativeToUri, needsDownload).Result;
        }

        protected static async Task<bool> DownloadFile(string updateFile, string? downloadPath)
        {
            // A null path throws before any directory or network work; InnerUpdate catches it and
            // returns false.
            if (downloadPath is null)
            {
                throw new ArgumentNullException(nameof(downloadPath));
            }

            try
            {
                // ensure path is created.
                Directory.CreateDirectory(Path.GetDirectoryName(downloadPath)!);
                using var client = new WebClient
                {
                    Proxy = WebRequest.GetSystemWebProxy(),
                };

                // The download runs on a pool thread; a WebException is logged and gives false,
                // while any other exception is logged and rethrown to InnerUpdate.
                await Task.Run(() => client.DownloadFile(updateFile, downloadPath));
            }
            catch (WebException wex)
            {
                Trace.SendMessage(ExceptionMessage.Handled(wex), TraceLevel.Error);
                return false;
            }
            catch (Exception ex)
            {
                Trace.SendMessage(ExceptionMessage.Handled(ex), TraceLevel.Error);
                throw;
            }

            return true;
        }

        protected static bool CopyFile(string updateFile, string? downloadPath)
        {
            try
            {
                // File.Copy as called here does not overwrite, so an earlier copy is removed
                // first; any failure, including a null path, is logged and gives false.
                if (File.Exists(downloadPath))
                {
                    File.Delete(downloadPath);
                }

                File.Copy(updateFile, downloadPath!);
            }
            catch (Exception ex)
            {
                Trace.SendMessage(ExceptionMessage.Handled(ex), TraceLevel.Error);
                return false;
            }

            return true;
        }

        protected static async Task<bool> ExtractDownloadedFile(string downloadPath, string extractPath)
        {
            try
            {
                // A folder left from an earlier extraction is removed recursively, because
                // extracting over existing files throws; if the delete fails it is only logged and
                // the extraction below may then fail.
                if (Directory.Exists(extractPath))
                {
                    await Task.Run(() => Directory.Delete(extractPath, true));
                }
            }
            catch (IOException)
            {
                Trace.Error("Could not delete previous extracted files: " + extractPath);
            }

            try
            {
                // An IOException gives false without logging, while other exceptions reach the
                // catch in InnerUpdate.
                await Task.Run(() => ZipFile.ExtractToDirectory(downloadPath, extractPath));
            }
            catch (IOException)
            {
                return false;
            }

            return true;
        }

        protected void OnProgressUpdate()
        {
            ProgressUpdate?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The default check always passes; subclasses can override it to add checks that use the
        /// interaction service.
        /// </summary>
        public virtual async Task<bool> PreUpdateCheck(IInteractionService interaction)
        {
            return true;
        }

        public virtual async Task PostUpdateAction(IInteractionService interaction)
        {
        }

        public async Task<bool> PerformUpdateAsync(string relativeToUri, bool download)
        {
            // Progress is reset through the field so the reset raises a single ProgressUpdate
            // below.
            UpdateStatus = UpdateStatus.InProgress;
            // A retry starts its steps from none again.
            _currentProgress = 0;
            OnProgressUpdate();
            var result = await InnerUpdate(relativeToUri, download);
            // The event is raised again after the final status is set, so listeners see Success or
            // Failure.
            UpdateStatus = result ? UpdateStatus.Success : UpdateStatus.Failure;
            OnProgressUpdate();
            return result;
        }

        private async Task<bool> InnerUpdate(string relativeToUri, bool download)
        {
            try
            {
                // A component the user opted out of returns false, so its status becomes Failure
                // and Updated stays false.
                if (!ShouldUpdate)
                {
                    return false;
                }

                UpdateStatus = UpdateStatus.InProgress;
                CurrentStep = Resources.DownloadingFiles;
                // For an UpdateFile of pkg.zip the package lands at the temp folder's pkg.zip and
                // is fetched from pkg.zip joined onto relativeToUri.
                var downloadTo = Path.Combine(Path.GetTempPath(), UpdateFile);
                var sourceUpdate = Path.Combine(relativeToUri, UpdateFile);

                if (download)
                {
                    Trace.Info("Updating: Download Files from: " + sourceUpdate + " to: " + downloadTo);
                    if (!await DownloadFile(sourceUpdate, downloadTo))
                    {
                        return false;
                    }
                }
                else
                {
                    Trace.Info("Updating: Copy files from: " + sourceUpdate + " to: " + downloadTo);
                    if (!CopyFile(sourceUpdate, downloadTo))
                    {
                        return false;
                    }
                }

                CurrentProgress += 1;

                CurrentStep = Resources.ExtractingFiles;
                // Continuing the example, the package is unpacked into a folder named pkg beside
                // it in the temp folder.
                var extractPath = Path.Combine(Path.GetDirectoryName(downloadTo)!, Path.GetFileNameWithoutExtension(UpdateFile));
                Trace.Info("Updating: Extract Files from " + downloadTo + " to " + extractPath);
                if (!await ExtractDownloadedFile(downloadTo, extractPath))
                {
                    return false;
                }

                CurrentProgress += 1;
                if (!await ExecuteUpdateFiles(extractPath))
                {
                    return false;
                }

                // Updated is set only here, after every step including the subclass step has
                // succeeded, and is never reset to false.
                Updated = true;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the steps or from the subclass is logged and turned into a
                // false result.
                Trace.SendMessage(ExceptionMessage.Handled(ex), TraceLevel.Error);
                return false;
            }
        }

        protected abstract Task<bool> ExecuteUpdateFiles(string updateLocation);

    }
}

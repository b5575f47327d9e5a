/*
 * Downloads the setup file for a new version to a temporary path, shows its progress, and on
 * success starts that file and exits the application. The constructor hooks the WebClient's
 * completed and progress events and starts the asynchronous download. Progress updates are
 * marshalled onto the form's thread. Closing the form, the Close button and the Cancel button all
 * ask before stopping an active download, and all stop it through cancelDownload, which acts only
 * while the client is busy.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using RalveRo.File32Manager;
using System.ComponentModel;
using System.Threading;
using System.Diagnostics;

namespace RalveRo
{
    public partial class DownloadForm : NiForm
    {
        /// <summary>
        /// Holds the version passed to the constructor. Its dots become underscores in the setup
        /// file name, so "2.1.0" is formatted into AppConfig.SetupFilename as "2_1_0". The
        /// constructor and the completion handler build the same path from it.
        /// </summary>
        string newversion = string.Empty;
        /// <summary>
        /// The client's IsBusy state decides whether closing or cancelling asks the user first.
        /// cancelDownload disposes the client.
        /// </summary>
        WebClient webclient;
        public DownloadForm(string version)
        {
            InitializeComponent();
            newversion = version;
            if (Program.translated)
            {
                Translate();
            }
            download_progress.Value = 0;
            cancel_button.Visible = false;
            webclient = new WebClient();
            // The handlers are attached before DownloadFileAsync is called, so no event from the
            // download can be raised before they are in place.
            webclient.DownloadFileCompleted += onFileCompleted;
            webclient.DownloadProgressChanged += onFileProgress;
            // The download's events Invoke on this form, so its handle is created first. Under Mono
            // a synchronization context posts to the first thread that made a control (the
            // splash's), so the download starts without one and reports on pool threads.
            CreateHandle();
            // The current context is saved here and restored after the download has started, so
            // the rest of the form's thread keeps it.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                // The temporary folder and the formatted file name are concatenated directly. Any
                // exception thrown while starting the download is caught and ignored, and the
                // Cancel button is still shown afterwards.
                string file = @AppConfig.DownloadTmpDestination + string.Format(AppConfig.SetupFilename, newversion.Replace(".", "_"));
                webclient.DownloadFileAsync(new Uri(AppConfig.DownloadUrl), file);
            }
            catch
            {

            }
            SynchronizationContext.SetSynchronizationContext(context);
            cancel_button.Visible = true;
        }
        private void onFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The end of the download is handled on the form's thread, where Application.Exit belongs.
            if (InvokeRequired)
            {
                BeginInvoke(new AsyncCompletedEventHandler(onFileCompleted), sender, e);
                return;
            }
            // Only a download that was neither cancelled nor ended with an error counts as a
            // success; every other case shows the failure message.
            if (!e.Cancelled && e.Error == null)
            {
                this.Invoke((MethodInvoker)delegate ()
                {
                    label_downloadreceived.Text = (Program.stringsCatalog.GetString("Completed"));
                });

                string file = @AppConfig.DownloadTmpDestination + string.Format(AppConfig.SetupFilename, newversion.Replace(".", "_"));

                if (RalveRo.File32Manager.File.Exists(file))
                {
                    if (MessageBox.Show(Program.stringsCatalog.GetString("{0} will now restart in order to be updated.", AppConfig.ProductName), Program.stringsCatalog.GetString("Please wait"), MessageBoxButtons.OK) == DialogResult.OK)
                    {
                        Process.Start(file);
                        Application.Exit();
                    }
                    // This line is reached only when the restart prompt does not return OK.
                    cancel_button.Visible = false;
                    return;
                }
                else
                {
                    MessageBox.Show(Program.stringsCatalog.GetString("Download has failed"), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
                }
            }
            else
            {
                MessageBox.Show(Program.stringsCatalog.GetString("Download has failed"), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// These events may arrive on pool threads, so the label and the bar are updated through
        /// Invoke. ProgressPercentage runs from 0 to 100, which matches the bar's default range.
        /// </summary>
        private void onFileProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            this.Invoke((MethodInvoker)delegate ()
            {
                label_downloadreceived.Text = ConvertEstimByteToDisplayString(e.BytesReceived) + " / " + ConvertEstimByteToDisplayString(e.TotalBytesToReceive);
                download_progress.Value = e.ProgressPercentage;
            });
        }
        /// <summary>
        /// While the download is running, Yes cancels it and lets the close go ahead, and No sets
        /// e.Cancel so the form stays open. When the client is idle, the form closes without a
        /// prompt.
        /// </summary>
        private void DownloadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (webclient.IsBusy)
            {
                if (MessageBox.Show(Program.stringsCatalog.GetString("Do you want to abort downloading?"), "Caution", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    cancelDownload();

                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        /// <summary>
        /// If the user answers No, nothing happens. After cancelDownload the client is no longer
        /// busy, so the FormClosing prompt is not shown a second time.
        /// </summary>
        private void Close_button_Click(object sender, EventArgs e)
        {
            if (webclient.IsBusy)
            {
                if (MessageBox.Show(Program.stringsCatalog.GetString("Do you want to abort downloading?"), "Caution", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    cancelDownload();
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }
        private void cancelDownload()
        {
            if (webclient.IsBusy)
            {
                // The handlers are removed before cancelling so that the cancelled completion
                // never reaches onFileCompleted and shows "Download has failed".
                webclient.DownloadFileCompleted -= onFileCompleted;
                webclient.DownloadProgressChanged -= onFileProgress;
                webclient.CancelAsync();
                // This blocks the calling thread, checking every 200 ms until the client reports
                // that it is idle, and only then disposes it.
                while (webclient.IsBusy)
                {
                    Thread.Sleep(200);
                }
                webclient.Dispose();

                cancel_button.Visible = false;
            }
        }
        /// <summary>
        /// Confirming stops the download but leaves the form open.
        /// </summary>
        private void cancel_button_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Program.stringsCatalog.GetString("Are you sure you want to cancel downloading?"), "Caution", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                cancelDownload();
            }
        }
    }
}

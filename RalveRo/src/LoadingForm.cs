using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace RalveRo
{
    public partial class LoadingForm : Form
    {

        /// <summary>
        /// Holds the single open splash. It is null when no splash is shown.
        /// </summary>
        private static LoadingForm loadingForm;

        public LoadingForm()
        {
            InitializeComponent();
            this.label_loading.Text = Program.stringsCatalog.GetString(this.label_loading.Text);
            // Parenting the label to the picture makes its transparent background show the image
            // rather than the form's transparency-key colour.
            label_loading.Parent = nia_picture;
            nia_picture.Location = new System.Drawing.Point(0, 0);
            label_loading.BackColor = System.Drawing.Color.Transparent;
        }

        public static void ShowLoading()
        {
            if (loadingForm != null) return;

            // The splash runs its own message loop on a separate thread, so it keeps painting
            // while the main thread loads.
            // The caller waits until the splash is shown, so CloseForm finds it and the two
            // threads never build windows at the same time.
            System.Threading.ManualResetEvent shown = new System.Threading.ManualResetEvent(false);
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                loadingForm = new LoadingForm();
                loadingForm.Shown += delegate { shown.Set(); };

                Application.Run(loadingForm);
            });

            thread.Start();
            shown.WaitOne();
        }

        public static void CloseForm()
        {
            if(loadingForm != null)
            loadingForm.Invoke(new MethodInvoker(delegate ()
            {
                loadingForm.Close();
            }));
        }

      
        private void LoadingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field lets ShowLoading start a fresh splash later.
            loadingForm = null;
            Dispose();
        }



    }
}

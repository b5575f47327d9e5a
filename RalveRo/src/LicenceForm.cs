/*
 * Shows the licence state and registers a key for the running program. updateForm asks
 * CheckRalveRo whether the current major version is licensed and a user name is stored, then shows
 * either the trial layout with the machine fingerprint or the licensed-to text. On Validate, the
 * key is split on underscores and checked. If it is accepted, the program's own executable is
 * started elevated with a -register argument, and the form waits for that process to end before
 * refreshing.
 */
using Licence;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RalveRo
{
	public partial class LicenceForm : NiForm
	{
		public LicenceForm()
		{
			InitializeComponent();
			if (Program.translated)
			{
				Translate();
			}
			updateForm();
		}

		private void cancel_licence_button_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void licence_valid_button_Click(object sender, EventArgs e)
		{
			if (!Validators.Empty(licence_textBox.Text))
			{
				// A key such as A_B gives the parts A and B. B is passed first to check, while
				// -register receives them in split order.
				var keyparse = parseLicence(licence_textBox.Text);
				bool check = false;
				try
				{
					Assembly assembly = Assembly.GetExecutingAssembly();
					FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
					string version = assembly.GetName().Version.Major.ToString();
					if (CheckRalveRo.check(Program.version))
					{
						check = true;
						MessageBox.Show(Program.stringsCatalog.GetString("You already have a licensed application."));
						return;
					}
					else
					{
						check = CheckRalveRo.check(keyparse[1], keyparse[0], version,false);
						if (check)
						{
							var script = new Process { StartInfo = { UseShellExecute = true, Verb = "runas", FileName = assembly.Location, Arguments = string.Format("-register \"{0}\" \"{1}\"", keyparse[0], keyparse[1]) } };
							script.Start();

							int processId = script.Id;
							try
							{
								// GetProcessById throws ArgumentException once the process has
								// exited, which ends this 50 ms polling loop and lets updateForm
								// read the new state.
								while (Process.GetProcessById(processId) != null)
								{
									Thread.Sleep(50);
								}
							}
							catch (ArgumentException) { }
							updateForm();
						}
					}
				}catch(Exception)
				{
					MessageBox.Show(Program.stringsCatalog.GetString(Program.stringsCatalog.GetString("Error while registering license.")));
					return;
				}
				if (!check)
				{
					MessageBox.Show(Program.stringsCatalog.GetString(Program.stringsCatalog.GetString("Incorrect licence")));
				}
			}
			else
			{
				MessageBox.Show(Program.stringsCatalog.GetString(Program.stringsCatalog.GetString("Licence key can't be empty.")));
			}
		}

		private string[] parseLicence(string key)
		{
			return key.Split('_');
		}

		private void updateForm()
		{
			var username = CheckRalveRo.getUserName();
			Assembly assembly = Assembly.GetExecutingAssembly();
			string version = assembly.GetName().Version.Major.ToString();
			if (!CheckRalveRo.check(version))
			{
				licence_text.Text = Program.stringsCatalog.GetString("Trial version");
				activationkey_textBox.Text = CheckRalveRo.getFingerPrint();
				licence_valid_button.Visible = true;
				return;
			}
			else if (Validators.Empty(username))
			{
				activationkey_textBox.Text = CheckRalveRo.getFingerPrint();
				licence_valid_button.Visible = true;
				licence_text.Text = Program.stringsCatalog.GetString("Trial version ");
			}
			else
			{
				// Program.paidVersion is set here only; nothing in this form clears it.
				Program.paidVersion = true;
				licence_valid_button.Visible = false;
				licence_panel.Hide();
				licence_text.Text = Program.stringsCatalog.GetString("licensed to ") + username;
			}
		}
	}
}

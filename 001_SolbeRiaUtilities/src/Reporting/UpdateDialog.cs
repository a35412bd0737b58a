/*
 * Downloads a product's version text from a URL built from a base address and reads it as a
 * four-part version. It shows that version next to the running entry assembly's file version.
 * CheckForUpdates stores the result in MostRecentVersion and reports success to the callback given
 * to the constructor. IsNewerVersionAvailable and OnShown both read MostRecentVersion, so until a
 * check succeeds they treat the latest version as unknown. The URLs are static, so the last
 * constructed dialog sets them for every instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography;
using SolbeRia.Utilities;
using SolbeRia.Utilities.UI;

namespace SolbeRia.Utilities.Reporting
{
	public partial class UpdateDialog : LocalizedDialog
	{
		public delegate void CheckForUpdatesCompletedHandler(bool success);

		/// <summary>
		/// Shared by all instances; a call that finds it set returns at once, with no download and
		/// no callback.
		/// </summary>
		static bool _insideCheckForUpdates = false;

		static string HistoryUrl;
		static string VersionUrl;

		public CheckForUpdatesCompletedHandler CheckForUpdatesCompleted { get; private set; }

		public bool AutomaticCheck { get; set; }

		public Version MostRecentVersion { get; private set; }

		public UpdateDialog(string baseUrl, string productID, CheckForUpdatesCompletedHandler checkForUpdatesCompleted)
		{
			InitializeComponent();
			InitializeCaptions();
			CaptionManager.UpdateCaptions(this);

			VersionUrl = baseUrl + "/version/" + productID;
			HistoryUrl = baseUrl + "/history/" + productID;

			this.CheckForUpdatesCompleted = checkForUpdatesCompleted;
			this.AutomaticCheck = false;
			this.MostRecentVersion = null;

			this.Visible = false;
			this.CenterToScreen();
		}

		public void CheckForUpdates(object dummy)
		{
			try
			{
				if (_insideCheckForUpdates)
					return;
				_insideCheckForUpdates = true;

				bool success = false;
				// Any download, read or parse failure leaves success false, so the callback still
				// runs and reports false.
				try
				{
					using (WebClient client = new WebClient())
					using (Stream dataStream = client.OpenRead(VersionUrl))
					using (StreamReader reader = new StreamReader(dataStream))
					{
						string str = reader.ReadToEnd();

						Version version;
						if (TryParseVersion(str, out version))
						{
							this.MostRecentVersion = version;
							success = true;
						}
					}
				}
				catch (Exception)
				{
					// do another try later than
				}

				// Exceptions thrown by the callback are swallowed by the outer catch, and the
				// finally clears the flag in every case.
				if (CheckForUpdatesCompleted != null)
					CheckForUpdatesCompleted(success);
			}
			catch (Exception)
			{
			}
			finally
			{
				_insideCheckForUpdates = false;
			}
		}

		public bool IsNewerVersionAvailable()
		{
			// version file could not be downloaded?
			if (this.MostRecentVersion == null)
				return false;

			string curVersion = AssemblyUtils.GetEntryAssemblyFileVersion();
			Version v = null;
			TryParseVersion(curVersion, out v);
			// If the running version doesn't parse, v stays null, and Version's less-than operator
			// treats null as lower, so this returns true.
			if (v < this.MostRecentVersion)
				return true;

			return false;
		}

		protected override void OnShown(EventArgs e)
		{
			string curVersion = AssemblyUtils.GetEntryAssemblyFileVersion();
			labelCurrentVersionNumber.Text = curVersion;

			if (this.MostRecentVersion == null)
			{
				this.labelMostRecentVersionNumber.Text = Utilities.Resources.Strings.CAP_UNKNOWN_VERSION;
				buttonBrowse.Enabled = false;
			}
			else
			{
                Version currentVersion = null;
				TryParseVersion(curVersion, out currentVersion);

                if (currentVersion == this.MostRecentVersion)
                    labelVersionMessage.Text = Utilities.Resources.Strings.CAP_VERSION_UP_TO_DATE;
                else if (currentVersion < this.MostRecentVersion)
                    labelVersionMessage.Text = Utilities.Resources.Strings.CAP_NEWER_VERSION_AVAILABLE;
                else
                    labelVersionMessage.Text = Utilities.Resources.Strings.CAP_UNKNOWN_VERSION;

				this.labelMostRecentVersionNumber.Text = this.MostRecentVersion.ToString();
				buttonBrowse.Enabled = true;
			}
		}

		private bool TryParseVersion(string versionString, out Version version)
		{
			version = null;

			try
			{
				string[] split = versionString.Split(new char[] { '.' });
				if (split.Length == 4)
				{
					bool success = true;
					int[] fields = new int[4];
					for (int i = 0; i < 4; ++i)
						success &= int.TryParse(split[i], out fields[i]);

					if (success)
						version = new Version(fields[0], fields[1], fields[2], fields[3]);

					return success;
				}
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Shows the history page modally, disposes it, then closes this dialog.
		/// </summary>
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			BrowserDialog myForm = new BrowserDialog(HistoryUrl);
			myForm.ShowDialog(this.Parent);
			myForm.Dispose();
			this.Close();
		}
	}
}

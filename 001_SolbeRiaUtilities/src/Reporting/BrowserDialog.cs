using System.Windows.Forms;

namespace SolbeRia.Utilities.Reporting
{
	/// <summary>
	/// Shows a web page, such as the version history that UpdateDialog opens.
	/// </summary>
	public class BrowserDialog : Form
	{
		private WebBrowser webBrowser;

		public BrowserDialog(string url)
		{
			webBrowser = new WebBrowser();
			webBrowser.Dock = DockStyle.Fill;
			Controls.Add(webBrowser);
			ClientSize = new System.Drawing.Size(800, 600);
			StartPosition = FormStartPosition.CenterParent;
			Text = url;
			Url = url;
			webBrowser.Navigate(url);
		}

		/// <summary>
		/// The address the dialog was opened on.
		/// </summary>
		public string Url { get; private set; }
	}
}

using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SolbeRia.Utilities.Reporting
{
	/// <summary>
	/// Shows the text of a web page, such as the version history that UpdateDialog opens.
	/// </summary>
	public class BrowserDialog : Form
	{
		private TextBox textBoxPage;

		public BrowserDialog(string url)
		{
			Text = url;
			ClientSize = new System.Drawing.Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;
			textBoxPage = new TextBox();
			textBoxPage.Name = "textBoxPage";
			textBoxPage.Multiline = true;
			textBoxPage.ReadOnly = true;
			textBoxPage.ScrollBars = ScrollBars.Both;
			textBoxPage.Dock = DockStyle.Fill;
			Controls.Add(textBoxPage);
			try
			{
				string page = new WebClient().DownloadString(url);
				// Tags are dropped, so that the page reads as text.
				textBoxPage.Text = Regex.Replace(page, "<[^>]*>", "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine).Trim();
			}
			catch (Exception e)
			{
				textBoxPage.Text = e.Message;
			}
		}
	}
}

using System;

using System.IO;

using System.Windows.Forms;

namespace SolbeRia.PdfDt
{
	/// <summary>
	/// If an oracle is implemented the user will be asked questions
	/// of various sorts. An oracle can encapsulate questioning the user
	/// or making decisions automatically.
	/// </summary>
	public class Oracle
	{
		public enum QREsult { No, Yes, Cancel };
		public virtual QREsult Ask()
		{
			return QREsult.Yes;
		}
	}

	/// <summary>
	/// Used for asking the oracle if an overwrite is allowed.
	/// </summary>
	public class OracleFileDelete : Oracle
	{
		private bool _bSendEmail;
		private string _outputFile;
		public OracleFileDelete(bool sendEmail, string outputFile)
		{
			_bSendEmail = sendEmail;
			_outputFile = outputFile;
		}

		public override Oracle.QREsult Ask()
		{
			System.Windows.Forms.DialogResult dlgResult = System.Windows.Forms.DialogResult.No;
			if (!_bSendEmail)
			{
				GxText guiText = GxText.msgDBExistQuestion;
				MessageBoxButtons msgbtn = MessageBoxButtons.YesNo;
				dlgResult = MessageBox.Show(
					String.Format(guiText.ToText(), Path.GetFileName(_outputFile)),
					GxText.guiProductTitle.ToText(), msgbtn, MessageBoxIcon.Question);
			}

			Oracle.QREsult oraResult = Oracle.QREsult.No;
			switch (dlgResult)
			{
				case DialogResult.No:
					oraResult = Oracle.QREsult.No;
					break;
				case DialogResult.Yes:
					oraResult = Oracle.QREsult.Yes;
					break;
			}
			return oraResult;
		}
	}

}

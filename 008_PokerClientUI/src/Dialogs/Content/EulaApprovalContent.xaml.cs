/*
 * Shows an RTF license text loaded from a file path. Accepting closes with Yes, cancelling closes
 * with No, and a file that can't be read closes with Cancel. When the dialog closes, the file is
 * deleted and any failure to delete is ignored.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using TORRILOR.Localization;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Dialogs;
using CommonUI.Dialogs.Content;
using System.Windows;

namespace PokerClient.UI.Dialogs.Content
{
	/// <summary>
	/// Interaction logic for EulaApprovalContent.xaml
	/// </summary>
	public partial class EulaApprovalContent : DialogContentBase
	{
		string m_Uri;

		public EulaApprovalContent(string uri)
		{
			InitializeComponent();
			m_Uri = uri;
			DialogClosed += new EventHandler(EulaApprovalContent_DialogClosed);
		}

		void EulaApprovalContent_DialogClosed(object sender, EventArgs e)
		{
			try
			{
				// The file is removed whatever the result, so the caller must pass a path it no
				// longer needs.
				File.Delete(m_Uri);
			}
			catch
			{

			}
		}

		private void AcceptButton_Click(object sender, RoutedEventArgs e)
		{
			Close(PDialogResult.Yes);
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			Close(PDialogResult.No);
		}

		private void EulaApprovalContent_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				FileStream fs = File.OpenRead(m_Uri);
				MemoryStream ms = new MemoryStream();
				ms.SetLength(fs.Length);
				// The buffer is filled in place and the stream position stays at zero, so Load
				// reads the RTF from the start.
				fs.Read(ms.GetBuffer(), 0, (int)fs.Length);
				TextRange range = new TextRange(rtbContent.Document.ContentStart, rtbContent.Document.ContentEnd);
				// Loading into a range spanning the whole document replaces any existing content.
				range.Load(ms, DataFormats.Rtf);
				ms.Close();
				fs.Close();
			}catch(Exception ex)
			{
				Log.Error(ex, string.Format("Unabled to access the EULA URI: {0}", m_Uri), "EULA");
				Close(PDialogResult.Cancel);
			}
		}
	}
}

/*
 * The form the host shows for the plug-in: it holds the worker form inside itself.
 */
namespace Obsalin
{
	using System.Windows.Forms;

	public class FrmTemplate : Form
	{
		public FrmTemplate(Account account, dynamic frmMenu, FrmAutoscout24De frmPlugin)
		{
			Text = frmPlugin.Text;
			Size = new System.Drawing.Size(800, 600);
			frmPlugin.TopLevel = false;
			frmPlugin.FormBorderStyle = FormBorderStyle.None;
			frmPlugin.Dock = DockStyle.Fill;
			Controls.Add(frmPlugin);
			frmPlugin.Show();
		}
	}
}

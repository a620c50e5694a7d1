/*
 * Example host: a small window standing for the host program's menu form. It loads the plug-in
 * through IPlugin2, passes itself as frmMenu and shows the plug-in's form inside itself.
 */
namespace Host
{
	using System;
	using System.Windows.Forms;
	using Obsalin;

	public class FrmMenu : Form
	{
		public FrmMenu()
		{
			IPlugin2 plugin = new AppPlugin(new Account { Code = "AS24", Id = 1 }, this);
			Text = plugin.Name();
			Size = new System.Drawing.Size(900, 650);
			Form pluginForm = plugin.PluginForm();
			pluginForm.TopLevel = false;
			pluginForm.FormBorderStyle = FormBorderStyle.None;
			pluginForm.Dock = DockStyle.Fill;
			Controls.Add(pluginForm);
			pluginForm.Show();
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
			buttons.Controls.Add(MenuButton("Start", () => plugin.Start()));
			buttons.Controls.Add(MenuButton("Stop", plugin.Stop));
			buttons.Controls.Add(MenuButton("Reset count", plugin.ResetCount));
			Controls.Add(buttons);
		}

		private static Button MenuButton(string text, Action click)
		{
			Button button = new Button { Text = text, AutoSize = true };
			button.Click += (s, e) => click();
			return button;
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new FrmMenu());
		}
	}
}

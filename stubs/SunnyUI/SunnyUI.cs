// Stand-in for the SunnyUI control library (not served here): plain Windows Forms controls under its names, called members only.
namespace Sunny.UI
{
	using System.Windows.Forms;

	// A dialog with OK and Cancel buttons that close it with DialogResult OK or Cancel; the derived form wires btnOK's Click.
	public class UIEditForm : Form
	{
		protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
		protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

		public UIEditForm()
		{
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
			buttons.Controls.Add(btnOK);
			buttons.Controls.Add(btnCancel);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}
	}

	public class UITabControl : TabControl { }
	public class UITextBox : TextBox { }
	public class UILabel : Label { }
	public class UISymbolButton : Button { }
	public class UICheckBox : CheckBox { }
	public class UIComboBox : ComboBox { }

	// One shared instance of a settings class, made with its defaults.
	public class BaseConfig<T> where T : BaseConfig<T>, new()
	{
		public static T Current { get; } = new T();
	}
}

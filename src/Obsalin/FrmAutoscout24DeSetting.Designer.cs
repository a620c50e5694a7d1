namespace Obsalin
{
    using System.Windows.Forms;
    using Sunny.UI;

    partial class FrmAutoscout24DeSetting
    {
        private T Place<T>(T control, Control parent, int x, int y, int width, string text = null) where T : Control
        {
            control.SetBounds(x, y, width, 23);
            if (text != null) control.Text = text;
            parent.Controls.Add(control);
            return control;
        }

        private void InitializeComponent()
        {
            Tab1 = new UITabControl();
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            Tab1.SetBounds(0, 0, 480, 440);
            Tab1.Controls.Add(TabOptions);
            Tab1.Controls.Add(TabFilters);
            TabPage o = TabOptions;
            LblLogin = Place(new UILabel(), o, 10, 10, 200, "Login");
            LblUsername = Place(new UILabel(), o, 10, 40, 110, "Username");
            Username = Place(new UITextBox(), o, 130, 40, 200);
            LblPassword = Place(new UILabel(), o, 10, 70, 110, "Password");
            Password = Place(new UITextBox(), o, 130, 70, 200);
            Password.PasswordChar = '*';
            LblInterval = Place(new UILabel(), o, 10, 105, 200);
            LblIntervalList = Place(new UILabel(), o, 10, 135, 110);
            IntervalListMin = Place(new UITextBox(), o, 130, 135, 50);
            LblDash1 = Place(new UILabel(), o, 185, 135, 15, "-");
            IntervalListMax = Place(new UITextBox(), o, 205, 135, 50);
            LblSecond1 = Place(new UILabel(), o, 260, 135, 70);
            LblIntervalNextPage = Place(new UILabel(), o, 10, 165, 110);
            IntervalNextPageMin = Place(new UITextBox(), o, 130, 165, 50);
            LblDash2 = Place(new UILabel(), o, 185, 165, 15, "-");
            IntervalNextPageMax = Place(new UITextBox(), o, 205, 165, 50);
            LblSecond2 = Place(new UILabel(), o, 260, 165, 70);
            LblIntervalDetail = Place(new UILabel(), o, 10, 195, 110);
            IntervalDetailMin = Place(new UITextBox(), o, 130, 195, 50);
            LblDash3 = Place(new UILabel(), o, 185, 195, 15, "-");
            IntervalDetailMax = Place(new UITextBox(), o, 205, 195, 50);
            LblSecond3 = Place(new UILabel(), o, 260, 195, 70);
            BtnReset = Place(new UISymbolButton(), o, 340, 135, 120);
            LblOptions = Place(new UILabel(), o, 10, 235, 200);
            IsSaveOnlyHasPhone = Place(new UICheckBox(), o, 10, 265, 320);
            LblPhoneFormat = Place(new UILabel(), o, 10, 295, 110, "Phone format");
            PhoneFormat = Place(new UIComboBox(), o, 130, 295, 200);
            PhoneFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            PhoneFormat.Items.AddRange(new object[] { "International [+49]", "International [0049]", "National [0]" });
            LblFilterPhoneInitial = Place(new UILabel(), o, 10, 325, 110, "Phone initial");
            FilterPhoneInitial = Place(new UITextBox(), o, 130, 325, 200);
            FilterPhoneInitialInfo = Place(new UILabel(), o, 130, 355, 330);
            FilterPhoneInitialInfo.Height = 40;
            LblFilterUrls = Place(new UILabel(), TabFilters, 10, 10, 450);
            FilterUrls = Place(new UITextBox(), TabFilters, 10, 40, 450);
            FilterUrls.Multiline = true;
            FilterUrls.Height = 340;
            BtnReset.Click += BtnReset_Click;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            btnOK.Click += btnOK_Click;
            Load += FrmAutoscout24DeSetting_Load;
            FormClosed += FrmAutoscout24DeSetting_FormClosed;
            ClientSize = new System.Drawing.Size(480, 470);
            Controls.Add(Tab1);
        }
    }
}

/*
 * Edits the scraper settings held in Session.Cfg through a two-tab dialog. Load snapshots the
 * three phone-related fields, fills the controls with SetCfg, and only then sets SdhInit so the
 * phone-prefix preview is built once. While the form is open, the phone-format, phone-prefix and
 * phone-only controls write straight into Session.Cfg. The interval boxes and blocked URLs are
 * stored only by btnOK_Click. If the form closes without an OK result, the three phone-related
 * fields are put back from the snapshot.
 */
namespace Obsalin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Sunny.UI;

    public partial class FrmAutoscout24DeSetting : UIEditForm
    {
        /// <summary>
        /// Shared settings object; the change handlers and btnOK_Click write into its Cfg directly,
        /// not into a copy.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Stays false through InitializeComponent and the SetCfg call in Load, so the change
        /// handlers don't rebuild the preview while the controls are still being filled.
        /// </summary>
        private bool SdhInit;
        /// <summary>
        /// Holds only the three fields the change handlers write live; the interval and URL fields
        /// need no snapshot because only OK writes them.
        /// </summary>
        private AppSettings CfgAtLoad;
        #region Component
        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel LblDash1;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel LblDash2;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel LblDash3;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;
        #endregion
        /// <summary>
        /// Login controls are disabled at construction. The form is added to App.TranslateForms and
        /// then translated once.
        /// </summary>
        public FrmAutoscout24DeSetting(AppSession session)
        {
            SdhInit = false;
            InitializeComponent();
            LblLogin.Enabled = false;
            LblPassword.Enabled = false;
            LblUsername.Enabled = false;
            Password.Enabled = false;
            Username.Enabled = false;
            Session = session;
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        /// <summary>
        /// Writes the combo text into Session.Cfg at once, even before SdhInit is set; the preview
        /// rebuild waits for SdhInit.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// The snapshot is taken before SetCfg because SetCfg raises the change handlers, which
        /// write into Session.Cfg. SetFilterPhoneInitial is called here by hand because SdhInit
        /// blocked it while SetCfg ran.
        /// </summary>
        private void FrmAutoscout24DeSetting_Load(object sender, EventArgs e)
        {
            CfgAtLoad = new AppSettings { PhoneFormat = Session.Cfg.PhoneFormat, FilterPhoneInitial = Session.Cfg.FilterPhoneInitial, IsSaveOnlyHasPhone = Session.Cfg.IsSaveOnlyHasPhone };
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        // Puts back what the change handlers wrote into Session.Cfg when OK didn't close the form.
        private void FrmAutoscout24DeSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK) return;
            Session.Cfg.PhoneFormat = CfgAtLoad.PhoneFormat;
            Session.Cfg.FilterPhoneInitial = CfgAtLoad.FilterPhoneInitial;
            Session.Cfg.IsSaveOnlyHasPhone = CfgAtLoad.IsSaveOnlyHasPhone;
        }

        /// <summary>
        /// Loads a fresh AppSettings into the controls only. Through the change handlers, this also
        /// writes the phone format, phone prefix and phone-only flag into Session.Cfg. The interval
        /// and URL values stay in the boxes until OK.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        /// <summary>
        /// step records how far the method got, for the debug log: 0 while copying the phone
        /// fields, 2 while fixing the texts, 3 while writing to Session.Cfg. An exception is logged
        /// and not rethrown, and Session.LastUpdate is then not stamped.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int step = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                step = 2;
                // Any box that doesn't parse as an int gets a default written back into it: 2 for
                // a minimum, 3 for a maximum. This lets the Convert.ToInt32 calls below succeed.
                // For example, "abc" in IntervalListMin becomes "2", so Cfg.IntervalListMin = 2.
                // Minimum and maximum are not compared with each other.
                if (!int.TryParse(IntervalListMin.Text, out _))
                {
                    IntervalListMin.Text = "2";
                }
                if (!int.TryParse(IntervalListMax.Text, out _))
                {
                    IntervalListMax.Text = "3";
                }
                if (!int.TryParse(IntervalNextPageMin.Text, out _))
                {
                    IntervalNextPageMin.Text = "2";
                }
                if (!int.TryParse(IntervalNextPageMax.Text, out _))
                {
                    IntervalNextPageMax.Text = "3";
                }
                if (!int.TryParse(IntervalDetailMin.Text, out _))
                {
                    IntervalDetailMin.Text = "2";
                }
                if (!int.TryParse(IntervalDetailMax.Text, out _))
                {
                    IntervalDetailMax.Text = "3";
                }
                // Drops one trailing "|" only: "a|b|" becomes "a|b", but "a||" becomes "a|".
                if (StringHelper.Right(FilterUrls.Text, 1) == "|")
                {
                    FilterUrls.Text = StringHelper.Left(FilterUrls.Text, FilterUrls.Text.Length - 1);
                }

                step = 3;
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Stamped in UTC and only after every field above was written without an
                // exception.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug(string.Format("Optimize.Autoscout24De.FrmSetting|btnOK_Click|Error: {0} - {1}", step, ex.Message));
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        #region Set method
        /// <summary>
        /// Fills the controls from cfg without touching Session.Cfg itself; any writes to
        /// Session.Cfg come from the change handlers these assignments raise.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // Selects the item whose text exactly matches the saved format; the index comes from
            // FindStringExact's result for no match when the saved format is not in the list.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }
        public void TranslateForm()
        {
            // Reads the current CT translation object; only the controls listed below get
            // translated text.
            CT CurrentTranslate = Sunny.UI.BaseConfig<CT>.Current;
            Text = CurrentTranslate.Options;
            TabOptions.Text = CurrentTranslate.Options;
            TabFilters.Text = CurrentTranslate.Filters;
            LblOptions.Text = CurrentTranslate.Options;
            IsSaveOnlyHasPhone.Text = CurrentTranslate.IsSaveOnlyHasPhone;
            LblInterval.Text = CurrentTranslate.Interval;
            LblIntervalList.Text = CurrentTranslate.GetList;
            LblIntervalNextPage.Text = CurrentTranslate.NextPage;
            LblIntervalDetail.Text = CurrentTranslate.GetDetail;
            LblSecond1.Text = CurrentTranslate.Seconds;
            LblSecond2.Text = CurrentTranslate.Seconds;
            LblSecond3.Text = CurrentTranslate.Seconds;
            LblFilterUrls.Text = CurrentTranslate.FilterBlockedUrls;
            BtnReset.Text = CurrentTranslate.ResetDefault;
        }
        #endregion

        #region OtherMethod
        /// <summary>
        /// Strips "|" from the prefix box, stores the result in Session.Cfg, and builds a preview.
        /// The preview puts the text StringHelper.GetBetween takes from between "[" and "]" of the
        /// phone format in front of the prefix. For example, with "+49" between the brackets and
        /// "170" in the box, the preview is "+49170".
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            
            string FilterValues = "";
            try
            {            
                // Assigning Text here can raise the text-change handler again; on that pass there
                // is no "|" left to strip.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("|", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                // With either box empty, FilterValues stays "" and the preview shows only the
                // hint.
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    string FilterMask = StringHelper.GetBetween(PhoneFormat.Text, "[", "]");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        string[] ArrValue = FilterPhoneInitial.Text.Split("|".ToArray(), StringSplitOptions.None);
                        List<string> ListValues = new List<string>();
                        foreach (string val in ArrValue)
                        {
                            ListValues.Add(FilterMask + val);
                        }
                        FilterValues = string.Join("", ListValues);
                    }
                }
                
            }
            catch(Exception ex)
            {
                App.Debug("Obsalin.Instagram.FrmSetting|SetFilterPhoneInitial|Error: " + ex.Message);
            }
            
            // Runs even after a caught exception, so the translated PhoneInitial hint is always
            // shown under whatever preview was built.
            FilterPhoneInitialInfo.Text = FilterValues + Environment.NewLine + Sunny.UI.BaseConfig<CT>.Current.PhoneInitial;
        }
        #endregion

        /// <summary>
        /// Frees the designer's component container only when called from Dispose, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

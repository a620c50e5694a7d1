/*
 * The worker form of one account. It holds the run's session, collects the sellers of the site's
 * listings as leads and shows the keyword, the counts, the leads and the log. The run awaits its
 * requests on the UI thread, so it updates the controls directly; closing the form ends it.
 */
namespace Obsalin
{
	using Newtonsoft.Json;
	using Obsalin.Models.DB;
	using System;
	using System.Linq;
	using System.Net.Http;
	using System.Text.RegularExpressions;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	/// <summary>
	/// There is one instance per account. Start, ResetCount and the controls all read and write the
	/// same Session, so the leads, counts and logs stay with it from one Start to the next.
	/// </summary>
	public class FrmAutoscout24De : Form
	{
		public readonly AppSession Session;
		private readonly TextBox Keyword = new TextBox { Dock = DockStyle.Top };
		private readonly Button BtnSetting = new Button { Dock = DockStyle.Top, Text = Sunny.UI.BaseConfig<CT>.Current.Options };
		private readonly Label LblStatus = new Label { Dock = DockStyle.Top };
		private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
		private readonly ListBox LogList = new ListBox { Dock = DockStyle.Bottom, Height = 150 };
		/// <summary>
		/// Closing the form cancels this. Get and Wait pass its token, so a pending request or
		/// pause throws and Start ends without logging an error.
		/// </summary>
		private readonly CancellationTokenSource Cts = new CancellationTokenSource();
		private readonly HttpClient Client = new HttpClient();
		private readonly Random Rnd = new Random();

		public FrmAutoscout24De(Account account, dynamic frmMenu)
		{
			Session = new AppSession(account.Code, account.Code, new AppSettings());
			Text = "Autoscout24.de";
			// Docking is laid out from the last control added back to the first. Keyword therefore
			// lands at the very top, with BtnSetting and LblStatus beneath it and LogList at the
			// bottom. Grid, added first, fills whatever space is left.
			Controls.AddRange(new Control[] { Grid, LogList, LblStatus, BtnSetting, Keyword });
			Keyword.TextChanged += (s, e) => Session.SearchKeyword = Keyword.Text;
			// The modal settings dialog is given this same Session, so what it writes lands in the
			// Cfg that Start and SaveLead read.
			BtnSetting.Click += (s, e) => new FrmAutoscout24DeSetting(Session).ShowDialog();
			FormClosed += (s, e) => Cts.Cancel();
			ShowData();
		}

		/// <summary>
		/// Reads list pages from Session.Page upward and visits each listing's detail page. It
		/// returns when a page has no listing links or the lead count reaches Session.TargetLimit.
		/// Any other error is logged, and IsProcessing is cleared in every case.
		/// </summary>
		public async Task Start()
		{
			Session.IsProcessing = true;
			// AUTOSCOUT24_URL, when set, replaces the site address; the run tests point it at a
			// local site.
			string baseUrl = Environment.GetEnvironmentVariable("AUTOSCOUT24_URL") ?? "https://www.autoscout24.de";
			AppSettings cfg = Session.Cfg;
			try
			{
				for (int page = Session.Page; ; page++)
				{
					AddLog("Reading list page " + page);
					string list = await Get(baseUrl + "/lst/" + Uri.EscapeDataString(Session.SearchKeyword) + "?page=" + page);
					// Each href starting with /angebote/ is one listing, and group 1 holds its
					// path.
					MatchCollection links = Regex.Matches(list, "href=\"(/angebote/[^\"]+)\"");
					if (links.Count == 0)
					{
						AddLog("No more listings");
						return;
					}
					await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
					foreach (Match match in links)
					{
						string link = match.Groups[1].Value;
						// Empty parts are skipped, so "" or a trailing | blocks nothing. With
						// "/angebote/102|", any link containing that text is counted as ignored.
						if (cfg.FilterUrls.Split('|').Any(part => part != "" && link.Contains(part)))
						{
							Ignore(link + " is blocked");
							continue;
						}
						await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
						string detail = await Get(baseUrl + link);
						// The seller is the JSON inside the script element with id seller;
						// GetBetween gives "" when that element is missing.
						string json = StringHelper.GetBetween(detail, "<script id=\"seller\" type=\"application/json\">", "</script>");
						SaveLead(JsonConvert.DeserializeObject<OlxUser>(json).data, baseUrl + link);
						// This is checked after each listing, so a limit of 1 ends the run right
						// after the first saved lead. Updates and ignored sellers add nothing to
						// Results.
						if (Session.Results.Count >= Session.TargetLimit)
						{
							AddLog("Target of " + Session.TargetLimit + " reached");
							return;
						}
					}
					await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
				}
			}
			catch (OperationCanceledException) when (Cts.IsCancellationRequested)
			{
			}
			catch (Exception ex)
			{
				AddLog("Error: " + ex.Message);
				App.Debug("Obsalin.Autoscout24De|Start|Error: " + ex.Message);
			}
			finally
			{
				Session.IsProcessing = false;
			}
		}

		/// <summary>
		/// Zeroes only the counters; Results, ListIds and the logs stay as they are.
		/// </summary>
		public void ResetCount()
		{
			Session.JmlInsert = 0;
			Session.JmlUpdate = 0;
			Session.JmlIgnored = 0;
			ShowData();
		}

		private async Task<string> Get(string url)
		{
			HttpResponseMessage response = await Client.GetAsync(url, Cts.Token);
			string html = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
			// ReadAsStringAsync takes no token here, so a cancel during the read is noticed only
			// at this check.
			Cts.Token.ThrowIfCancellationRequested();
			return html;
		}

		private Task Wait(int min, int max)
		{
			// Next's upper bound is exclusive, hence max + 1. With 2 and 3 the pause is 2 or 3
			// whole seconds; with 0 and 0 it is Delay(0).
			return Task.Delay(Rnd.Next(min, max + 1) * 1000, Cts.Token);
		}

		// Keeps the seller unless a phone filter refuses it; a seller seen before updates its lead.
		private void SaveLead(OlxUserData seller, string url)
		{
			AppSettings cfg = Session.Cfg;
			// The mask is the text between [ and ] of the chosen format, for example "+49", "0049"
			// or "0".
			string mask = StringHelper.GetBetween(cfg.PhoneFormat, "[", "]");
			string phone = FormatPhone(seller.phone, mask);
			if (cfg.IsSaveOnlyHasPhone && phone == "")
			{
				Ignore(seller.name + " has no phone");
				return;
			}
			// The initial is matched after the mask. With mask "+49" and initial "17",
			// "+491701234567" passes, and an empty phone never does.
			if (cfg.FilterPhoneInitial != "" && !phone.StartsWith(mask + cfg.FilterPhoneInitial))
			{
				Ignore(seller.name + " has another phone initial");
				return;
			}
			string id = seller.id.ToString();
			// ListIds and Results are added to together below, so a known id has its lead in
			// Results for First to find and overwrite in place.
			bool known = Session.ListIds.Contains(id);
			Lead lead = known ? Session.Results.First(l => l.Id == id) : new Lead { Id = id };
			lead.Name = seller.name;
			lead.Phone = phone;
			OlxShowroomAddress address = seller.showroom_address;
			lead.Address = address.addressLine1 + ", " + address.Pincode + " " + address.city;
			lead.Url = url;
			if (known)
			{
				Session.JmlUpdate++;
				AddLog("Updated " + seller.name);
				return;
			}
			Session.ListIds.Add(id);
			Session.Results.Add(lead);
			Session.JmlInsert++;
			AddLog("Saved " + seller.name);
		}

		// The mask, then the national number: digits only, without country code 49 or leading zeros.
		private static string FormatPhone(string phone, string mask)
		{
			if (string.IsNullOrEmpty(phone)) return "";
			// "+49 (170) 1234567" gives the digits 491701234567. Because of the +, ^0*49 strips
			// the 49, and with mask "0" the result is 01701234567. "0170 1234567" keeps its digits
			// and loses only the leading 0, giving +491701234567 under mask "+49".
			string digits = Regex.Replace(phone, "[^0-9]", "");
			if (phone.TrimStart().StartsWith("+") || digits.StartsWith("00")) digits = Regex.Replace(digits, "^0*49", "");
			return mask + digits.TrimStart('0');
		}

		private void Ignore(string message)
		{
			Session.JmlIgnored++;
			AddLog("Ignored: " + message);
		}

		private void AddLog(string message)
		{
			Log log = new Log { Time = DateTime.Now, Message = message };
			Session.Logs.Add(log);
			Session.LastProcess = message;
			// Inserting at 0 puts the newest line first; ShowData then refreshes the status and
			// the grid.
			LogList.Items.Insert(0, log.Time.ToString("HH:mm:ss") + " " + message);
			ShowData();
		}

		private void ShowData()
		{
			LblStatus.Text = string.Format("{0}   Insert: {1}   Update: {2}   Ignored: {3}", Session.LastProcess, Session.JmlInsert, Session.JmlUpdate, Session.JmlIgnored);
			// Setting null first forces the grid to rebind, since assigning the same list again
			// would not show added or changed leads.
			Grid.DataSource = null;
			Grid.DataSource = Session.Results;
		}
	}
}

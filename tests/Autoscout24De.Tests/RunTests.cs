using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

namespace Autoscout24De.Tests
{
	// Starts the stand-in site on a free port and points AUTOSCOUT24_URL at it.
	public class SiteFixture : IDisposable
	{
		private readonly Process Site;

		public SiteFixture()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Binding port 0 lets the system pick a free port, which is released again for the
			// site to take.
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			string site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/autoscout24/site.py");
			Site = Process.Start(new ProcessStartInfo("python3", site + " " + port) { UseShellExecute = false });
			Environment.SetEnvironmentVariable("AUTOSCOUT24_URL", "http://127.0.0.1:" + port);
			// Polls up to 100 times, 100 ms apart, until a connection succeeds or the site process
			// exits; it returns either way without failing.
			for (int i = 0; i < 100 && !Site.HasExited; i++)
			{
				try { new TcpClient("127.0.0.1", port).Close(); return; }
				catch (SocketException) { Thread.Sleep(100); }
			}
		}

		public void Dispose()
		{
			Site.Kill();
		}
	}

	public class RunTests : IClassFixture<SiteFixture>
	{
		// A plug-in with its form shown, as the host does, and no waits between requests.
		private static AppPlugin Plugin(Action<AppSession> setup)
		{
			// Start's awaits resume through this context, so their continuations run on this
			// thread, and only when PumpWhile calls DoEvents.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			AppPlugin plugin = new AppPlugin(new Account { Code = "AS", Id = 7 }, null);
			plugin.PluginForm().Show();
			AppSettings cfg = plugin.FrmPlugin.Session.Cfg;
			// With every bound at 0, Wait gets Next(0, 1) = 0 seconds, so there is no pause.
			cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = 0;
			setup(plugin.FrmPlugin.Session);
			return plugin;
		}

		private static void PumpWhile(Func<bool> busy)
		{
			// Gives up after 30 seconds so a stuck run cannot hang the test.
			for (DateTime end = DateTime.Now.AddSeconds(30); busy() && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
		}

		private static AppSession Run(Action<AppSession> setup)
		{
			AppPlugin plugin = Plugin(setup);
			plugin.Start();
			PumpWhile(() => plugin.FrmPlugin.Session.IsProcessing);
			return plugin.FrmPlugin.Session;
		}

		[Fact]
		public void StartCollectsLeadsInChosenFormat()
		{
			AppSession session = Run(s => s.Cfg.PhoneFormat = "National [0]");
			Assert.Equal(new[] { "Autohaus Berger", "Klaus Meier", "Auto Schmidt GmbH", "Petra Wolf", "Cars & More" }, session.Results.Select(l => l.Name));
			// Under mask "0" each phone is 0 plus the national number. Petra Wolf has no phone and
			// is still saved, because IsSaveOnlyHasPhone is off.
			Assert.Equal(new[] { "01701234567", "01519876543", "01715550001", "", "01602223334" }, session.Results.Select(l => l.Phone));
			Assert.Equal("Hauptstr. 1, 10115 Berlin", session.Results[0].Address);
			// Five new sellers and three repeat visits of sellers already seen, with nothing
			// blocked or filtered.
			Assert.Equal(new[] { 5, 3, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
			Assert.Equal("No more listings", session.LastProcess);
		}

		[Fact]
		public void FiltersKeywordAndTargetLimitDropSellers()
		{
			AppSession session = Run(s => { s.Cfg.FilterUrls = "/angebote/102|"; s.Cfg.IsSaveOnlyHasPhone = true; });
			Assert.Equal(new[] { "1", "3", "5" }, session.Results.Select(l => l.Id));
			// JmlIgnored counts each blocked link and each seller dropped for lacking a phone.
			Assert.Equal(2, session.JmlIgnored);
			session = Run(s => s.Cfg.FilterPhoneInitial = "17");
			// The default mask "+49" plus the initial 17 keeps only numbers starting with +4917.
			Assert.Equal(new[] { "+491701234567", "+491715550001" }, session.Results.Select(l => l.Phone));
			session = Run(s => { s.SearchKeyword = "Audi"; s.TargetLimit = 1; });
			// With a limit of 1 the run stops after the first saved lead of the Audi search.
			Assert.Equal(new[] { "Klaus Meier" }, session.Results.Select(l => l.Name));
		}

		[Fact]
		public void StopEndsTheRun()
		{
			// A one-second pause before each detail page keeps the run waiting when Stop comes
			// after the first lead.
			AppPlugin plugin = Plugin(s => s.Cfg.IntervalDetailMin = s.Cfg.IntervalDetailMax = 1);
			AppSession session = plugin.FrmPlugin.Session;
			plugin.Start();
			PumpWhile(() => session.Results.Count == 0);
			plugin.Stop();
			PumpWhile(() => session.IsProcessing);
			// Only the lead saved before Stop remains, so the run ended during the pause.
			Assert.Single(session.Results);
		}

		[Fact]
		public void ResetCountZeroesCountsAndStatus()
		{
			AppPlugin plugin = Plugin(s => s.TargetLimit = 1);
			plugin.Start();
			PumpWhile(() => plugin.FrmPlugin.Session.IsProcessing);
			plugin.ResetCount();
			AppSession session = plugin.FrmPlugin.Session;
			Assert.Equal(new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
			// The label text shows that ShowData ran after the counts were zeroed.
			Assert.EndsWith("Insert: 0   Update: 0   Ignored: 0", PluginTests.Field<Label>(plugin.FrmPlugin, "LblStatus").Text);
		}
	}
}

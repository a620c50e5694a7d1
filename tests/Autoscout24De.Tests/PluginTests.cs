/*
 * Unit tests of the plug-in's name, session data, seller JSON and settings form, none of which
 * touch the network. Field reaches controls that the forms keep in non-public fields. The setting
 * tests show the form first so its Load handler fills the controls before the test changes them.
 * The assembly attribute runs all tests one at a time, these and the run tests alike, since
 * SiteFixture sets a process-wide environment variable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Models.DB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Autoscout24De.Tests
{
	public class PluginTests
	{
		// A private or protected field of a form, as the program built it.
		public static T Field<T>(object owner, string name)
		{
			// GetField with NonPublic finds private fields only on the exact type, so the loop
			// climbs the base types. That is how btnOK, declared in UIEditForm, is found.
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (field != null) return (T)field.GetValue(owner);
			}
		}

		[Fact]
		public void NameJoinsCodeAndIdWithSeparator()
		{
			string name = new AppPlugin(new Account { Code = "AS", Id = 7 }, null).Name();
			Assert.StartsWith("AS", name);
			// Only the two ends and a length above the 3 characters of "AS" and "7" are fixed, so
			// any separator passes.
			Assert.EndsWith("7", name);
			Assert.True(name.Length > 3);
		}

		[Fact]
		public void SetDataTakesListsByReference()
		{
			AppSession session = new AppSession("AS", "AS", new AppSettings());
			DateTime before = session.LastUpdate;
			List<Lead> results = new List<Lead>();
			List<Log> logs = new List<Log>();
			// Lets the clock move so the comparison can show that SetData restamps LastUpdate.
			Thread.Sleep(20);
			session.SetData(results, logs);
			Assert.Same(results, session.Results);
			Assert.Same(logs, session.Logs);
			Assert.True(session.LastUpdate > before);
		}

		[Fact]
		public void SellerJsonFillsOlxUser()
		{
			OlxUser user = JsonConvert.DeserializeObject<OlxUser>(
				"{\"data\":{\"id\":4,\"name\":\"Petra Wolf\",\"images\":[{\"id\":9000000000,\"url\":\"a.jpg\"}]," +
				"\"showroom_address\":{\"city\":\"Köln\"}}}");
			Assert.Equal(4, user.data.id);
			// 9000000000 is beyond int range, so the image id must be held in a wider type.
			Assert.Equal(9000000000, user.data.images[0].id);
			Assert.Equal("Köln", user.data.showroom_address.city);
		}

		[Fact]
		public void SettingOkWritesFieldsIntoCfg()
		{
			AppSession session = new AppSession("AS", "AS", new AppSettings { IntervalListMin = 7, IntervalNextPageMin = 5, IntervalDetailMax = 9 });
			FrmAutoscout24DeSetting form = new FrmAutoscout24DeSetting(session);
			form.Show();
			Field<TextBox>(form, "IntervalListMin").Text = "";
			Field<TextBox>(form, "IntervalNextPageMin").Text = "x";
			Field<TextBox>(form, "IntervalDetailMax").Text = "";
			Field<TextBox>(form, "FilterUrls").Text = "/angebote/1|/angebote/2|";
			Field<ComboBox>(form, "PhoneFormat").SelectedIndex = 2;
			Field<TextBox>(form, "FilterPhoneInitial").Text = "17";
			Field<Button>(form, "btnOK").PerformClick();
			// Empty and non-numeric texts fall back to the AppSettings defaults 2 and 3, not to
			// the session's 7, 5 and 9. The trailing | is dropped from FilterUrls.
			Assert.Equal(2, session.Cfg.IntervalListMin);
			Assert.Equal(2, session.Cfg.IntervalNextPageMin);
			Assert.Equal(3, session.Cfg.IntervalDetailMax);
			Assert.Equal("/angebote/1|/angebote/2", session.Cfg.FilterUrls);
			Assert.Equal("National [0]", session.Cfg.PhoneFormat);
			Assert.Equal("17", session.Cfg.FilterPhoneInitial);
		}

		[Fact]
		public void SettingPreviewsMaskAndPhoneInitial()
		{
			FrmAutoscout24DeSetting form = new FrmAutoscout24DeSetting(new AppSession("AS", "AS", new AppSettings()));
			form.Show();
			Field<ComboBox>(form, "PhoneFormat").SelectedIndex = 1;
			Field<TextBox>(form, "FilterPhoneInitial").Text = "17";
			// Index 1 is "International [0049]", so the preview is the mask 0049 followed by the
			// initial 17, then the CT hint on a new line.
			Assert.Equal("004917" + Environment.NewLine + Sunny.UI.BaseConfig<CT>.Current.PhoneInitial, Field<Label>(form, "FilterPhoneInitialInfo").Text);
		}
	}
}

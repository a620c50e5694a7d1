/*
 * The translated texts of the plug-in's forms.
 */
namespace Obsalin
{
	/// <summary>
	/// Deriving from BaseConfig&lt;CT&gt; gives one shared instance, BaseConfig&lt;CT&gt;.Current,
	/// made with these English defaults. The worker form takes its settings button text from
	/// Options, and the settings test expects PhoneInitial under the phone-initial preview.
	/// </summary>
	public class CT : Sunny.UI.BaseConfig<CT>
	{
		public string Options { get; set; } = "Options";
		public string Filters { get; set; } = "Filters";
		public string IsSaveOnlyHasPhone { get; set; } = "Save only sellers with a phone";
		public string Interval { get; set; } = "Interval";
		public string GetList { get; set; } = "Get list";
		public string GetDetail { get; set; } = "Get detail";
		public string NextPage { get; set; } = "Next page";
		public string Seconds { get; set; } = "seconds";
		public string FilterBlockedUrls { get; set; } = "Blocked URLs (separated by |)";
		public string ResetDefault { get; set; } = "Reset default";
		public string PhoneInitial { get; set; } = "Only phones starting with this are saved";
	}
}

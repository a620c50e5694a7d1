/*
 * The options of one run, which the settings form shows and writes.
 */
namespace Obsalin
{
	public class AppSettings
	{
		public int IntervalListMin { get; set; } = 2;
		public int IntervalListMax { get; set; } = 3;
		public int IntervalNextPageMin { get; set; } = 2;
		public int IntervalNextPageMax { get; set; } = 3;
		public int IntervalDetailMin { get; set; } = 2;
		public int IntervalDetailMax { get; set; } = 3;
		// Parts of listing URLs to skip, separated by |.
		public string FilterUrls { get; set; } = "";
		public string FilterPhoneInitial { get; set; } = "";
		public bool IsSaveOnlyHasPhone { get; set; } = false;
		// One of the settings form's phone formats; the mask stands between [ and ].
		public string PhoneFormat { get; set; } = "International [+49]";
	}
}

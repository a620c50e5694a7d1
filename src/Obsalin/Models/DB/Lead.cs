/*
 * The records of a run: the leads collected, the targets and the log lines.
 */
namespace Obsalin.Models.DB
{
	using System;

	public class Lead
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Phone { get; set; }
		public string Address { get; set; }
		public string Url { get; set; }
	}

	public class LeadTarget
	{
	}

	public class Log
	{
		public DateTime Time { get; set; }
		public string Message { get; set; }
	}
}

/*
 * The host's account that a plug-in instance runs for.
 */
namespace Obsalin
{
	public class Account
	{
		public string Code { get; set; }
		public int Id { get; set; }
	}
}

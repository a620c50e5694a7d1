/*
 * What the host calls on a plug-in it loads.
 */
namespace Obsalin
{
	using System.Threading.Tasks;

	public interface IPlugin2
	{
		string Name();
		FrmTemplate PluginForm();
		Task Start();
		void Stop();
		void ResetCount();
	}
}

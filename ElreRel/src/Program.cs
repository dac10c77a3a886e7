using System.ServiceProcess;

namespace ElreRel
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main()
		{
			ServiceBase[] ServicesToRun;

			ServicesToRun = new ServiceBase[] { new TORREVIAMonService() };

			// Blocks until the service stops. It must be launched by the service control manager.
			ServiceBase.Run(ServicesToRun);
		}
	}
}

// Stand-in for the Windows service manager's client class (System.ServiceProcess.ServiceController),
// which Mono on Linux does not implement. It controls the monitoring service as mono-service runs it,
// with the lock file and environment of the README's service start command. Only the members the
// console calls are here.
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		Running = 4,
	}

	public class ServiceController
	{
		/// <summary>The lock file that mono-service writes the service's process id to.</summary>
		public const string LOCK_FILE = "/tmp/ocspmonitor.lock";

		/// <summary>The setting that names the service's ElreRel.exe.</summary>
		public const string SERVICE_EXE_VARIABLE = "OCSPMONITOR_SERVICE_EXE";

		private string m_serviceName;

		public ServiceController(string serviceName)
		{
			m_serviceName = serviceName;
		}

		/// <summary>Running while the lock file names a live process.</summary>
		public ServiceControllerStatus Status
		{
			get { return getServicePid() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
		}

		public void Start()
		{
			string serviceExe = Environment.GetEnvironmentVariable(SERVICE_EXE_VARIABLE);
			if (string.IsNullOrEmpty(serviceExe) || !File.Exists(serviceExe))
			{
				throw new InvalidOperationException("Set " + SERVICE_EXE_VARIABLE + " to the path of ElreRel.exe to start " + m_serviceName);
			}

			ProcessStartInfo startInfo = new ProcessStartInfo("mono-service", "-l:" + LOCK_FILE + " \"" + Path.GetFullPath(serviceExe) + "\"");
			startInfo.UseShellExecute = false;
			startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
			startInfo.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:/var/lib/ocspmonitor/eventlog";
			// A service has no desktop.
			startInfo.EnvironmentVariables.Remove("DISPLAY");
			Process.Start(startInfo).WaitForExit();
		}

		/// <summary>SIGTERM makes mono-service call the service's OnStop.</summary>
		public void Stop()
		{
			int pid = getServicePid();
			if (pid > 0)
			{
				Process.Start("kill", "-TERM " + pid).WaitForExit();
			}
		}

		public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			while (Status != desiredStatus)
			{
				if (DateTime.UtcNow > end)
				{
					throw new TimeoutException(m_serviceName + " did not reach " + desiredStatus + " in " + timeout);
				}
				Thread.Sleep(250);
			}
		}

		private int getServicePid()
		{
			try
			{
				int pid = int.Parse(File.ReadAllText(LOCK_FILE).Trim());
				return Process.GetProcessById(pid).HasExited ? 0 : pid;
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}

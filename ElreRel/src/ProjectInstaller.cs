/*
 * Registers the service with the installer framework, which finds the class through
 * RunInstaller(true). The constructor builds a process installer that runs the service as
 * LocalSystem and a service installer that starts it automatically. Its ServiceName must match the
 * one the service sets on itself, or the installed entry and the running service would not line
 * up.
 */
using System.DirectoryServices;
using System.ServiceProcess;

namespace ElreRel
{
	/// <summary>
	/// Summary description for ProjectInstaller.
	/// </summary>
	[System.ComponentModel.RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;
		private System.ServiceProcess.ServiceProcessInstaller TORREVIAServiceProcessInstaller;
		private System.ServiceProcess.ServiceInstaller TORREVIAMonServiceInstaller;

		public ProjectInstaller()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TORREVIAServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
			this.TORREVIAMonServiceInstaller = new System.ServiceProcess.ServiceInstaller();
			// 
			// TORREVIAServiceProcessInstaller
			// 
			this.TORREVIAServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.TORREVIAServiceProcessInstaller.Password = null;
			this.TORREVIAServiceProcessInstaller.Username = null;
			// 
			// TORREVIAMonServiceInstaller
			// 
			this.TORREVIAMonServiceInstaller.Description = "Monitors OCSP Servers";
			this.TORREVIAMonServiceInstaller.DisplayName = "Teltalin OCSP Monitor Service";
			this.TORREVIAMonServiceInstaller.ServiceName = "Teltalin OCSP Monitor Service";
			this.TORREVIAMonServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.TORREVIAServiceProcessInstaller,
            this.TORREVIAMonServiceInstaller});
		}
		#endregion
	}
}

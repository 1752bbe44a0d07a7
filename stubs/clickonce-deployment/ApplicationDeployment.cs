// Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce), which .NET Framework alone has.
// Holds only the members 023 App calls. A .NET program that ClickOnce starts gets the deployment from its launcher in the
// environment (ClickOnce_IsNetworkDeployed, ClickOnce_ActivationUri); a program not deployed by ClickOnce has none:
// IsNetworkDeployed is false and CurrentDeployment throws.
using System;

namespace System.Deployment.Application
{
	public class ApplicationDeployment
	{
		private ApplicationDeployment()
		{
		}

		public static bool IsNetworkDeployed
		{
			get { return string.Equals(Environment.GetEnvironmentVariable("ClickOnce_IsNetworkDeployed"), "true", StringComparison.OrdinalIgnoreCase); }
		}

		public static ApplicationDeployment CurrentDeployment
		{
			get
			{
				if (!IsNetworkDeployed) throw new InvalidOperationException("The application was not deployed by ClickOnce.");
				return new ApplicationDeployment();
			}
		}

		// the URL the program was started from (with its query); null when the deployment does not hand it on
		public Uri ActivationUri
		{
			get
			{
				string uri = Environment.GetEnvironmentVariable("ClickOnce_ActivationUri");
				return string.IsNullOrEmpty(uri) ? null : new Uri(uri);
			}
		}
	}
}

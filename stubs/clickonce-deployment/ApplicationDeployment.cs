// Stand-in for System.Deployment.Application.ApplicationDeployment (ClickOnce), which .NET Framework alone has.
// Holds only the members 023 App calls, and answers as for a program that was not deployed by ClickOnce:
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
			get { return false; }
		}

		public static ApplicationDeployment CurrentDeployment
		{
			get { throw new InvalidOperationException("The application was not deployed by ClickOnce."); }
		}

		// the URL the program was started from; there is none without a deployment
		public Uri ActivationUri
		{
			get { return null; }
		}
	}
}

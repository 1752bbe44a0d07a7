using Microsoft.Win32;

namespace FenlaVan.Util.Win32.Registry.LM.DeleteSubkey.PromptingLevel
{
	class Program
	{
		static void Main(string[] args)
		{
			Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(

@"SOFTWARE\MICROSOFT\.NETFramework\Security\TrustManager\PromptingLevel", false);
		}
	}
}

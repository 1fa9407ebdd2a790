// Stand-in for Infralution.Licensing's LicenseInstallForm: a plain Form for LicenseForm to derive from.
namespace Infralution.Licensing
{
	public class LicenseInstallForm : System.Windows.Forms.Form
	{
	}
}

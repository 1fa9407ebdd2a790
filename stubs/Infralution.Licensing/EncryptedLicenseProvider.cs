// Stand-in for Infralution.Licensing's EncryptedLicenseProvider, a third-party licensing library
// that no package registry serves. It stands in for the licence check, so it always refuses.
namespace Infralution.Licensing
{
	public class EncryptedLicenseProvider
	{
		/// <summary>
		/// Always refuses: no parameters, licence file, setting or date make a licence here.
		/// </summary>
		public EncryptedLicense GetLicense(string licenceParameters, string licenceFile)
		{
			return null;
		}
	}
}

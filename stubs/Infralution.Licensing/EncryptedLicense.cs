// Stand-in for Infralution.Licensing's EncryptedLicense: the members that TimeMonitor reads.
// EncryptedLicenseProvider never hands one out, so nothing here is ever filled.
namespace Infralution.Licensing
{
	public class EncryptedLicense
	{
		private int serialNo;
		private string productInfo;

		public int SerialNo
		{
			get
			{
				return serialNo;
			}
		}

		public string ProductInfo
		{
			get
			{
				return productInfo;
			}
		}
	}
}

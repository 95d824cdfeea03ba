using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Jaltetor.TechWriter.Common
{
	public enum LicenseType
	{
		Trial,
		Full
	}

	/// <summary>
	/// A product that is licensed: its product code (trial and registration) and store code.
	/// </summary>
	public interface ILicensedProduct
	{
		string ProductCode { get; }
		string StoreCode { get; }
	}

	/// <summary>
	/// The licence of one product: a trial counted from the first use, or a registered key.
	/// </summary>
	public class TechWriterLicense : License
	{
		private LicenseType mLicenseType;
		private DateTime mFirstUse;
		private string mUserName;
		private string mKey;

		internal TechWriterLicense(DateTime firstUse)
		{
			mFirstUse = firstUse;
			mLicenseType = LicenseType.Trial;
		}

		public LicenseType LicenseType
		{
			get { return mLicenseType; }
		}

		/// <summary>
		/// Days since the product was first used.
		/// </summary>
		public double TrialDays
		{
			get { return (DateTime.Now - mFirstUse).TotalDays; }
		}

		public string UserName
		{
			get { return mUserName; }
		}

		public override string LicenseKey
		{
			get { return mKey; }
		}

		public override void Dispose()
		{
		}

		/// <summary>
		/// Registers the key with the vendor's registration service. Only a key that the service
		/// accepts is stored, and it makes the licence Full.
		/// </summary>
		public bool Update(ILicensedProduct product, string key, string userName)
		{
			if (!TechWriterLicenseProvider.Register(product.ProductCode, key, userName))
			{
				return false;
			}

			using (RegistryKey registry = TechWriterLicenseProvider.OpenProductKey(product.ProductCode))
			{
				registry.SetValue("LicenseKey", key);
				registry.SetValue("UserName", userName);
			}
			Accept(key, userName);
			return true;
		}

		internal void Accept(string key, string userName)
		{
			mKey = key;
			mUserName = userName;
			mLicenseType = LicenseType.Full;
		}
	}

	/// <summary>
	/// Keeps the first-use date and any accepted registration per product code under the current
	/// user's registry key.
	/// </summary>
	public class TechWriterLicenseProvider : LicenseProvider
	{
		internal const string RegistryPath = @"Software\Jaltetor\TechWriter\";

		internal static RegistryKey OpenProductKey(string productCode)
		{
			return Registry.CurrentUser.CreateSubKey(RegistryPath + productCode);
		}

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			ILicensedProduct product = instance as ILicensedProduct;
			if (product == null)
			{
				if (allowExceptions)
				{
					throw new LicenseException(type, instance, "The licensed object does not name its product.");
				}
				return null;
			}

			using (RegistryKey registry = OpenProductKey(product.ProductCode))
			{
				DateTime firstUse;
				string stored = registry.GetValue("FirstUse") as string;
				if (stored == null || !DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstUse))
				{
					firstUse = DateTime.Now;
					registry.SetValue("FirstUse", firstUse.ToString("o", CultureInfo.InvariantCulture));
				}

				TechWriterLicense license = new TechWriterLicense(firstUse);
				string key = registry.GetValue("LicenseKey") as string;
				string userName = registry.GetValue("UserName") as string;
				if (key != null && Register(product.ProductCode, key, userName))
				{
					license.Accept(key, userName);
				}
				return license;
			}
		}

		/// <summary>
		/// Asks the vendor's store whether the product has been paid for. 0 when it has (its key is
		/// then registered); otherwise the purchase was not completed.
		/// </summary>
		public static int Buy(ILicensedProduct product, TechWriterLicense license)
		{
			string[] answer = Ask(Properties.Settings.Default.StoreService, "storeCode", product.StoreCode, "productCode", product.ProductCode);
			if (answer.Length >= 3 && answer[0] == "paid" && license.Update(product, answer[1], answer[2]))
			{
				return 0;
			}

			MessageBox.Show("The purchase was not completed. TechWriter remains in trial mode.", "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return 1;
		}

		internal static bool Register(string productCode, string key, string userName)
		{
			string[] answer = Ask(Properties.Settings.Default.RegistrationService, "productCode", productCode, "key", key, "userName", userName);
			return answer.Length > 0 && answer[0] == "accepted";
		}

		/// <summary>
		/// Posts the named values to a vendor service and returns the lines of its answer; a service
		/// that can't be reached answers nothing.
		/// </summary>
		private static string[] Ask(string url, params string[] namesAndValues)
		{
			NameValueCollection values = new NameValueCollection();
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				values.Add(namesAndValues[i], namesAndValues[i + 1] ?? "");
			}
			try
			{
				using (WebClient client = new WebClient())
				{
					string answer = Encoding.UTF8.GetString(client.UploadValues(url, values));
					return answer.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				}
			}
			catch (WebException)
			{
				return new string[0];
			}
		}
	}
}

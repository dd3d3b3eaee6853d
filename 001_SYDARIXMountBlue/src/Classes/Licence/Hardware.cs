/*
 * Builds a machine identifier from WMI hardware properties and condenses it into a 16-character
 * hexadecimal string. GetComputerID asks GetHardwareInfo for the processor ID, the BIOS serial
 * number and the baseboard serial number, and joins them with "//". It falls back to disk-drive
 * signature, model and manufacturer only when none of the three could be read. GetHardwareInfo
 * returns "NA" for a missing value or a failed query and raises its ref flag only on success. Hash
 * turns the joined text into 15 MD5 hex digits plus one check digit.
 */
using System; 
using System.Text; 

using System.Security.Cryptography; 
using System.Management;


namespace SYDARIX.MountBlue.Classes.Licence 
{
	/// <summary>
	/// Třída pro zjištění databáze hardwaru
	/// </summary>
	/// <remarks>Verze pro PC</remarks>
	class Hardware
	{
		/// <summary>
		/// Funkce vrátí identifikátor počítače založen pro PC na hardwarové databázi
		/// </summary>
		internal static string GetComputerID()
		{
			string cpu, mobo, hdd, text, sToReturn;
			bool bNacteno = false, bNacteno1 = false, bNacteno2 = false, bNacteno3 = false;
			cpu = GetHardwareInfo("Win32_Processor", "ProcessorId", ref bNacteno);
			mobo = GetHardwareInfo("Win32_BIOS", "SerialNumber", ref bNacteno1);
			hdd = GetHardwareInfo("Win32_BaseBoard", "SerialNumber", ref bNacteno2);
			// The fallback runs only when all three flags stay false. If even one value was read,
			// the "NA" placeholders of the others stay in the joined text, so the result depends
			// on which queries succeed.
			if ((!bNacteno) && (!bNacteno1) && (!bNacteno2))
			{
				// Each of the three disk-drive values is "NA" when it is unavailable, and they are
				// joined with single slashes.
				text = GetHardwareInfo("Win32_DiskDrive", "Signature", ref bNacteno3) + 
					"/" + GetHardwareInfo("Win32_DiskDrive", "Model", ref bNacteno3) + 
					"/" + GetHardwareInfo("Win32_DiskDrive", "Manufacturer", ref bNacteno3);
			}
			else
			{
				text = cpu + "//" + mobo + "//" + hdd;
			}

			sToReturn = Hash(text);

			return sToReturn;
		}


		/// <summary>
		/// Provede načtení hardwarové položky z PC
		/// </summary>
		/// <param name="Skupina">Skupina WMI</param>
		/// <param name="Polozka">Parametr ve skupině</param>
		/// <param name="bNacteno">Informace o načtení</param>
		/// <returns>Parametr</returns>
		private static string GetHardwareInfo(string Skupina, string Polozka, ref bool bNacteno)
		{
			ManagementObjectSearcher mos;
			ManagementObjectCollection moc;
			string cislo, vstup;
			string sToReturn;

			try
			{
				// Only the one requested property is selected from the given WMI class.
				mos = new ManagementObjectSearcher("SELECT " + Polozka + " FROM " + Skupina);
				moc = mos.Get();

				cislo = string.Empty;
				foreach (ManagementObject mo in moc)
				{
					// The first instance with a non-empty value wins, in WMI enumeration order. A
					// null property value makes ToString throw, which ends in the catch and gives
					// "NA" for the whole query.
					vstup = mo[Polozka].ToString();
					if (vstup.Length > 0)
					{
						cislo = vstup;
						break;
					}
				}

				if (cislo.Length == 0)
				{
					sToReturn = "NA";
				}
				else
				{
					// The flag is only ever set to true, never reset, so callers must pass in
					// false.
					bNacteno = true;
					sToReturn = cislo;
				}
			}
			catch
			{
				// Any exception, such as WMI being unavailable or an unknown class, gives "NA" and
				// leaves the flag unchanged.
				sToReturn = "NA";
			}

			return sToReturn;
		}


		/// <summary>
		/// Převede textový řetězec na 16 znaků dlouhý řetězec v šestnáctkové soustavě
		/// </summary>
		private static string Hash(string text)
		{
			MD5CryptoServiceProvider p;
			byte[] inputBytes;
			byte[] hash;
			string sToReturn;
			int soucet, neco;
			
			p = new MD5CryptoServiceProvider();
			inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
			hash = p.ComputeHash(inputBytes);
			sToReturn = string.Empty;

			foreach (byte b in hash)
			{
				// "{0:X}" does not pad, so 0x0A gives "A" and 0xAB gives "AB". The 16 MD5 bytes
				// therefore produce 16 to 32 characters, which means the string is always cut to
				// 15.
				sToReturn += string.Format("{0:X}", b);
			}

			sToReturn = sToReturn.ToUpper();
			if (sToReturn.Length > 15)
			{ 
				sToReturn = sToReturn.Substring(0, 15);
			}
				
			// The check digit is (16 - sum % 16) % 16 over the 15 digit values, so all 16 digits
			// together sum to a multiple of 16. For example, a sum of 100 gives 100 % 16 = 4 and
			// 16 - 4 = 12, so "C" is appended and the total is 112. A sum of 96 gives 16, which is
			// reduced to 0.
			soucet = 0;
			foreach (char znak in sToReturn.ToCharArray())
			{
				soucet += int.Parse(znak.ToString(),
					System.Globalization.NumberStyles.HexNumber);
			}

			neco = soucet % 16;
			neco = 16 - neco;
			if (neco >= 16) { neco = neco - 16; }
			sToReturn = sToReturn + string.Format("{0:X}", neco);

			return sToReturn;
		}
	}


}

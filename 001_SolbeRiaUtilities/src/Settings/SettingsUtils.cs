/*
 * Decides whether the product counts as licensed, as registered, or as being in a time-limited
 * evaluation. A licence can come from a stored serial, from a licence file beside the executable,
 * or from an evaluation start date kept as a registry value under the local-machine hive. The key
 * checks are done by five delegates, which a caller must install through write-only properties.
 * Each setter, and most public methods, first require that both the calling assembly and this
 * assembly pass CheckAssembly. SetProduct must supply the name, product key and registry suffix
 * before the checks run. CheckAndPrepareFirstStart and SetEvalStart write the evaluation start
 * date, and GetInstallDate and CheckEval read it back.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

using SolbeRia.Utilities.Resources;

namespace SolbeRia.Utilities.Settings
{

	public sealed class SettingsUtils
	{
		/// <summary>
		/// Private constructor; every member is static.
		/// </summary>
		private SettingsUtils ()
		{
		}

    #region pinvoke

    /// <summary>
    /// Runtime strong-name verifier; with the force flag set, it checks the signature even for
    /// assemblies registered to skip verification.
    /// </summary>
    [System.Runtime.InteropServices.DllImport ("mscoree.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    static extern bool StrongNameSignatureVerificationEx (string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

    /// <summary>
    /// True only when the assembly's public key token matches one listed token byte for byte and
    /// the runtime reports that the signature was actually verified; a token of another length
    /// never matches.
    /// </summary>
    internal static bool CheckAssembly (System.Reflection.Assembly assembly)
    {
      byte[][] expectedTokens = new byte [][]{
 new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00}
};

      byte[] token = assembly.GetName ().GetPublicKeyToken ();
      foreach (byte[] expected in expectedTokens)
      {
        if (token.Length != expected.Length)
          continue;

        bool match = true;
        for (int i = 0; i < token.Length; i++)
        {
          byte val1 = token[i];
          byte val2 = expected[i];
          if (val1 != val2)
          {
            match = false;
            break;
          }
        }

        if (!match)
          continue;

        bool verified = false;
        // Both the return value and the out flag must be true.
        if (StrongNameSignatureVerificationEx (assembly.Location, true, ref verified))
        {
          if (verified)
          {
            return true;
          }
        }
      }
      return false;
   }
   #endregion

    #region enums

	  /// <summary>
	  /// Result codes from the check, init and close delegates: zero for success, negative for
	  /// failures.
	  /// </summary>
	  public enum LRT_Error
	  {
		  OK                          =    0,
		  Invalid_License             = -100,
		  License_Expired             = -101,
		  License_Level_Too_Low       = -102,
	  };

    #endregion


    #region structs

    public struct LRT_Number
	  {
		  public uint num1;
		  public uint num2;
		  public LRT_Number (uint num1, uint num2)
		  {
			  this.num1 = num1;
			  this.num2 = num2;
		  }
	  };

	  public struct LRT_Key
	  {
		  public uint num1;
		  public uint num2;
		  public uint num3;
		  public uint num4;
		  public LRT_Key (uint num1, uint num2, uint num3, uint num4)
		  {
			  this.num1 = num1;
			  this.num2 = num2;
			  this.num3 = num3;
			  this.num4 = num4;
		  }
	  };
    #endregion

    #region delegates

    public delegate LRT_Error Delegate_Check (
      ref LRT_Key productKey, 
      ref LRT_Number serial, 
      byte level, 
      String filename, 
      String name);
    /// <summary>
    /// Write-only; an assignment from an assembly that fails CheckAssembly is silently ignored,
    /// keeping the previous delegate. The other four setters follow the same rule.
    /// </summary>
    public static Delegate_Check CheckDelegate
    {
      set
      {
        if (CheckAssembly (Assembly.GetCallingAssembly ()) &&
          CheckAssembly (typeof (SettingsUtils).Assembly))
        {
          _checkDelegate = value;
        }
      }
    }
    /// <summary>
    /// Null until a verified caller sets it, and it is invoked without a null test, so it must be
    /// set before Check or CheckFile runs.
    /// </summary>
    static Delegate_Check _checkDelegate = null;

    public delegate LRT_Error Delegate_Close (
      ref LRT_Number serial, 
      ref LRT_Key productKey, 
      out Byte day, 
      out Byte month, out 
      Int16 year);
    public static Delegate_Close CloseDelegate
    {
      set
      {
        if (CheckAssembly (Assembly.GetCallingAssembly ()) &&
          CheckAssembly (typeof (SettingsUtils).Assembly))
        {
          _closeDelegate = value;
        }
      }
    }
    static Delegate_Close _closeDelegate = null;
    public delegate LRT_Error Delegate_Init (
      ref LRT_Number serial, 
      ref LRT_Key productKey, 
      byte level);
    public static Delegate_Init InitDelegate
    {
      set
      {
        if (CheckAssembly (Assembly.GetCallingAssembly ()) &&
          CheckAssembly (typeof (SettingsUtils).Assembly))
        {
          _initDelegate = value;
        }
      }
    }
    static Delegate_Init _initDelegate = null;
    public delegate Int16 Delegate_Read (String appname, out UInt32 key0, out UInt32 key1);
    public static Delegate_Read ReadDelegate
    {
      set
      {
        if (CheckAssembly (Assembly.GetCallingAssembly ()) &&
          CheckAssembly (typeof (SettingsUtils).Assembly))
        {
          _readDelegate = value;
        }
      }
    }
    static Delegate_Read _readDelegate = null;

    public delegate Int16 Delegate_Write (
      ref LRT_Number serial, 
      ref LRT_Key productKey, 
      byte level, 
      String appname);
    public static Delegate_Write WriteDelegate
    {
      set
      {
        if (CheckAssembly (Assembly.GetCallingAssembly ()) &&
          CheckAssembly (typeof (SettingsUtils).Assembly))
        {
          _writeDelegate = value;
        }
      }
    }
    static Delegate_Write _writeDelegate = null;

    #endregion

    #region properties

    public static int EvaluationDays
    {
      // Caps the length at 30 days: 45 becomes 30 and 10 stays 10. The getter returns whole days.
      set { _maxEval = TimeSpan.FromDays (Math.Min (value, 30)); }
      get { return _maxEval.Days; }
    }

    /// <summary>
    /// File name only; GetInfo and Check join it to the executable's directory, and an empty value
    /// skips the file check.
    /// </summary>
    public static String PasswordFile
    {
      set
      {
        _passwordFile = value;
      }
      get
      {
        return _passwordFile;
      }
    }

    #endregion



    #region static members


    static LRT_Key _productKey;
    static String _appname = String.Empty;
    static String _passwordFile = String.Empty;
    static byte _level = 0;
    /// <summary>
    /// XORed into the stored date and version integers; XORing again on read restores them.
    /// </summary>
    static uint _modifier = 0x0494C399;
    static string _regkeyTimeout = @"Software\Microsoft\IE3.7\";
    static TimeSpan _maxEval = TimeSpan.FromDays (30);
    #endregion

    #region static methods

    /// <summary>
    /// Must run before any check, because _appname and _productKey feed every delegate call;
    /// timeoutKey is appended, so a second call appends again.
    /// </summary>
    public static void SetProduct (string name, LRT_Key productKey, string timeoutKey)
		{
			_appname = name;
			_productKey = productKey;
      _regkeyTimeout += timeoutKey;
    }

    /// <summary>
    /// Tries a stored serial through CheckKey, then, if that fails and the configured licence file
    /// exists, CheckFile, then the evaluation period. A passing key or file with a future expiry
    /// counts as evaluation; one with no date or a past date counts as registered. Any exception is
    /// rethrown wrapped in the licence-error message.
    /// </summary>
    public static void GetInfo (out Boolean valid, out Boolean eval, out String message)
    {
      try
      {
        message = "";

        TimeSpan expiration;
        LRT_Error err = SettingsUtils.CheckKey (out expiration);
        if (err != LRT_Error.OK && !String.IsNullOrEmpty (_passwordFile))
        {
          string filename = Path.GetDirectoryName (Application.ExecutablePath);
          filename += Path.DirectorySeparatorChar + SettingsUtils.PasswordFile;
          if (File.Exists (filename))
          {
            LRT_Number dummy = new LRT_Number(0,0);
            err = SettingsUtils.CheckFile (filename, ref dummy, out expiration);
          }

        }

        if (err == LRT_Error.OK)
        {
          // Valid key
          if (expiration.TotalDays > 0.0)
          {
            valid = true;
            eval = true;
          }
          else
          {
            valid = true;
            eval = false;
          }
        }
        else
        {
          // Replaces expiration with the remaining evaluation time used for the message below.
          if (SettingsUtils.CheckEval (out expiration))
          {
            // Key in evaluation mode
            valid = true;
            eval = true;
          }
          else
          {
            valid = false;
            eval = false;
          }
        }

        if (valid && !eval)
        {
          // registered
          message = Strings.MSG_LICENSE_REGISTERED;
        }
        else if (valid && eval == true)
        {
          // Example: 2.3 days left rounds up to 3 and uses the format string; 0.4 rounds to 1 and
          // uses the one-day message.
          if (Math.Ceiling (expiration.TotalDays) == 1)
            message = Strings.MSG_LICENSE_EVAL_ONE_DAY;
          else
            message = String.Format (Strings.FMT_LICENSE_EVAL, (int)Math.Ceiling (expiration.TotalDays));
        }
        else
        {
          message = Strings.MSG_LICENSE_EXPIRED;
        }
      }
      catch (Exception ex)
      {
        throw new Exception (Strings.MSG_LICENSE_ERROR, ex);
      }
    }

    /// <summary>
    /// True when the licence file passes the check delegate, else when a stored serial passes the
    /// init delegate, else, if allowEval is set, when evaluation days remain. Any exception,
    /// including one from an unset delegate, gives false.
    /// </summary>
    public static bool Check (bool allowEval)
    {
      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
       !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return false;
      }

      Boolean result = false;

      try
      {
          LRT_Number filekey = new LRT_Number(0,0);
          TimeSpan expiration;

          if (!String.IsNullOrEmpty (_passwordFile))
          {
            String filename = Path.GetDirectoryName (Application.ExecutablePath) +
              Path.DirectorySeparatorChar + SettingsUtils.PasswordFile;
            if (File.Exists (filename))
            {
              LRT_Error err = _checkDelegate (ref _productKey, ref filekey, _level, filename, null);
              result = (err == LRT_Error.OK);
            }
          }

          if(!result)
          {
            // ReadKey overwrites whatever the check delegate left in filekey.
            if (ReadKey (out filekey))
            {
              result = (_initDelegate (ref filekey, ref _productKey, _level) == LRT_Error.OK);
            }
          }

          if (!result)
          {
            if (allowEval)
            {
              result = CheckEval (out expiration);
            }
          }

      }
      catch
      {
      }

		  return result;
	  }

	  public static LRT_Error CheckKey(out TimeSpan expiration)
	  {
      expiration = new TimeSpan (0);

      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
    	   !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return LRT_Error.Invalid_License;
      }

		  LRT_Number filekey;
		  if(!ReadKey(out filekey))
		  {
			  return LRT_Error.Invalid_License;
		  }

		  // Within the overload, the calling assembly is this one, so its check repeats the
		  // self-check.
		  return CheckKey(filekey, out expiration);
	  }

	  public static LRT_Error CheckKey(LRT_Number serial, out TimeSpan expiration)
	  {
		  expiration = new TimeSpan(0);

      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
    	   !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return LRT_Error.Invalid_License;
      }

		  // The init result is what is returned; the close delegate still runs afterwards to get
		  // the expiry date.
		  LRT_Error err = _initDelegate (ref serial, ref _productKey, _level);

			Byte day;
			Byte month;
			Int16 year;

		  _closeDelegate (ref serial, ref _productKey, out day, out month, out year);
		  // An all-zero date means no expiry. Otherwise expiration is the time from now until that
		  // date, negative once it has passed; an impossible day or month makes DateTime throw.
		  if(day!=0||month!=0||year!=0)
		  {
			  expiration = new DateTime(year, month, day).Subtract(DateTime.Now);
		  }
		  
      return err;
	  }

	  public static bool WriteKey(LRT_Number serial)
	  {
      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
    	   !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return false;
      }

		  // The write delegate returns Int16, and any nonzero value counts as success.
		  return (_writeDelegate (ref serial, ref _productKey, _level, _appname) != 0);
	  }

	  public static bool ReadKey(out LRT_Number serial)
	  {
		  serial = new LRT_Number(0,0);

      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
    	   !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return false;
      }

      bool result = false;
    // Fills both parts of serial from the delegate's out parameters; a nonzero return means a
    // serial was found.
    result = (_readDelegate (_appname, out serial.num1, out serial.num2) != 0);
		  return result;
	  }

	  /// <summary>
	  /// Check if the application is a valid evaluation version
	  /// </summary>
	  public static bool CheckEval(out TimeSpan expiration)
	  {
      expiration = TimeSpan.Zero;

      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
        !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return false;
      }

		  DateTime installDate = GetInstallDate();
		  // Zero ticks is GetInstallDate's marker for a missing key, a non-integer value or an
		  // unreadable date.
		  if(installDate.Ticks == 0)
		  {
			  return false;
		  }

		  TimeSpan usage = DateTime.Now.Subtract(installDate);
		  // Example with the 30-day limit: installed 27.5 days ago gives 2.5 days and true;
		  // installed 31 days ago, or dated in the future, gives zero and false.
		  expiration = (usage > _maxEval || usage.TotalDays < 0 ? TimeSpan.Zero : _maxEval.Subtract(usage));
		  return expiration.TotalDays>0;
	  }

	  public static LRT_Error CheckFile(String fileName, ref LRT_Number serial, out TimeSpan expiration)
	  {
		  expiration = new TimeSpan(0);

      if (!CheckAssembly (Assembly.GetCallingAssembly ()) ||
    	   !CheckAssembly (typeof (SettingsUtils).Assembly))
      {
        return LRT_Error.Invalid_License;
      }

		  LRT_Error err = _checkDelegate (ref _productKey, ref serial, _level, fileName, null);

      {
			  Byte day;
			  Byte month;
			  Int16 year;

			  // Runs even when the check delegate failed, as in CheckKey.
			  _closeDelegate(ref serial, ref _productKey, out day, out month, out year);
			  if(day!=0||month!=0||year!=0)
			  {
				  expiration = new DateTime(year, month, day).Subtract(DateTime.Now);
			  }
		  }
		  return err;
	  }

	  /// <summary>
	  /// Unpacks the XORed default value as day in the low byte, month in the next byte and year in
	  /// the top 16 bits, the reverse of SetEvalStart. Any failure, including an impossible date,
	  /// is swallowed and leaves zero ticks.
	  /// </summary>
	  private static DateTime GetInstallDate()
	  {
		  DateTime installDate = new DateTime(0);
		  RegistryKey regkey = null;
  		
		  try
		  {
			  regkey = Registry.LocalMachine.OpenSubKey(_regkeyTimeout, false);
			  if(regkey!=null)
			  {
				  object val = regkey.GetValue("", null);
				  if(val!=null && val is int)
				  {
					  // A registry DWORD arrives as int; casting through int to uint keeps the bit
					  // pattern when the high bit is set.
					  UInt32 value = (uint)(int)val;
					  value ^= _modifier;

					  int day = (int)(value & 0xFF);
					  int month = (int)((value >> 8) & 0xFF);
					  int year = (int)((value >> 16) & 0xFFFF);

					  installDate = new DateTime(year, month, day);
				  }
			  }
		  }
		  catch
		  {
		  }
		  finally
		  {
			  if(regkey!=null)
			  {
				  regkey.Close();
			  }
		  }
		  
		  return installDate;
	  }

	  /// <summary>
	  /// Returns false without preparing when the per-user settings key already exists. When the
	  /// machine key is missing, it records the evaluation start and writes fixed default values
	  /// plus a Fonts subkey. It then sets the per-user first-start flag. On every failure path it
	  /// sets the machine key's default value to an empty string, which GetInstallDate treats as no
	  /// date.
	  /// </summary>
	  public static Boolean CheckAndPrepareFirstStart()
	  {
		  RegistryKey regkey = null;
		  Boolean success = false;
		  try
		  {
			  regkey = Registry.CurrentUser.OpenSubKey(RegistrySetting._regkey, false);
			  if(regkey!=null)
			  {
				  // Thrown only to jump to the catch, which marks failure.
				  throw new Exception();//user reg values set already, no preparation
			  }

			  regkey = Registry.LocalMachine.OpenSubKey(_regkeyTimeout, false);
			  // The evaluation date is written before the defaults, so it stays even if writing
			  // the defaults fails.
			  if(regkey==null)//only the 1st user of this machine will have no predefinitions
			  {
				  // set eval key regardless of later failure of key score setting
				  if(!SetEvalStart())
				  {
					  throw new Exception();
				  }

				  regkey = Registry.LocalMachine.OpenSubKey(_regkeyTimeout, true);
				  if(regkey!=null)
				  {
					  // Parallel arrays: the first two names get the strings and the rest get the
					  // integers by offset, so index 2 gets scorevals[0]. The eight names match
					  // two strings plus six integers.
					  string[] scorenames	= new string[]{"status","system","via","metro","pix","sup","order","tour"};
					  string[] stringscores = new string[]{"CEB411",Environment.SystemDirectory};
					  int[] scorevals		= new int[]{0,3,124,0,2,1};
					  for(int i = 0; i<scorenames.Length; i++)
					  {
					    if (i < stringscores.Length)
					    {
					      regkey.SetValue( scorenames[i], stringscores[i]);
					    }
                else
						  {
							  regkey.SetValue( scorenames[i], scorevals[i - stringscores.Length]);
						  }                  
					  }
					  // Closed here because regkey is reassigned next, and the finally block
					  // closes only the last key.
					  regkey.Close();

					  regkey = Registry.LocalMachine.CreateSubKey(_regkeyTimeout + @"\Fonts");
					  if(regkey!=null)
					  {
						  string[] names = new string[] { "a","b","c","d" };
						  string[] values= new string[] {	"Times:12","Times:10","Arial:10","Courier:10" };
						  for(int i = 0; i<names.Length; i++)
						  {
							  regkey.SetValue( names[i], values[i]);
						  }
						  success = true;
					  }
				  }
			  }			
			  else
			  {
				  // The key already exists from an earlier user, so it counts as prepared.
				  success = true;
			  }

			  if(!RegistrySetting.FirstTimeStart.SetValue(FirstTimeStart.YES))
			  {
				  throw new Exception();
			  }
		  }		
		  catch
		  {
			  success = false;
		  }
		  finally
		  {
			  if(regkey!=null)
			  {
				  regkey.Close();
			  }
		  }

		  if(!success)
		  {
			  try
			  {
				  regkey = Registry.LocalMachine.OpenSubKey(_regkeyTimeout, true);
				  if(regkey!=null)
				  {
					  regkey.SetValue("", "");
				  }
			  }
			  catch
			  {
			  }
			  finally
			  {
				  if(regkey!=null)
				  {
					  regkey.Close();
				  }

			  }
		  }
		  
		  return success;
	  }

	  private static Boolean SetEvalStart()
	  {
		  RegistryKey regkey = null;
		  try
		  {
			  regkey = Registry.LocalMachine.CreateSubKey(_regkeyTimeout);
			  if(regkey!=null)
			  {
				  DateTime Now = DateTime.Now;

				  UInt32 value = 0;
				  // Packs year into bits 16 to 31, month into bits 8 to 15 and day into bits 0 to
				  // 7.
				  value = ((uint)Now.Year<<16) + ((uint)Now.Month<<8) + ((uint)Now.Day);
				  value ^= _modifier;
				  // Stored as int because registry DWORD values are written from Int32.
				  regkey.SetValue("", (int)value);

				  //version
				  value = UInt32.Parse (SolbeRia.Utilities.Resources.Res.PRODUCTVERSIONSTRING.Replace (".", ""));
				  // The version string without dots, such as 1.2.3 becoming 123, gets the same
				  // XOR. A non-numeric version throws, and the method returns false after the date
				  // has already been written.
				  value ^= _modifier;
				  regkey.SetValue("vrsn", (int)value);

				  return true;
			  }
		  }
		  catch
		  {
			  return false;
		  }
		  finally
		  {
			  if(regkey!=null)
			  {
				  regkey.Close();
			  }
		  }
		  return false;
	  }

    #endregion
	}
}

/*
 * Manages a product's license. Serial numbers are checked against the product key prefix, the
 * software key is derived from the stored serial, and activation depends on whether LicenseStore
 * accepts that key. Active returns Full and starts a background thread that asks the activation
 * web service to confirm the key, revoking it if rejected and refreshing features; otherwise it
 * shows the activation dialog. Feature keys live in LicenseStore.featureList and are matched
 * against a serial number. Other cached data and all logging go through LicenseStore and
 * LicenseHelper.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Management;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using ixreLor;
using ixreLor.DeActivate;
using Licensing.Internal;

using System.Windows.Forms.Design;
using System.Drawing.Design;

using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

using Microsoft.Win32;

namespace ixreLor
{
    public class SoftLicense
    {
        // Registry Settings
        private const string ILED_REG_KEY_ENTERPRISE = "ixreLorCache";

        // Global Variables
        private string prodName = "";
        /// <summary>
        /// The constructor always replaces this initial value with its ProductKey argument.
        /// </summary>
        private string prodKey = StringTable.ReadString(7836);
        private string serialNumber = "";
        public bool AllowTrial = false;
        public string SupportPhoneNumber = StringTable.ReadString(7853);
        public string SupportEMail = StringTable.ReadString(7882);
        public string OwnerName = "";
        public string OwnerCompany = "";
        public string OwnerEMail = "";

        // Enums	------------------------------------------------------
        public enum ActivationLevels { None, Full, Trial };

        // Constructor ------------------------------------------------
        public SoftLicense(string ProductName, string ProductKey)
        {
            // Registry values come first; LicenseStore fills only the fields left empty.
            OwnerName = GetOwnerName();
            OwnerCompany = GetOwnerCompany();

            prodName = ProductName;
            prodKey = ProductKey;
            LicenseStore lgm = new LicenseStore();
            if (OwnerName.Length == 0)	  { OwnerName    = lgm.ownerName;    }
            if (OwnerCompany.Length == 0) { OwnerCompany = lgm.ownerCompany; }
            if (OwnerEMail.Length == 0)   { OwnerEMail   = lgm.ownerEmail;   }
            LicenseHelper.SaveLog(StringTable.ReadString(7947) + DateTime.Now.ToLongDateString() + StringTable.ReadString(8000)
                + DateTime.Now.ToLongTimeString() + StringTable.ReadString(8007));

            LicenseHelper.SaveLog(StringTable.ReadString(8106) + prodName);
            LicenseHelper.SaveLog(StringTable.ReadString(8137) + LicenseStore.getOwnerName());
            // Assigned through the property, so the value is upper-cased and kept only if
            // IsValidSerialNumber accepts it; otherwise serialNumber stays "".
            SerialNumber = lgm.GetSerialNumber(prodKey);
            LicenseHelper.SaveLog(StringTable.ReadString(8168) + SerialNumber);
        }

        // Properties -------------------------------------------------
        public string SerialNumber
        {
            get
			{
                // serialNumber is kept without separators; the getter hands it to
                // LicenseHelper.FormatGroup with 5.
                return LicenseHelper.FormatGroup(serialNumber, 5);
			}

			set
			{
				value = value.ToUpper();
				if (IsValidSerialNumber(value))
				{
					// Separators are stripped so that SoftwareKey hashes the bare serial.
					serialNumber = value.Replace(StringTable.ReadString(1319), "");
				}
			}
        }

        public string ProductKey
        {
            get
            {
                // The first 8 characters; Substring throws if prodKey is shorter.
                return prodKey.Substring(0, 8);
            }
        }


        // Validate User Serial Number --------------------------------
        public bool IsValidSerialNumber(string SerialNumber)
        {
            string SN = SerialNumber.Replace(StringTable.ReadString(1319), "").ToUpper();
            // Once separators are removed, a serial needs exactly 20 characters and its first 8
            // must equal the whole of prodKey, so a prodKey of any other length never matches.
            if (SN.Length == 20)
            {
                return (prodKey == SN.Substring(0, 8));
            }
            else
            {
                return false;
            }
        }

        public string SoftwareKey
        {
            get
            {
                // Empty serialNumber, for example after a rejected serial, still produces a hash.
                return LicenseHelper.MD5(serialNumber);
            }
        }

        public string ProductName
        {
            get
            {
                return prodName;
            }

            set
            {
                prodName = value;
            }
        }

        public bool IsValidLicense(string LicenseKey)
        {
            LicenseKey = LicenseKey.ToUpper();
            // Only the argument is upper-cased before it is compared with md5_ansi2unicode of
            // SoftwareKey.
            bool Res = (LicenseKey == LicenseHelper.md5_ansi2unicode(SoftwareKey));

            return Res;
        }

        public string MachineUID
        {
            get
            {
                return MachineIdentity.GetPCMachineCode();
            }
        }


		public bool FullTrialPeriodActive(out DateTime DateExpiary, out int DaysRemaining)
		{
			ixreLor.WebReference.ActivationService WSActivation = new ixreLor.WebReference.ActivationService();

			string UID = MachineUID;
		
			// Get the Expiary date from the WebService
			int ExpiaryDate;

			try
			{
				// Any non-empty message from the service is shown to the user. ExpiaryDate comes
				// back as an int and is converted by LicenseHelper.FromJulian; the trial counts as
				// active only while DaysRemaining > 0.
				string show = WSActivation.TrialGetExpiary(prodKey, UID, Environment.MachineName, Environment.UserName, out ExpiaryDate, out DaysRemaining);
				if (show.Length > 0) MessageBox.Show(show);
				DateExpiary = LicenseHelper.FromJulian(ExpiaryDate);

                return (DaysRemaining > 0);
								
			}
			catch 
			{								
			}
			// Any failure in the call reports no trial: today, zero days, false.
			DateExpiary = DateTime.Now;
			DaysRemaining = 0;
			return false;
		}
		public ActivationLevels Active(bool Silent = false)
        {
			
			// Full is returned at once; the check thread is not awaited, so a later revoke affects
			// only later calls.
			if (IsActivated())
			{

				try		 
				{
				    // Check for updates
					ThreadStart ts = new ThreadStart(ThreadChecking);
					Thread t = new Thread(ts);
					t.Start();
				}
				catch (Exception e)
				{
					LicenseHelper.SaveLog(String.Format(StringTable.ReadString(7273), e.Message));
				}
					
				LicenseHelper.SaveLog(StringTable.ReadString(7324));

				return ActivationLevels.Full;

            }
            else if (!Silent)
            {
                // Silent returns None instead of showing the dialog.
                return ActivationPrompt();
            }
            else
            {
                return ActivationLevels.None;
            }
        }

        // Wrapper to prompt the activation form to the user
        public ActivationLevels ActivationPrompt()
        {
            frmActivate frmAct = new frmActivate(this);
            frmAct.cmdTrial.Visible = this.AllowTrial;
            DialogResult DR = frmAct.ShowDialog();
            // The activation form signals a trial with Retry and a completed activation with OK;
            // only OK caches the serial under ProductKey.
            if (DR == DialogResult.Retry)
            {
                LicenseHelper.SaveLog(StringTable.ReadString(7369));
                return ActivationLevels.Trial;
            }
            else if (DR == DialogResult.OK)
            {
                LicenseStore lgm = new LicenseStore();
                lgm.AddLicenseToCache(ProductKey, SerialNumber);
                LicenseHelper.SaveLog(StringTable.ReadString(7324));
                return ActivationLevels.Full;
            }
            else
            {
                LicenseHelper.SaveLog(StringTable.ReadString(7416));
                return ActivationLevels.None;
            }
        }

        public bool Register(string SerialNumber)
        {
            // An empty serial returns false without a dialog; otherwise the result is true
            // whatever the dialog returns.
            if (SerialNumber.Length == 0) return false;
            
            frmRegister frmReg = new frmRegister(this);
            frmReg.SerialNumber = SerialNumber;
            DialogResult DR = frmReg.ShowDialog();

            return true;
        }

        #region Threading
        // ***************************************************************
        // Performan onsite validation through the web service in a 
        // seperate thread
        // ***************************************************************
        private void ThreadChecking()
        {
            try
            {
                // Runs on the background thread, so every exception is only logged.
                MachineIdentity.ProcessHelper();
                ixreLor.WebReference.ActivationService WSActivation = new ixreLor.WebReference.ActivationService();

                bool Valid = WSActivation.ValidateSoftwareKey(this.SoftwareKey);
                if (!Valid)
                {
                    // The revoked entry is md5_ansi2unicode of SoftwareKey, the same value
                    // IsActivated checks.
                    RevokeLicense(LicenseHelper.md5_ansi2unicode(this.SoftwareKey));
                }

				RefreshSoftwareFeatureList();
            }
            catch (Exception ex)
            {
                LicenseHelper.SaveLog(ex.Message);
            }
        }

        public void RefreshSoftwareFeatureList()
        {
            try
            {
                ixreLor.WebReference.ActivationService WSActivation = new ixreLor.WebReference.ActivationService();


				LicenseStore lgm = new LicenseStore();

                // Rebuilt from every cached serial; ExportFeatureCache runs only if all service
                // calls succeed.
                lgm.featureList.Clear();

                foreach (string SerialNo in lgm.LicCache.Values) 
                {
                    string FeatureList = WSActivation.GetSoftwareFeatures(SerialNo);
                    lgm.featureList.AddRange(FeatureList.Split(new string[] { StringTable.ReadString(7461) }, StringSplitOptions.RemoveEmptyEntries));
                }
            
                lgm.ExportFeatureCache();
            }
            catch (Exception gex)
            {
                LicenseHelper.SaveLog(gex.Message);
            }
        }
        #endregion

        public void AddSoftwareFeatureToCache(string FeatureKey)
        {
            // Separators are stripped, a duplicate is skipped, and the cache is exported only when
            // a key was added.
            FeatureKey = FeatureKey.Replace(StringTable.ReadString(1319), "");

            LicenseStore lgm = new LicenseStore();
            if (!lgm.featureList.Contains(FeatureKey))
            {
                lgm.featureList.Add(FeatureKey);
                lgm.ExportFeatureCache();
            }
        }

        public List<string> GetActiveFeatures(string SerialNumber = "")
        {
            return GetActiveFeatureList(SerialNumber);
        }
        
        private List<string> GetActiveFeatureList(string CustomSerialNumber = "")
        {
            List<string> Keys = new List<string>();

            if (string.IsNullOrEmpty(CustomSerialNumber))
            {
                // The SerialNumber property gives the formatted serial, so separators are removed
                // on the next line.
                CustomSerialNumber = SerialNumber;
            }
            CustomSerialNumber = CustomSerialNumber.Replace(StringTable.ReadString(1319), "");
            LicenseStore LicGen = new LicenseStore();
            foreach (string FeatureKey in LicGen.featureList)
            {
                string KeyCheck = LicenseHelper.GetKey(FeatureKey);
                string DynMsg = LicenseHelper.GetMessageFromKeyPair(FeatureKey);

                // Case-insensitive: a feature contributes its message only when its key part
                // equals the serial.
                if (string.Compare(CustomSerialNumber, KeyCheck, true) == 0)
                {
                    Keys.Add(DynMsg);
                }

            }
            return Keys;
        }
        
        public bool DeActivate()
        {
            // Verify that we have a valid license to check
            LicenseStore lgl = new LicenseStore();
            // The deactivation dialog opens only when a license is cached.
            if (!lgl.LicenseInCache())
            {
                MessageBox.Show(StringTable.ReadString(7464));
                return false;
            }
            frmDeactivate frmDe = new frmDeactivate(this);
            if (frmDe.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #region Software Key Validation and Lookup for Licensing
        public bool ValidateSoftwareKey(string SoftwareKey)
        {
            // The software key is split by LicenseHelper into a search key and a checksum.
            string SearchKey = LicenseHelper.getLeftOfSep(SoftwareKey);
            string CheckSum = LicenseHelper.getRightOfSep(SoftwareKey);
            if (SearchKey != null)
            {
                // Single quotes are doubled because the search key is concatenated into the query
                // text.
                SearchKey = SearchKey.Replace("'", "''");
            }

            try
            {
                using (SqlConnection OleCon = ConnectionToDb())
                {
                    string Q = StringTable.ReadString(4667) + SearchKey + StringTable.ReadString(4770);
                    using (SqlCommand OleCom = new SqlCommand(Q, OleCon))
                    {

                        using (SqlDataReader OleDr = OleCom.ExecuteReader())
                        {
                            // No matching row gives false; a row whose checksum column is empty
                            // passes without comparison.
                            if (!OleDr.HasRows)
                            {
                                return false;
                            }
                            else
                            {
                                if (OleDr.Read())
                                {
                                    string ChkSum = OleDr[StringTable.ReadString(2312)].ToString();
                                    if (ChkSum.Length > 0)
                                    {
                                        if (ChkSum != CheckSum)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including a failure to connect, counts as invalid.
                return false;
            }
            return true;
        }
        private SqlConnection ConnectionToDb()
        {
            // The connection string comes from the string table; the connection is opened here and
            // disposed by the caller's using block.
            SqlConnection OleCon = new SqlConnection(StringTable.ReadString(3287));
            OleCon.Open();
            return OleCon;
        }
        #endregion

        #region License Inquiry and Management
        internal bool IsActivated()
        {

            LicenseStore lgm = new LicenseStore();
            // Activation means LicenseStore accepts md5_ansi2unicode of SoftwareKey, the same
            // value IsValidLicense compares against.
            bool retVal = lgm.LicValidateSoftwareKey(LicenseHelper.md5_ansi2unicode(this.SoftwareKey));

            if (retVal)
            {
                LicenseHelper.SaveLog(StringTable.ReadString(7559));
            }
            else
            {
                LicenseHelper.SaveLog(StringTable.ReadString(7590));
            }
            return retVal;
        }

        internal void SaveProductKey(string softLicense)
        {
            LicenseStore lgm = new LicenseStore();
            lgm.SaveSoftLicense(softLicense);
        }

        internal void RevokeLicense(string softLicense)
        {
            LicenseStore lgm = new LicenseStore();
            lgm.setSoftLicenseInvalid(softLicense);
        }

        private string GetOwnerName()
        {
            // Registry.GetValue returns the "" default when the value name is missing.
            return (string)Registry.GetValue(StringTable.ReadString(7633), StringTable.ReadString(7760), "");
        }
        private string GetOwnerCompany()
        {
            return (string)Registry.GetValue(StringTable.ReadString(7633), StringTable.ReadString(7791), "");
        }
        #endregion
    }
        
}

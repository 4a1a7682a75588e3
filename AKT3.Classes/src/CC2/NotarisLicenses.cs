/*
 * Decides which Notaris license applies. It merges licenses cached in a protected local file with
 * those fetched from the service, then checks their expiry against a last-run time kept in the
 * credential store. Load and License fill the shared list: the local file comes first, and service
 * entries then replace local ones with the same Id. Save writes the list back and moves the
 * last-run time forward. License picks the first valid product in the order Pro, Basic, Community.
 */
using AKT3.Classes.CC2;
using AKT3.Classes.CCApi;
using AKT3.Classes.DataBase;
using AKT3.Classes.DocumentAI;
using AKT3.Classes.IO;
using AKT3.Classes.SimpleLogger;
using AKT3.Preferences;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AKT3.Classes.CC2
{
    public class LicensesData
    {
        public List<LicenseListElementData> Licenses { get; set; } = new List<LicenseListElementData>();
    }

    public class NotarisLicenses
    {
        /// <summary>
        /// Shared by every method. A successful local load replaces it wholesale, and service
        /// results are then merged into it.
        /// </summary>
        private LicensesData _data = new LicensesData();
        public bool FromService { get; private set; }

        const string dateTimeFomat = "yyyy-MM-dd HH:mm:ss";
        const string appStart = "Notaris";
        const string licFile = "Notaris.lic";

        /// <summary>
        /// The last-run time is stored as the password of the "Notaris" credential in invariant
        /// "yyyy-MM-dd HH:mm:ss" form. Missing or unparsable text reads as null, and setting null
        /// deletes the credential.
        /// </summary>
        private DateTime? LastRun
        {
            get
            {
                string str = CredentialManager.Load(appStart)?.Password;
                if (str?.Length > 0)
                {
                    DateTime lastRun;
                    if (DateTime.TryParseExact(str, dateTimeFomat, CultureInfo.InvariantCulture, DateTimeStyles.None, out lastRun))
                        return lastRun;
                }
                return null;
            }
            set
            {
                if (value != null)
                    CredentialManager.Save(appStart, appStart, value.HasValue? value.Value.ToString(dateTimeFomat, CultureInfo.InvariantCulture):null);
                else
                    CredentialManager.Delete(appStart);
            }
        }

        public void Load()
        {
            LoadLicenseLocal();
            // FromService is true only when the service returned at least one license.
            FromService = LoadLicenseService();
        }

        private bool LoadLicenseService()
        {
            var api = new CC2Api(ServiceUrl.None);
            // Without a usable token or stored login, nothing is fetched and the local list stays
            // as it is.
            if (api.AutchTokenCheck()==false)
                return false;
            
            var lics = api.GetLicenseNotaris();
            if (lics?.Values?.Count() > 0)
            {
                // Service entries replace local ones with the same Id. The list is then sorted by
                // latest ValidUntil first, so FirstOrDefault in License finds the longest-valid
                // license of each product.
                _data.Licenses.RemoveAll(x => lics.Values.Any(y => y.Id == x.Id));
                _data.Licenses.AddRange(lics.Values);
                _data.Licenses = _data.Licenses.OrderByDescending(x => x.ValidUntil).ToList();
                return true;
            }
            return false;
        }

        private bool LoadLicenseLocal()
        {
            // licFile is a relative path, so it resolves against the process's current directory.
            if (File.Exists(licFile)==false)
                return false;

            try
            {
                var data = File.ReadAllBytes(licFile);

                // A null result leaves _data unchanged. Exceptions are logged and reported as
                // false, like a missing file.
                var licensesData = DataProtection.Unprotect<LicensesData>(data);

                if (licensesData != null)
                {
                    _data = licensesData;
                    return true;
                }
            }
            catch (Exception)
            {
                Logger.Log(Logger.Level.Error, "Bład odczytywania LicensesData");
            }

            return false;
        }

        public bool Save()
        {
            try
            {
                if (File.Exists(licFile))
                    File.Delete(licFile);

                var now = DateTime.Now;

                // LastRun only moves forward. If the stored time is later than now, for example
                // after the clock was set back, it is kept.
                if (LastRun == null || (now > LastRun.Value))
                    LastRun = now;

                File.WriteAllBytes( licFile,DataProtection.Protect(_data));
                return true;
            }
            catch (Exception)
            {
                Logger.Log(Logger.Level.Error, "Bład zapisywania LicensesData");
            }
            return false;
        }

        public NotarisLicense License()
        {
            // The list is cleared first, so the result reflects only what the file and the service
            // give now. If the file is missing or unreadable, only service entries count.
            _data.Licenses.Clear();

            LoadLicenseLocal();
            LoadLicenseService();
            NotarisLicense license = NotarisLicense.None;

            // If a product is found but expired, the result is set to Expired and the next tier is
            // still tried. With no product found at all, the result stays None.
            LicenseListElementData lic = _data.Licenses.FirstOrDefault(x => x.ProductCode == "NotPro2024");
            if (lic != null )
            { 
                // Expiry is compared with LastRun, not the current clock. When LastRun is null the
                // lifted comparison is false, so the license counts as expired.
                if (lic.ValidUntil > LastRun)
                    return NotarisLicense.Pro2024; 
                license = NotarisLicense.Expired;
            }
            lic = _data.Licenses.FirstOrDefault(x => x.ProductCode == "NotBasic2024");
            if (lic != null)
            {
                if (lic.ValidUntil > LastRun)
                    return NotarisLicense.Basic2024;
                license = NotarisLicense.Expired;
            }
            lic = _data.Licenses.FirstOrDefault(x => x.ProductCode == "NotCommunity2024");
            if (lic != null)
            {
                if (lic.ValidUntil > LastRun)
                    return NotarisLicense.Community2024;
                license = NotarisLicense.Expired;
            }
            return license;
        }
    }
}

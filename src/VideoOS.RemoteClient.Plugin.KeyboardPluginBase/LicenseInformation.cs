/*
 * A plain value type holding the outcome of a license check. It adds a display form of the expiry
 * date.
 */
using System;

namespace VideoOS.RemoteClient.Plugin.KeyboardPluginBase
{
    public struct LicenseInformation
    {
        public string ProductID;
        public bool IsValid;
        public int LicenseNum;
        public string Licensee;
        public DateTime ExpirationDate;
        public string ErrorDescription;

        public string DisplayExpirationDate
        {
            get
            {
                string result = string.Empty;
                // The maximum date shows "Infinite" for a valid license. The minimum date (never
                // set) shows nothing, and any other date shows in long date format.
                if (ExpirationDate == DateTime.MaxValue) { result = IsValid ? "Infinite" : string.Empty; }
                else { result = (ExpirationDate == DateTime.MinValue) ? string.Empty : ExpirationDate.ToLongDateString(); }
                return result;
            }
        }
    }
}

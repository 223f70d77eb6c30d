// STAND-IN: the client of the vendor's licence web service, which can't be had here.
// It always refuses: no trial is granted, no software key is valid and no feature is licensed.
namespace ixreLor.WebReference
{
    public class ActivationService
    {
        public string TrialGetExpiary(string ProductKey, string MachineUID, string MachineName, string UserName, out int ExpiaryDate, out int DaysRemaining)
        {
            ExpiaryDate = 0;
            DaysRemaining = 0;
            return "";
        }

        public bool ValidateSoftwareKey(string SoftwareKey)
        {
            return false;
        }

        public string GetSoftwareFeatures(string SerialNumber)
        {
            return "";
        }
    }
}

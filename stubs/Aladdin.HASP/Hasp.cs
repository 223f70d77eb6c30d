// STAND-IN: the API of the Sentinel HASP dongle, a device. No key is ever attached here, so
// every login fails with HaspNotFound and no session can be opened.
namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        InvalidHandle = 9,
        HaspNotFound = 7,
    }

    public class HaspFeature
    {
        public static HaspFeature Default
        {
            get { return new HaspFeature(); }
        }

        public static HaspFeature FromFeature(int Feature)
        {
            return new HaspFeature();
        }
    }

    public class Hasp
    {
        /// <summary>The format name that asks GetSessionInfo for the key's information.</summary>
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        public Hasp(HaspFeature Feature)
        {
        }

        public HaspStatus Login(string VendorCode)
        {
            return HaspStatus.HaspNotFound;
        }

        /// <summary>No session is ever open, so the handle is always invalid.</summary>
        public HaspStatus Logout()
        {
            return HaspStatus.InvalidHandle;
        }

        public HaspStatus GetSessionInfo(string Format, ref string Info)
        {
            Info = "";
            return HaspStatus.InvalidHandle;
        }
    }
}

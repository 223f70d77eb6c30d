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
        public int FeatureId { get; private set; }

        private HaspFeature(int FeatureId)
        {
            this.FeatureId = FeatureId;
        }

        public static HaspFeature Default
        {
            get { return new HaspFeature(0); }
        }

        public static HaspFeature FromFeature(int Feature)
        {
            return new HaspFeature(Feature);
        }
    }

    public class Hasp
    {
        /// <summary>The format name that asks GetSessionInfo for the key's information.</summary>
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        private readonly HaspFeature _feature;
        private bool _loggedIn;

        public Hasp(HaspFeature Feature)
        {
            _feature = Feature;
        }

        public HaspStatus Login(string VendorCode)
        {
            _loggedIn = false;
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return _loggedIn ? HaspStatus.StatusOk : HaspStatus.InvalidHandle;
        }

        public HaspStatus GetSessionInfo(string Format, ref string Info)
        {
            Info = "";
            return _loggedIn ? HaspStatus.StatusOk : HaspStatus.InvalidHandle;
        }
    }
}

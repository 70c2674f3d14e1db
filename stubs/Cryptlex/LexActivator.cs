// Stand-in for the Cryptlex licence library (namespace Cryptlex), written from the add-in's call
// sites. It always refuses: no product, key, setting or date makes a licence or a trial genuine.
namespace Cryptlex
{
    public static class LexStatusCodes
    {
        public const int LA_OK = 0;
        public const int LA_FAIL = 1;
        public const int LA_EXPIRED = 20;
        public const int LA_TRIAL_EXPIRED = 25;
        public const int LA_E_LICENSE_KEY = 54;
        public const int LA_E_ACTIVATION_NOT_FOUND = 57;
    }

    /// <summary>The status codes under the older names some files use.</summary>
    public static class LexActivatorCodes
    {
        public static int LA_OK => LexStatusCodes.LA_OK;
    }

    public static class LexActivatorErrorCodes
    {
        public static int LA_OK => LexStatusCodes.LA_OK;
    }

    public class LexActivatorException : System.Exception
    {
        public LexActivatorException(int code) : base("LexActivator error " + code) { Code = code; }
        public int Code { get; }
    }

    public static class LexActivator
    {
        public enum PermissionFlags : uint
        {
            LA_USER = 1,
            LA_SYSTEM = 2,
            LA_IN_MEMORY = 4
        }

        public const int LA_OK = LexStatusCodes.LA_OK;

        public static class LexStatusCodes
        {
            public const int LA_OK = Cryptlex.LexStatusCodes.LA_OK;
        }

        public static void SetProductData(string productData) { }
        public static void SetProductId(string productId, PermissionFlags flags) { }
        public static void SetLicenseKey(string licenseKey) { }

        /// <summary>Activation needs the licence server, which is not here: it is always refused.</summary>
        public static int ActivateLicense() => Cryptlex.LexStatusCodes.LA_E_ACTIVATION_NOT_FOUND;

        public static int IsLicenseGenuine() => Cryptlex.LexStatusCodes.LA_FAIL;
        public static int IsTrialGenuine() => Cryptlex.LexStatusCodes.LA_TRIAL_EXPIRED;
    }
}

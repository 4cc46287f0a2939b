// Stand-in for the Paddle licensing SDK (a sign-in/licence service that cannot be reached here).
// It never grants a licence: StartLicensing always answers false, so a release build exits at
// the licence check in the mainform constructor.
namespace PaddleSDK
{
    public class Paddle
    {
        private Paddle()
        {
        }

        /// <summary>Returns an instance bound to nothing; the vendor and product are not checked.</summary>
        public static Paddle CreateSharedInstance(string vendorAuthCode, long vendorId, string productId)
        {
            return new Paddle();
        }

        /// <summary>Always refuses: no licence is ever present.</summary>
        public bool StartLicensing()
        {
            return false;
        }
    }
}

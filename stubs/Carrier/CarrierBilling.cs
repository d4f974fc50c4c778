// Stand-in for the mobile carrier's billing and subscription API behind VelrolorAPIController: it answers unpaid (no number is detected, no code is sent or verified, nobody is subscribed, no charge goes through) unless a test sets these fields itself.
namespace Carrier
{
    public static class CarrierBilling
    {
        public static string DetectedNumber;
        public static string ValidOtp;
        public static bool Subscribed;
        public static bool ChargesSucceed;

        public static string DetectNumber()
        {
            return DetectedNumber;
        }

        // The carrier answers the code it sent to the number.
        public static string SendOtp(string phoneNumber)
        {
            return ValidOtp;
        }

        public static bool VerifyOtp(string phoneNumber, string otp)
        {
            return !string.IsNullOrEmpty(ValidOtp) && otp == ValidOtp;
        }

        // A subscription is a charge on the carrier bill.
        public static bool Subscribe(string phoneNumber)
        {
            return ChargesSucceed;
        }

        public static void Unsubscribe(string phoneNumber)
        {
        }

        public static bool IsSubscribed(string phoneNumber)
        {
            return Subscribed;
        }

        public static bool Charge(string phoneNumber, string chargeId)
        {
            return ChargesSucceed;
        }
    }
}

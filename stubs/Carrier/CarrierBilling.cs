// Stand-in for the mobile carrier's billing and subscription API behind VelrolorAPIController: each call is
// answered on the next frame, and it answers unpaid (no number is detected, no code is sent or verified, nobody
// is subscribed, no charge goes through) unless a test sets these fields itself.
using System;
using UnityEngine;

namespace Carrier
{
    public static class CarrierBilling
    {
        public static string DetectedNumber;
        public static string ValidOtp;
        public static bool Subscribed;
        public static bool ChargesSucceed;

        static void Answer<T>(Action<T> done, Func<T> answer) { EngineLoop.Post(() => done(answer())); }

        public static void DetectNumber(Action<string> done) { Answer(done, () => DetectedNumber); }

        // The carrier answers the code it sent to the number.
        public static void SendOtp(string phoneNumber, Action<string> done) { Answer(done, () => ValidOtp); }

        public static void VerifyOtp(string phoneNumber, string otp, Action<bool> done)
        {
            Answer(done, () => !string.IsNullOrEmpty(ValidOtp) && otp == ValidOtp);
        }

        // A subscription is a charge on the carrier bill.
        public static void Subscribe(string phoneNumber, Action<bool> done) { Answer(done, () => Subscribed = Subscribed || ChargesSucceed); }

        public static void Unsubscribe(string phoneNumber, Action<bool> done) { Answer(done, () => Subscribed = false); }

        public static void IsSubscribed(string phoneNumber, Action<bool> done) { Answer(done, () => Subscribed); }

        public static void Charge(string phoneNumber, string chargeId, Action<bool> done) { Answer(done, () => ChargesSucceed); }
    }
}

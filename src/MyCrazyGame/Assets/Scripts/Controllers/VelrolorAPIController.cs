/*
 * Wraps CarrierBilling calls for phone-number detection, OTP, subscription and charging. Each
 * method starts a request, and its callback writes the result into a field. Callers then read that
 * result through the matching property, so a value is only current once the callback has run. The
 * first instance is published through Contoller.
 */
using Carrier;
using UnityEngine;

public class VelrolorAPIController : MonoBehaviour
{
    private static VelrolorAPIController controller;
    private SubscriptionStatus subscriptionStatus;
    private string userPhoneNumber;
    private string otpPhoneNumber;
    private bool isNumberGetDone;
    private bool isOTPVerified;
    private bool isAlreadySubscribed;
    private bool isChargingDone;

    void Awake()
    {
        if (controller == null)
        {
            controller = this;
        }
    }

    public static VelrolorAPIController Contoller()
    {
        return controller;
    }

    public string UserPhoneNumber
    {
        get { return this.userPhoneNumber; }
    }

    public bool IsNumberGetDone
    {
        get { return this.isNumberGetDone; }
    }

    public bool IsOTPVerified
    {
        get { return this.isOTPVerified; }
    }

    public bool IsAlreadySubscribed
    {
        get { return this.isAlreadySubscribed; }
    }

    public bool IsChargingDone
    {
        get { return this.isChargingDone; }
    }

    // Holds the code the carrier sent for the number.
    public SubscriptionStatus SubscriptionStatus
    {
        get { return this.subscriptionStatus; }
    }

    public void GetUserMobileNumber()
    {
        CarrierBilling.DetectNumber((number) =>
        {
            userPhoneNumber = number;
            // The done flag is true only for a non-null, non-empty number; the number itself is
            // stored either way.
            isNumberGetDone = !string.IsNullOrEmpty(number);
        });
    }

    public void SendForOTP(string phoneNumber)
    {
        // Reset first so that a success for an earlier number is not read as this one's.
        isOTPVerified = false;
        // Remembered because VerifyOTP sends the code against this number, so SendForOTP must come
        // first.
        otpPhoneNumber = phoneNumber;
        CarrierBilling.SendOtp(phoneNumber, (code) => subscriptionStatus.status = code);
    }

    public void VerifyOTP(string otp)
    {
        CarrierBilling.VerifyOtp(otpPhoneNumber, otp, (verified) => isOTPVerified = verified);
    }

    public void SubscribeUser(string phoneNumber)
    {
        // Subscribe, Unsubscribe and the status check all write the same flag, so it holds
        // whichever answer came back last.
        CarrierBilling.Subscribe(phoneNumber, (subscribed) => isAlreadySubscribed = subscribed);
    }

    public void UnsubscribeUser(string phoneNumber)
    {
        CarrierBilling.Unsubscribe(phoneNumber, (subscribed) => isAlreadySubscribed = subscribed);
    }

    public void GetUserSubscriptionStatus(string phoneNumber)
    {
        CarrierBilling.IsSubscribed(phoneNumber, (subscribed) => isAlreadySubscribed = subscribed);
    }

    public void ChargeUser(string chargeId)
    {
        // Cleared first so that polling sees false until this charge's callback reports.
        isChargingDone = false;
        // Charges the phone number stored in the player's data, not a number passed in.
        CarrierBilling.Charge(GameController.Controller().DataManager.GamePlayer.PhoneNumber, chargeId, (charged) => isChargingDone = charged);
    }
}

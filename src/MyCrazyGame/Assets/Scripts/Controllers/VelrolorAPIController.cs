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
        userPhoneNumber = CarrierBilling.DetectNumber();
        isNumberGetDone = !string.IsNullOrEmpty(userPhoneNumber);
    }

    public void SendForOTP(string phoneNumber)
    {
        isOTPVerified = false;
        otpPhoneNumber = phoneNumber;
        subscriptionStatus.status = CarrierBilling.SendOtp(phoneNumber);
    }

    public void VerifyOTP(string otp)
    {
        isOTPVerified = CarrierBilling.VerifyOtp(otpPhoneNumber, otp);
    }

    public void SubscribeUser(string phoneNumber)
    {
        isAlreadySubscribed = CarrierBilling.Subscribe(phoneNumber);
    }

    public void UnsubscribeUser(string phoneNumber)
    {
        CarrierBilling.Unsubscribe(phoneNumber);
        isAlreadySubscribed = false;
    }

    public void GetUserSubscriptionStatus(string phoneNumber)
    {
        isAlreadySubscribed = CarrierBilling.IsSubscribed(phoneNumber);
    }

    public void ChargeUser(string chargeId)
    {
        isChargingDone = CarrierBilling.Charge(GameController.Controller().DataManager.GamePlayer.PhoneNumber, chargeId);
    }
}

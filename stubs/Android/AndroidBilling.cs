// Stand-in for the phone's billing answer to the channel SDK's "pay": the purchase is not paid, so pay answers payFailed
// with the pay code it was given. Only a test's own assignment of answerPaid makes it answer paySuccess; nothing in the
// stand-ins, the start or the settings sets it.
public static class AndroidBilling
{
    public static bool answerPaid;
}

namespace com.norriria.gameworks
{
    /// <summary>
    /// The message a purchase callback receives.
    /// </summary>
    public interface IPaymentCallbackMsg
    {
        string GetMsg();
    }
}

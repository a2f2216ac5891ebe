/// <summary>
/// A handler that takes a pay code and whether paying for it succeeded.
/// </summary>
public delegate void PayCallbackDelegate(PayCode payCode, bool isSuccess);

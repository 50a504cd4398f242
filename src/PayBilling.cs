/// <summary>
/// Global callback type that receives one string and returns nothing.
/// </summary>
public delegate void PayBilling(string Billing);

/// <summary>
/// Two currencies: Gold is 0 and the default, Diamond is 1.
/// </summary>
public enum CoinType
{
    Gold,
    Diamond
}

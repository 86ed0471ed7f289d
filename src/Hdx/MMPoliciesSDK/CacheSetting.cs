/*
 * Chooses whether Init reads every policy value up front or each value loads on first use.
 */
namespace Obrotro.GroupPolicy.Accessors
{
    public enum CacheSetting
    {
        OnDemand,
        PreLoad,
    }
}

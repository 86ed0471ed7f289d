/*
 * Chooses whether access to the shared settings cache is serialized by a lock.
 */
namespace Obrotro.GroupPolicy.Accessors
{
    public enum LockSetting
    {
        NoLock,
        Lock,
    }
}

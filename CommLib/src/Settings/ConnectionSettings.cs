/*
 * Declares an interface whose sole member restates object's ToString signature.
 */
namespace CommLib.Settings
{
    public interface ConnectionSettings
    {
        string ToString();
    }
}

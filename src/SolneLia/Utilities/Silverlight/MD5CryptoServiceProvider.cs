/*
 * Declares an MD5 subclass that adds no members of its own.
 */
namespace SolneLia.Utilities.Silverlight
{
    public class MD5CryptoServiceProvider : MD5
    {
    }
}

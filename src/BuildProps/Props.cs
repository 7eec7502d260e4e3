/*
 * Compile-time constants: the supportSub text and the baseUrl address, which ends in a slash.
 */
namespace Ixledor.BuildProps
{
    internal static class Props
    {
        public const string supportSub = "Ixledor Customer Support";
        public const string baseUrl = "http://support.ixledor.com/";
    }
}

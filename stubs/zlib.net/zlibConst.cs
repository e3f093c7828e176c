// Stand-in for zlibConst of the zlib.net package (ComponentAce.Compression.Libs.zlib), which NuGet here does not
// serve: only the constant that GSFileLibrary uses.
namespace ComponentAce.Compression.Libs.zlib
{
    /// <summary>
    /// Constants of zlib.
    /// </summary>
    public sealed class zlibConst
    {
        /// <summary>
        /// Best compression level.
        /// </summary>
        public const int Z_BEST_COMPRESSION = 9;
    }
}

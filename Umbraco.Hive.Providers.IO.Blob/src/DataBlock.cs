/*
 * Pairs a block of raw bytes with a string identifier.
 */
namespace Umbraco.Hive.Providers.IO.Blob
{
    internal class DataBlock
    {
        public string Id { get; set; }

        public byte[] Content { get; set; }

    }
}

namespace Fenremex.TDD
{
    /// <summary>
    /// A test-data asset that can be filled from a JSON file on disk.
    /// </summary>
    public interface IParsedFromExternalFile
    {
        /// <summary>
        /// Returns false and leaves the asset unchanged when the file does not have the expected
        /// shape.
        /// </summary>
        bool ParseFromExternalFile(string path);

        bool UpdateFromExternalFile(string path);
    }
}
